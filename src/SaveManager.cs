/*
 * Persists one save slot's game state in PlayerPrefs and rebuilds it on load: team rosters,
 * per-team and per-player season stats, the game calendar, the player's team, map position and
 * gold, and gear ownership. Every key begins with "S" plus the slot number read in Awake, so slots
 * keep separate keys. OnSave and OnLoad run the four steps in the same order. Team and roster
 * counts are not stored, so a load reads back as many entries as the current TeamManager
 * configuration asks for. Loading allocates new rosters, stats and calendar entries, but only
 * updates gear items that already exist.
 */
using UnityEngine;



public class SaveManager : MonoBehaviour {
	
	/// <summary>
	/// Slot number prefixed to every key. Awake overwrites any Inspector value with the
	/// "ActiveSlot" pref, which SaveSlotManager.OnMouseDown writes; PlayerPrefs.GetInt returns 0
	/// when that pref was never set.
	/// </summary>
	public int saveSlot;
	
	void Awake () {
		
		saveSlot = PlayerPrefs.GetInt ("ActiveSlot");
		
	}
	
	
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// The roster name is kept under "T&lt;i&gt;P&lt;j&gt;nam" and the season stats name under
	/// "T&lt;i&gt;P&lt;j&gt;snm".
	/// </summary>
	void OnSave () {
		// Every key here also carries the slot prefix. For slot 2, team 3 and player 5, the roster
		// name lands under "S2T3P5nam". Team-level entries drop the P part and calendar games use
		// G plus the game index, so the three groups stay distinct.
		OnSaveTeams ();
		OnSaveSeason ();
		OnSavePlayerProfile ();
		OnSaveItems ();
	}
	
	/// <summary>
	/// Reads only keys for saveSlot, so a slot that was never written loads PlayerPrefs defaults:
	/// 0, 0f or an empty string.
	/// </summary>
	void OnLoad () {
		OnLoadTeams ();
		OnLoadSeason ();
		OnLoadPlayerProfile ();
		OnLoadItems();
	}
	
	void OnSaveTeams () {
		
		// Bounded by the live team count and each roster's current length, so the roster size that
		// exists now is what gets written. Keys left from an earlier, larger save are not removed.
		for (int i=0;i<BigData._teamManager.GetComponent<TeamManager>().team.Length;i++) {
			for (int j=0;j<BigData._teamManager.GetComponent<TeamManager>().team[i].roster.Length;j++) {
				PlayerPrefs.SetString("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"nam",BigData._teamManager.GetComponent<TeamManager>().team[i].roster[j].name);
				PlayerPrefs.SetString("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"rac",BigData._teamManager.GetComponent<TeamManager>().team[i].roster[j].race);
				PlayerPrefs.SetFloat("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"ptg",BigData._teamManager.GetComponent<TeamManager>().team[i].roster[j].potencyGoal);
				PlayerPrefs.SetFloat("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"pta",BigData._teamManager.GetComponent<TeamManager>().team[i].roster[j].potencyAssist);
				PlayerPrefs.SetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"nbr",BigData._teamManager.GetComponent<TeamManager>().team[i].roster[j].number);
				PlayerPrefs.SetString("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"pos",BigData._teamManager.GetComponent<TeamManager>().team[i].roster[j].position);
				PlayerPrefs.SetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"ini",BigData._teamManager.GetComponent<TeamManager>().team[i].roster[j].initiative);
				PlayerPrefs.SetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"chp",BigData._teamManager.GetComponent<TeamManager>().team[i].roster[j].statHealth);
				PlayerPrefs.SetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"mhp",BigData._teamManager.GetComponent<TeamManager>().team[i].roster[j].statMaxHealth);
			}
		}
		
			
	}
	
	/// <summary>
	/// Replaces every roster with a fresh array of nbrPlayersPerTeam new Player objects, not the
	/// saved roster size. If the configured size exceeds what was saved, the extra players get
	/// default values.
	/// </summary>
	void OnLoadTeams () {
		
		for (int i=0;i<BigData._teamManager.GetComponent<TeamManager>().team.Length;i++) {
			BigData._teamManager.GetComponent<TeamManager>().team[i].roster=new Player[BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam];
			for (int j=0;j<BigData._teamManager.GetComponent<TeamManager>().team[i].roster.Length;j++) {
				// Each field reads the same suffix that OnSaveTeams writes. A new Player field
				// needs a matching Set and Get pair with its own suffix.
				BigData._teamManager.GetComponent<TeamManager>().team[i].roster[j]=new Player();
				BigData._teamManager.GetComponent<TeamManager>().team[i].roster[j].name=PlayerPrefs.GetString("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"nam");
				BigData._teamManager.GetComponent<TeamManager>().team[i].roster[j].race=PlayerPrefs.GetString("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"rac");
				BigData._teamManager.GetComponent<TeamManager>().team[i].roster[j].potencyGoal=PlayerPrefs.GetFloat("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"ptg");
				BigData._teamManager.GetComponent<TeamManager>().team[i].roster[j].potencyAssist=PlayerPrefs.GetFloat("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"pta");
				BigData._teamManager.GetComponent<TeamManager>().team[i].roster[j].number=PlayerPrefs.GetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"nbr");
				BigData._teamManager.GetComponent<TeamManager>().team[i].roster[j].position=PlayerPrefs.GetString("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"pos");
				BigData._teamManager.GetComponent<TeamManager>().team[i].roster[j].initiative=PlayerPrefs.GetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"ini");
				BigData._teamManager.GetComponent<TeamManager>().team[i].roster[j].statHealth=PlayerPrefs.GetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"chp");
				BigData._teamManager.GetComponent<TeamManager>().team[i].roster[j].statMaxHealth=PlayerPrefs.GetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"mhp");
			}
		}
		
	}
	
	/// <summary>
	/// Indexes teamStats by the TeamManager team count and playerStats by each roster length, so
	/// those SeasonManager arrays must be at least that long. It then writes the calendar and its
	/// length.
	/// </summary>
	void OnSaveSeason () {
		
		for (int i=0;i<BigData._teamManager.GetComponent<TeamManager>().team.Length;i++) {
			PlayerPrefs.SetString("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"nam",BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].name);
			PlayerPrefs.SetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"id",BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].id);
			PlayerPrefs.SetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"win",BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].win);
			PlayerPrefs.SetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"los",BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].loss);
			PlayerPrefs.SetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"tie",BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].tie);
			PlayerPrefs.SetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"gof",BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].goalsfor);
			PlayerPrefs.SetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"goa",BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].goalsagainst);
			// Bounded by roster.Length rather than playerStats.Length, which ties the saved stats
			// count to the roster size used by OnSaveTeams.
			for (int j=0;j<BigData._teamManager.GetComponent<TeamManager>().team[i].roster.Length;j++) {
				PlayerPrefs.SetString("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"snm",BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].playerStats[j].name);
				PlayerPrefs.SetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"gol",BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].playerStats[j].goals);
				PlayerPrefs.SetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"ass",BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].playerStats[j].assists);
				PlayerPrefs.SetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"hit",BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].playerStats[j].hits);
				PlayerPrefs.SetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"kos",BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].playerStats[j].knockouts);
			}
		}
		
		// The calendar count is saved because, unlike teams and rosters, nothing else tells
		// OnLoadSeason how many games to read back.
		PlayerPrefs.SetInt("S"+saveSlot.ToString("d")+"seasonLength",BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar.Length);
		for (int i=0;i<BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar.Length;i++) {
			PlayerPrefs.SetString("S"+saveSlot.ToString("d")+"G"+i.ToString("d")+"nam",BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].name);
			PlayerPrefs.SetInt("S"+saveSlot.ToString("d")+"G"+i.ToString("d")+"vtm",BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].visitorTeam);
			PlayerPrefs.SetInt("S"+saveSlot.ToString("d")+"G"+i.ToString("d")+"vsc",BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].visitorScore);
			PlayerPrefs.SetInt("S"+saveSlot.ToString("d")+"G"+i.ToString("d")+"htm",BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].homeTeam);
			PlayerPrefs.SetInt("S"+saveSlot.ToString("d")+"G"+i.ToString("d")+"hsc",BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].homeScore);
			PlayerPrefs.SetInt("S"+saveSlot.ToString("d")+"G"+i.ToString("d")+"chr",BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].chronology);
			// The bool is stored as 1 or 0 because PlayerPrefs has no bool type.
			if (BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].complete)
			{
				PlayerPrefs.SetInt ("S"+saveSlot.ToString("d")+"G"+i.ToString("d")+"cmp",1);
			} else {
				PlayerPrefs.SetInt ("S"+saveSlot.ToString("d")+"G"+i.ToString("d")+"cmp",0);
			}
		}
		
	}
	
	/// <summary>
	/// Rebuilds teamStats with one entry per current team, each holding nbrPlayersPerTeam player
	/// entries, then builds the calendar sized from the stored seasonLength.
	/// </summary>
	void OnLoadSeason () {
		
		BigData._seasonManager.GetComponent<SeasonManager>().teamStats=new TeamStats[BigData._teamManager.GetComponent<TeamManager>().team.Length];
		for (int i=0;i<BigData._teamManager.GetComponent<TeamManager>().team.Length;i++) {
			BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i]=new TeamStats();
			BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].name=PlayerPrefs.GetString("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"nam");
			BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].id=PlayerPrefs.GetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"id");
			BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].win=PlayerPrefs.GetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"win");
			BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].loss=PlayerPrefs.GetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"los");
			BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].tie=PlayerPrefs.GetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"tie");
			BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].goalsfor=PlayerPrefs.GetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"gof");
			BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].goalsagainst=PlayerPrefs.GetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"goa");
			BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].playerStats=new PlayerStats[BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam];
			for (int j=0;j<BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam;j++) {
				BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].playerStats[j]=new PlayerStats();
				// The second argument is the default GetString returns for a missing key. For slot
				// 0, team 1 and player 4, a missing "S0T1P4snm" yields the roster name stored
				// under "S0T1P4nam", or an empty string if that key is absent too.
				BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].playerStats[j].name=PlayerPrefs.GetString("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"snm",PlayerPrefs.GetString("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"nam"));
				BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].playerStats[j].goals=PlayerPrefs.GetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"gol");
				BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].playerStats[j].assists=PlayerPrefs.GetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"ass");
				BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].playerStats[j].hits=PlayerPrefs.GetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"hit");
				BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].playerStats[j].knockouts=PlayerPrefs.GetInt("S"+saveSlot.ToString("d")+"T"+i.ToString("d")+"P"+j.ToString("d")+"kos");
			}
		}
		
		// A slot with no stored length reads 0, which gives an empty calendar and skips the loop.
		int seasonLength=PlayerPrefs.GetInt("S"+saveSlot.ToString("d")+"seasonLength");
		BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar=new GameInfo[seasonLength];
		for (int i=0;i<seasonLength;i++) {
			BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i]=new GameInfo();
			BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].name=PlayerPrefs.GetString("S"+saveSlot.ToString("d")+"G"+i.ToString("d")+"nam");
			BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].visitorTeam=PlayerPrefs.GetInt("S"+saveSlot.ToString("d")+"G"+i.ToString("d")+"vtm");
			BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].visitorScore=PlayerPrefs.GetInt("S"+saveSlot.ToString("d")+"G"+i.ToString("d")+"vsc");
			BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].homeTeam=PlayerPrefs.GetInt("S"+saveSlot.ToString("d")+"G"+i.ToString("d")+"htm");
			BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].homeScore=PlayerPrefs.GetInt("S"+saveSlot.ToString("d")+"G"+i.ToString("d")+"hsc");
			BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].chronology=PlayerPrefs.GetInt("S"+saveSlot.ToString("d")+"G"+i.ToString("d")+"chr");
			int cmp = PlayerPrefs.GetInt ("S"+saveSlot.ToString("d")+"G"+i.ToString("d")+"cmp");
			// Any value other than 1, including the 0 returned for a missing key, loads as not
			// complete.
			if (cmp == 1)
			{
				BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].complete=true;
			} else {
				BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].complete=false;
			}
		}
		
	}
	
	/// <summary>
	/// SaveSlotManager reads the playerTeam key, with 999 as its missing-key default, to decide
	/// whether a slot shows a season.
	/// </summary>
	void OnSavePlayerProfile () {
		PlayerPrefs.SetInt ("S"+saveSlot.ToString("d")+"playerTeam",BigData._seasonManager.GetComponent<SeasonManager>().playerTeam);
		// X and Y go under separate keys because a PlayerPrefs entry holds only a single int,
		// float or string.
		PlayerPrefs.SetInt ("S"+saveSlot.ToString("d")+"playerMapPosX",BigData._mapManager.GetComponent<MapManager>().mapPos[0]);
		PlayerPrefs.SetInt ("S"+saveSlot.ToString("d")+"playerMapPosY",BigData._mapManager.GetComponent<MapManager>().mapPos[1]);
		PlayerPrefs.SetInt ("S"+saveSlot.ToString("d")+"playerGold",BigData._seasonManager.GetComponent<SeasonManager>().playerGold);
	}
	
	/// <summary>
	/// Writes into the existing mapPos array rather than allocating one, so MapManager must already
	/// hold at least two elements.
	/// </summary>
	void OnLoadPlayerProfile () {
		BigData._seasonManager.GetComponent<SeasonManager>().playerTeam=PlayerPrefs.GetInt ("S"+saveSlot.ToString("d")+"playerTeam");
		BigData._mapManager.GetComponent<MapManager>().mapPos[0]=PlayerPrefs.GetInt ("S"+saveSlot.ToString("d")+"playerMapPosX");
		BigData._mapManager.GetComponent<MapManager>().mapPos[1]=PlayerPrefs.GetInt ("S"+saveSlot.ToString("d")+"playerMapPosY");
		BigData._seasonManager.GetComponent<SeasonManager>().playerGold=PlayerPrefs.GetInt ("S"+saveSlot.ToString("d")+"playerGold");
	}
	
	void OnDeleteSeason () {
	}
	
	/// <summary>
	/// Unlike the team and season loaders, this updates gearItem entries that must already exist,
	/// and it takes the item count from the live array rather than from the save.
	/// </summary>
	void OnLoadItems () {
		for (int i=0;i<BigData._seasonManager.GetComponent<SeasonManager>().gearItem.Length;i++) {
			int owned = PlayerPrefs.GetInt ("S"+saveSlot.ToString("d")+"Item"+i.ToString("d"));
			// Any nonzero value counts as owned, which matches the 1 or 0 that OnSaveItems writes.
			// A missing key reads 0, so items never saved load as not owned.
			if (owned != 0)
			{
				BigData._seasonManager.GetComponent<SeasonManager>().gearItem[i].owned=true;
			} else {
				BigData._seasonManager.GetComponent<SeasonManager>().gearItem[i].owned=false;
			}
		}
		int potions = PlayerPrefs.GetInt ("S"+saveSlot.ToString("d")+"Potions");
		// Only element 8 has its quantity persisted, under its own "Potions" key, so gearItem
		// needs at least nine entries or this index throws.
		BigData._seasonManager.GetComponent<SeasonManager>().gearItem[8].quantity=potions;
	}
	
	void OnSaveItems () {
		for (int i=0;i<BigData._seasonManager.GetComponent<SeasonManager>().gearItem.Length;i++) {
			int temp = 0;
			if (BigData._seasonManager.GetComponent<SeasonManager>().gearItem[i].owned==true) {
				temp = 1;
			}
			PlayerPrefs.SetInt("S"+saveSlot.ToString("d")+"Item"+i.ToString("d"),temp);
		}
		// Uses the same fixed index 8 that OnLoadItems restores.
		PlayerPrefs.SetInt ("S"+saveSlot.ToString("d")+"Potions",BigData._seasonManager.GetComponent<SeasonManager>().gearItem[8].quantity);
	}
}
