/*
 * Serializable team data: each Team holds its art, colours, text, a roster of Player records and a
 * TeamModifier whose simStrength scales simulated goals.
 */
using System;
using UnityEngine;

[Serializable]
public class Player{
	public string name;
	public string race;
	public int number;
	public string position;
	public float potencyGoal;
	public float potencyAssist;
	public int initiative;
	public int statHealth;
	public int statMaxHealth;
	public bool KO;
	public bool shootsArrows;
}

[Serializable]
public class TeamModifier{
	public float potencyGoal;
	public float potencyAssist;
	public float maxHealth;
	public float initiative;
	public float simStrength;
}

[Serializable]
public class Team{
	public string name;
	public string abbreviation;
	public string preferredRace;
	public Sprite logo, logoSmall, uniform, endZoneArt, spriteSample;
	public Sprite[] villageTile;
	public Color colorMain;
	public Color colorTrim;
	/// <summary>
	/// SeasonManager reads roster entries 0 to nbrPlayersPerTeam-1, so a roster must be at least
	/// that long.
	/// </summary>
	public Player[] roster;
	public TeamModifier teamModifier;
	public string lore;
	public string desc;
}
