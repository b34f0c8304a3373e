/*
 * Serializable season records: per-player and per-team tallies, one calendar entry per game, and
 * store gear.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerStats{
	public string name;
	public Sprite uniform;
	public int goals;
	public int assists;
	public int hits;
	public int knockouts;
	public int team;
	public int id;
}

[Serializable]
public class TeamStats{
	public string name;
	public int id;
	public int win;
	public int loss;
	public int tie;
	public int goalsfor;
	public int goalsagainst;
	public PlayerStats[] playerStats;
}

[Serializable]
public class GameInfo{
	public string name;
	public int visitorTeam;
	public int visitorScore;
	public int homeTeam;
	public int homeScore;
	/// <summary>
	/// Day number from calendar generation; complete marks a game as played or simulated, and
	/// FindNextGame skips such games.
	/// </summary>
	public int chronology;
	public bool complete;
}

[Serializable]
public class GearItem{
	public string name;
	public Sprite stateOff;
	public Sprite stateOn;
	public string lore;
	public string desc;
	/// <summary>
	/// Usable gear is bought repeatedly into quantity; other gear is bought once and becomes owned.
	/// </summary>
	public bool usable;
	public int quantity;
	public bool owned;
	public int cost;
}
