/*
 * Builds and maintains every team's roster of players, and heals the player's team when a gear
 * item is used. On start, outside exhibition mode, it asks BigData to load saved teams once the
 * season flag in PlayerPrefs is set; otherwise it generates all rosters and asks BigData to save
 * them. Exhibition games get freshly rolled rosters that are never sent for saving. Generation
 * gives each player a race, goal and assist potency, a shuffled jersey number, a position ranked
 * by potency, health, initiative and a name from NamesDB. The heal path reads the player team and
 * item stock from SeasonManager and saves through BigData after spending an item.
 */
using UnityEngine;
using System;

public class TeamManager : MonoBehaviour {
	public int nbrPlayersPerTeam;
	public float prefRaceRatio;
	public int maxGoals;
	public int maxAssists;
	public int maxJerseyNumber;

	public int minHealth;
	public int maxHealth;
	public int minInitiative;
	public int maxInitiative;

	/// <summary>
	/// Position for each potency rank, strongest first once GenerateTeam has sorted the roster; it
	/// needs at least nbrPlayersPerTeam entries.
	/// </summary>
	public string[] playerPositionsSorted = new string[] {"B","B","P","R","P"};

	public Team[] team;

	public bool isExhibition = false;

	void Start () {
		if(isExhibition == false){
			// A stored 1 means a season already exists, so saved rosters are loaded instead of
			// rolled again.
			int seasonExists = PlayerPrefs.GetInt("SeasonCreated", 0);
			if(seasonExists == 1){
				BigData._bigData.SendMessage("OnLoadTeams");
			} else {
				OnGenerateTeams();
				BigData._bigData.SendMessage("OnSaveTeams");
			}
		} else {
			OnGenerateTeams();
		}


	}
	
	void Update () {
	
	}

	void OnGenerateTeams(){
		for(int i = 0; i < team.Length; i++){
			GenerateTeam(i);
		}
	}
	void GenerateTeam(int i){
		team[i].roster = new Player[nbrPlayersPerTeam];

		for(int a = 0; a < nbrPlayersPerTeam; a++){
			team[i].roster[a] = new Player();
			team[i].roster[a].race = team[i].preferredRace;
			// Random.value lies in [0,1], so potency runs from 0 up to maxGoals times the team
			// modifier; with maxGoals 10, modifier 1.2 and a roll of 0.5 it is 6.
			team[i].roster[a].potencyGoal = UnityEngine.Random.value * maxGoals * team[i].teamModifier.potencyGoal;
			team[i].roster[a].potencyAssist = UnityEngine.Random.value * maxAssists * team[i].teamModifier.potencyAssist;
		}

		int[] jersey = new int[nbrPlayersPerTeam];
		float[] rndOrder = new float[nbrPlayersPerTeam];
		for(int j = 0; j < nbrPlayersPerTeam; j++){
			if(j == 0){
				// Numbers climb by ceil(random * step), where step uses integer division:
				// maxJerseyNumber 99 with 5 players gives a step of 19, so the last number is at
				// most 95.
				jersey[j] = Mathf.CeilToInt(UnityEngine.Random.value * (maxJerseyNumber/nbrPlayersPerTeam));
			} else {
				jersey[j] = jersey[j-1] + Mathf.CeilToInt(UnityEngine.Random.value * (maxJerseyNumber/nbrPlayersPerTeam));
			}
			rndOrder[j] = UnityEngine.Random.value;
		}
		// Sorting the random keys carries the jersey array along, which shuffles the ascending
		// numbers across players.
		Array.Sort(rndOrder,jersey);

		for(int k = 0; k < nbrPlayersPerTeam; k++){
			team[i].roster[k].number = jersey[k];
		}

		Player[] posRoster = team[i].roster;
		float[] posPotency = new float[nbrPlayersPerTeam];
		for(int j = 0; j < nbrPlayersPerTeam; j++){
			posPotency[j] = posRoster[j].potencyGoal + posRoster[j].potencyAssist;
		}
		// posRoster is the same array as team[i].roster, so this sorts the roster itself by goal
		// plus assist potency, ascending; the Reverse then puts the strongest player first.
		Array.Sort(posPotency, posRoster);
		Array.Reverse(team[i].roster);
		for(int j = 0; j < nbrPlayersPerTeam; j++){
			team[i].roster[j].position = playerPositionsSorted[j];
		}


		int[] hp = new int[nbrPlayersPerTeam];
		for(int b = 0; b < nbrPlayersPerTeam; b++){
			hp[b] = Mathf.RoundToInt((UnityEngine.Random.value * (maxHealth-minHealth) + minHealth) * team[i].teamModifier.maxHealth);
		}
		// The ascending sort gives the lowest health to the highest-potency player at index 0, and
		// every player starts at full health.
		Array.Sort(hp);

		for(int b = 0; b < nbrPlayersPerTeam; b++){
			team[i].roster[b].statHealth = hp[b];
			team[i].roster[b].statMaxHealth = hp[b];
		}


		int[] init = new int[nbrPlayersPerTeam];
		for(int b = 0; b < nbrPlayersPerTeam; b++){
			init[b] = Mathf.RoundToInt((UnityEngine.Random.value * (maxInitiative-minInitiative) + minInitiative) * team[i].teamModifier.initiative);
		}
		// Sorted high to low, so initiative follows potency rank and the strongest player gets the
		// highest roll.
		Array.Sort(init);
		Array.Reverse(init);

		for(int b = 0; b < nbrPlayersPerTeam; b++){
			team[i].roster[b].initiative = init[b];
		}

		// All names use the first player's race, which every player shares because each takes the
		// team's preferredRace.
		string[] playerNames = GetComponent<NamesDB>().GetNames(team[i].roster[0].race, nbrPlayersPerTeam);
		for(int j = 0; j < nbrPlayersPerTeam; j++){
			team[i].roster[j].name = playerNames[j];
		}


	}

	void OnUseItem(int itemId){
		if(BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].quantity > 0){
			// Only item 8 has an effect, and only when the team is hurt, so a team at full health
			// keeps the item unspent.
			if(itemId==8 && TeamHPNotFull(BigData._seasonManager.GetComponent<SeasonManager>().playerTeam) == true){
				OnHealTeam(BigData._seasonManager.GetComponent<SeasonManager>().playerTeam,0.25f);		
				BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].quantity--;
				BigData._bigData.SendMessage("OnSave");	
			}
		}
	}

	/// <summary>
	/// Compares summed health against summed maximum, reading the team through BigData's
	/// TeamManager; it returns true whenever the two totals differ.
	/// </summary>
	bool TeamHPNotFull(int teamId){
		int totalHp = 0;
		int maxHp = 0;
		for(int i = 0; i < BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam; i++){
			totalHp += BigData._teamManager.GetComponent<TeamManager>().team[teamId].roster[i].statHealth;
			maxHp += BigData._teamManager.GetComponent<TeamManager>().team[teamId].roster[i].statMaxHealth;
		}
		if(totalHp != maxHp){
			return true;
		} else {
			return false;
		}
		
	}

	void OnHealTeam(int teamId, float healAmount){
		for(int i = 0; i < BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam; i++){
			// Each player regains the given fraction of max health, rounded, then capped at the
			// maximum: a max of 80 and 0.25 adds 20.
			BigData._teamManager.GetComponent<TeamManager>().team[teamId].roster[i].statHealth += 
				Mathf.RoundToInt(BigData._teamManager.GetComponent<TeamManager>().team[teamId].roster[i].statMaxHealth * healAmount);
			if(BigData._teamManager.GetComponent<TeamManager>().team[teamId].roster[i].statHealth > BigData._teamManager.GetComponent<TeamManager>().team[teamId].roster[i].statMaxHealth){
				BigData._teamManager.GetComponent<TeamManager>().team[teamId].roster[i].statHealth = BigData._teamManager.GetComponent<TeamManager>().team[teamId].roster[i].statMaxHealth;
			}		
		}
		BigData._mapManager.GetComponent<MapManager>().playerMapObject.SendMessage("OnPlayPotionSound");
	}

}
