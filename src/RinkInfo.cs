/*
 * Serializable rink settings: name, texture type, home and visitor team indices, player team, tile
 * random seed and mode flags.
 */
using UnityEngine;

[System.Serializable]
public class RinkInfo {
	public string name;
	public string textureType;
	public int homeTeam;
	public int visitorTeam;
	public string playersTeam;
	public int tileRndSeed;
	public bool monsterMode;
	public bool exhibition;
}
