/*
 * Owns a season's schedule and standings. On the first run it builds per-team stat records, a
 * shuffled calendar and the player's free gear item; otherwise it asks the save object to load
 * them. FindNextGame walks the calendar in order and simulates every unfinished game without the
 * player until it reaches the player's, so each lookup also moves the rest of the league forward.
 * OnUpdateCalendar records the player's real result on that same game and then points the map at
 * the next one. teamStats and the team numbers in seasonCalendar are both indexed by the team
 * manager's team order.
 */
using System;
using UnityEngine;

public class SeasonManager : MonoBehaviour {

	/// <summary>
	/// Games per team in a season; the calendar holds nbrTeams*nbrGames/2 entries because every
	/// game counts for two teams.
	/// </summary>
	public int nbrGames;
	
	//PUBLIC DATA ARRAYS
	public TeamStats[] teamStats;
	public GameInfo[] seasonCalendar;
	
	//SIM
	public int simMaxGoalsPerGame;
	public int simMaxPlayerHitsPerGame;
	public int simMaxPlayerKOsPerGame;
	
	//PLAYER DATA
	public int playerTeam;
	public int playerGold;
	public GearItem[] gearItem;
	
	//EXHIBITION MODE
	public bool isExhibition;
	
	void Start () {
		
		if(!isExhibition){
			
			int _seasonCreated;
			
			//DATA FOR CURRENT SAVE PROFILE
			_seasonCreated = PlayerPrefs.GetInt("SeasonCreated",0);
			// The key is built from the save slot number, so slot 2 reads S2playerTeam.
			playerTeam = PlayerPrefs.GetInt("S"+BigData._bigData.GetComponent<SaveManager>().saveSlot.ToString("d")+"playerTeam");
			
			//IF SEASON IS NOT CREATED
			if(_seasonCreated==0){
				// Either branch must leave seasonCalendar and teamStats filled, because
				// InitPlayerMap below simulates games into them.
				InitTeamStats();
				GenerateCalendar();
				InitFreePlayerItem();
				PlayerPrefs.SetInt("SeasonCreated",1);
				BigData._bigData.SendMessage("OnSave");
			}else{
				//LOAD DATA
				BigData._bigData.SendMessage("OnLoadSeason");
				BigData._bigData.SendMessage("OnLoadItems");
			}
			
			// The coin display is set only after loading, so it shows the loaded playerGold.
			BigData._mapManager.GetComponent<MapManager>().UICoinCounter.SendMessage("OnSet",playerGold);
			
			InitPlayerMap();
			
			BigData._mapManager.SendMessage("SpawnMonsterRoamersPool");

		}
	}

	void Update () {
	
	}
	
	void InitPlayerMap(){
	
		int _nextGame;
		// This is not a plain lookup: FindNextGame simulates every unfinished non-player game
		// ahead of the player's, and when none is left it loads the podium scene and returns
		// 66666.
		_nextGame = FindNextGame(playerTeam);
		// After the season's last game there is no next game, only the podium's marker.
		if(_nextGame>=seasonCalendar.Length)return;
		BigData._mapManager.GetComponent<MapManager>().UIMapPointer.SendMessage("OnTeamUpdate",_nextGame);
		
		// GameInfo is a class, so the player map object holds this calendar entry itself and sees
		// results written to it later.
		BigData._mapManager.GetComponent<MapManager>().playerMapObject.GetComponent<PlayerMapManager>().nextGame = seasonCalendar[_nextGame];
		
	}
	
	void InitTeamStats(){
		
		//INITIALIZE TEAMSTATS ARRAY
		teamStats = new TeamStats[BigData._teamManager.GetComponent<TeamManager>().team.Length];
		
		//PRE_FORM STATISTICS FOR EACH TEAM
		for(int i=0;i<teamStats.Length;i++){
			// One TeamStats per team, so a stats index equals a team index; each gets
			// nbrPlayersPerTeam player records named from the roster, which must be at least that
			// long.
			teamStats[i] = new TeamStats();
			teamStats[i].name = BigData._teamManager.GetComponent<TeamManager>().team[i].name;
			teamStats[i].id = i;
			teamStats[i].playerStats = new PlayerStats[BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam];
			//PRE-FORM STATS FOR EACH PLAYER
			for(int j=0;j<teamStats[i].playerStats.Length;j++){
				teamStats[i].playerStats[j] = new PlayerStats();
				teamStats[i].playerStats[j].name = BigData._teamManager.GetComponent<TeamManager>().team[i].roster[j].name;
			}
		}
	}
	
	void GenerateCalendar(){
	
		int _nbrTeams;
		
		_nbrTeams = BigData._teamManager.GetComponent<TeamManager>().team.Length;
		// Integer division: 8 teams with nbrGames 14 give 56 games; an odd product rounds down.
		seasonCalendar = new GameInfo[_nbrTeams*nbrGames/2];
		
		//EMPTY SEASONCALENDAR
		for(int i=0;i<seasonCalendar.Length;i++){
			seasonCalendar[i] = new GameInfo();
		}
		
		//MAKE ARRAY OF ALL POSSIBLE GAMES
		GameInfo[] eachGame;
		// Every ordered pair, self-pairs included: j%n is the home team and visitorTrack rises by one
		// every n entries, so 8 teams give 64 entries.
		eachGame = new GameInfo[_nbrTeams*_nbrTeams];
		
		int scCount;
		scCount = 0;
		
		//PRE-SET VISITORTEAM VALUE
		int visitorTrack;
		visitorTrack = 0;
		
		//SET IT
		for(int j=0;j<eachGame.Length;j++){
			eachGame[j] = new GameInfo();
			eachGame[j].homeTeam = j % _nbrTeams;
			eachGame[j].visitorTeam = visitorTrack;
			scCount++;
			if(scCount>=_nbrTeams){
				scCount=0;
				visitorTrack++;
				if(visitorTrack>=_nbrTeams)visitorTrack = 0;
			}
		}
				
		//MAKE ARRAY OF ALLGAMES
		//WHILE SEASONCALENDAR IS NOT FULL, DO THIS:
		//PICK EACH GAME AND ATTRIBUTE THEM TO SEASONCALENDAR
		//SKIP GAMES OF A TEAM AGAINST ITSELF AND GAMES OF TEAMS THAT ALREADY PLAY ENOUGH
		
		int index;
		float[] randomList;
		
		index = 0;
		randomList = new float[seasonCalendar.Length];
		
		//SETUP THE SEASONCALENDAR INITIAL TEAMS
		for(int i=0;i<seasonCalendar.Length;i++){
			
			// Greedy fill: index moves cyclically past self-pairings and past any pairing where
			// either team already has nbrGames games in slots before i, and the first allowed pair
			// is taken. index carries over between slots, so the search resumes where the last one
			// stopped.
			while(eachGame[index].homeTeam==eachGame[index].visitorTeam
			||MatchFull(eachGame[index].homeTeam,i)||MatchFull(eachGame[index].visitorTeam,i)
			){
				index++;
				if(index>eachGame.Length-1)index = 0;
			}
			
			seasonCalendar[i].homeTeam = eachGame[index].homeTeam;
			seasonCalendar[i].visitorTeam = eachGame[index].visitorTeam;
			index++;
			if(index > eachGame.Length)index = 0;
			
			// Each slot gets a random key; Array.Sort(randomList, seasonCalendar) then reorders
			// the calendar by those keys, which shuffles the order while keeping every team's game
			// count.
			randomList[i] = UnityEngine.Random.value;
			
		}
		
		//RANDOMIZE SEASONCALENDAR
		Array.Sort(randomList,seasonCalendar);

		//ASSIGN CHRONOLOGY TO TEAM GAMES
		int[] teamMatches;
		
		// Games per team within the current day.
		teamMatches = new int[_nbrTeams];
		
		//SET DAY TO ZERO
		int dayNumber;
		
		dayNumber = 0;
		
		for(int i=0;i<seasonCalendar.Length;i++){
			
			teamMatches[seasonCalendar[i].homeTeam]++;
			teamMatches[seasonCalendar[i].visitorTeam]++;
			
			//A TEAM PLAYING TWICE STARTS A NEW DAY
			for(int j=0;j<teamMatches.Length;j++){
				// Days are runs of consecutive games in shuffled order: when a game gives any team
				// its second game of the day, a new day begins holding only that game. For example
				// 0v1, 2v3, 1v2 get days 0, 0, 1, because teams 1 and 2 each reach two.
				if(teamMatches[j]>1){
					dayNumber++;
					teamMatches = new int[_nbrTeams];
					teamMatches[seasonCalendar[i].homeTeam]++;
					teamMatches[seasonCalendar[i].visitorTeam]++;
					break;
				}
			}
			
			seasonCalendar[i].chronology = dayNumber;
			// Names use team indices, e.g. "3 at 5 on day 2"; results are appended to the name
			// later.
			seasonCalendar[i].name = seasonCalendar[i].visitorTeam.ToString("d")+" at "+seasonCalendar[i].homeTeam.ToString("d")+" on day "+seasonCalendar[i].chronology.ToString("d");
		}

	}
	
	/// <summary>
	/// Counts the team's appearances, home or visitor, only in slots before pos, that is, the fill
	/// done so far; returns true once that count reaches nbrGames.
	/// </summary>
	bool MatchFull(int team,int pos){
	
		int matchCount;
		matchCount = 0;
		for(int i=0;i<pos;i++){
			if(seasonCalendar[i].homeTeam==team)matchCount++;
			if(seasonCalendar[i].visitorTeam==team)matchCount++;
		}
		
		if(matchCount>=nbrGames)return true;
		else return false;

	}
	
	/// <summary>
	/// Scans from the start on every call and skips completed games, so repeated calls return the
	/// same index until the player's game is marked complete; games are matched on the playerTeam
	/// field.
	/// </summary>
	public int FindNextGame(int team){
		
		for(int i=0;i<seasonCalendar.Length;i++){
			if(!seasonCalendar[i].complete){
				if(seasonCalendar[i].homeTeam==playerTeam)return i;
				if(seasonCalendar[i].visitorTeam==playerTeam)return i;
				SimulateGame(i);
			}
		}
		
		
		Application.LoadLevel("podium");
		return 66666;
	}
	
	void SimulateGame(int seasonGame){
		
		int homeScore;
		int visitorScore;
		
		
		// Goals are RoundToInt(simMaxGoalsPerGame * roll * simStrength): 6 max goals, a roll of
		// 0.5 and strength 1 give 3, and a strength above 1 can exceed the maximum.
		homeScore = UnityEngine.Mathf.RoundToInt(simMaxGoalsPerGame*UnityEngine.Random.value*BigData._teamManager.GetComponent<TeamManager>().team[seasonCalendar[seasonGame].homeTeam].teamModifier.simStrength);
		
		visitorScore = UnityEngine.Mathf.RoundToInt(simMaxGoalsPerGame*UnityEngine.Random.value*BigData._teamManager.GetComponent<TeamManager>().team[seasonCalendar[seasonGame].visitorTeam].teamModifier.simStrength);
		
		seasonCalendar[seasonGame].homeScore = homeScore;
		seasonCalendar[seasonGame].visitorScore = visitorScore;
		
		seasonCalendar[seasonGame].complete = true;
		
		//PLAYERS SCORE GOALS AND ASSISTS
		
		
		float[] _playerStat;
		int[] _playerStatId;
		
		//GOALS AND ASSISTS FOR HOMETEAM
		for(int j=0;j<homeScore;j++){
		
			//RANDOMIZE POTENTIAL SCORERS
			_playerStat = new float[BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam];
			_playerStatId = new int[BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam];
			for(int i=0;i<_playerStat.Length;i++){
				// Each goal rolls a new weight per player: a random value times potencyGoal.
				_playerStat[i] = UnityEngine.Random.value*BigData._teamManager.GetComponent<TeamManager>().team[seasonCalendar[seasonGame].homeTeam].roster[i].potencyGoal;
				_playerStatId[i] = i;
			}
			
			//RANK THOSE POTENCY VALUE
			Array.Sort(_playerStat,_playerStatId);
			// The ascending sort carries the ids along with the weights; reversing only the ids
			// puts the highest weight first, so that player scores and the next two assist, which
			// needs at least three players.
			Array.Reverse(_playerStatId);
			teamStats[seasonCalendar[seasonGame].homeTeam].playerStats[_playerStatId[0]].goals++;
			
			teamStats[seasonCalendar[seasonGame].homeTeam].playerStats[_playerStatId[1]].assists++;
			teamStats[seasonCalendar[seasonGame].homeTeam].playerStats[_playerStatId[2]].assists++;

		}
		
		//GOALS AND ASSISTS FOR VISITOR
		for(int j=0;j<visitorScore;j++){
		
			//RANDOMIZE POTENTIAL SCORERS
			_playerStat = new float[BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam];
			_playerStatId = new int[BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam];
			for(int i=0;i<_playerStat.Length;i++){
				_playerStat[i] = UnityEngine.Random.value*BigData._teamManager.GetComponent<TeamManager>().team[seasonCalendar[seasonGame].visitorTeam].roster[i].potencyGoal;
				_playerStatId[i] = i;
			}
			
			//RANK THOSE POTENCY VALUE
			Array.Sort(_playerStat,_playerStatId);
			Array.Reverse(_playerStatId);
			teamStats[seasonCalendar[seasonGame].visitorTeam].playerStats[_playerStatId[0]].goals++;
			teamStats[seasonCalendar[seasonGame].visitorTeam].playerStats[_playerStatId[1]].assists++;
			teamStats[seasonCalendar[seasonGame].visitorTeam].playerStats[_playerStatId[2]].assists++;
			
		}

		//HITS AND KOS
		float _rollHits;
		for(int j=0;j<BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam;j++){
			
			//HITS
			
			//HOMETEAM
			_rollHits = UnityEngine.Random.value*BigData._teamManager.GetComponent<TeamManager>().team[seasonCalendar[seasonGame].homeTeam].roster[j].statMaxHealth;
			if(BigData._teamManager.GetComponent<TeamManager>().team[seasonCalendar[seasonGame].homeTeam].roster[j].position=="B")_rollHits*=3;
			// Hits scale against three times the league maxHealth. A "B" player with statMaxHealth
			// 10 and maxHealth 10 who rolls 0.5 gets 15/30 of simMaxPlayerHitsPerGame, i.e. 3 of
			// 6. Other positions get a third of what the same roll gives a "B" player.
			_rollHits = (_rollHits / (BigData._teamManager.GetComponent<TeamManager>().maxHealth*3)) * simMaxPlayerHitsPerGame;
			teamStats[seasonCalendar[seasonGame].homeTeam].playerStats[j].hits+= UnityEngine.Mathf.RoundToInt(_rollHits);
			int _homeHitRoll;
			_homeHitRoll = UnityEngine.Mathf.RoundToInt(_rollHits);
			
			//VISITORTEAM
			_rollHits = UnityEngine.Random.value*BigData._teamManager.GetComponent<TeamManager>().team[seasonCalendar[seasonGame].visitorTeam].roster[j].statMaxHealth;
			if(BigData._teamManager.GetComponent<TeamManager>().team[seasonCalendar[seasonGame].visitorTeam].roster[j].position=="B")_rollHits*=3;
			_rollHits = (_rollHits / (BigData._teamManager.GetComponent<TeamManager>().maxHealth*3)) * simMaxPlayerHitsPerGame;
			teamStats[seasonCalendar[seasonGame].visitorTeam].playerStats[j].hits+= UnityEngine.Mathf.RoundToInt(_rollHits);
			int _visitorHitRoll;
			_visitorHitRoll = UnityEngine.Mathf.RoundToInt(_rollHits);
			
			
			//KOS
			
			//HOMETEAM
			_rollHits = UnityEngine.Random.value*BigData._teamManager.GetComponent<TeamManager>().team[seasonCalendar[seasonGame].homeTeam].roster[j].statMaxHealth;
			if(BigData._teamManager.GetComponent<TeamManager>().team[seasonCalendar[seasonGame].homeTeam].roster[j].position=="B")_rollHits*=3;
			_rollHits = (_rollHits / (BigData._teamManager.GetComponent<TeamManager>().maxHealth*3)) * simMaxPlayerKOsPerGame;
			teamStats[seasonCalendar[seasonGame].homeTeam].playerStats[j].knockouts+= UnityEngine.Mathf.RoundToInt(_rollHits);
			// KOs use a fresh roll and simMaxPlayerKOsPerGame; when the rounded KO count exceeds
			// the rounded hit count, it is also added to hits.
			if(UnityEngine.Mathf.RoundToInt(_rollHits)>_homeHitRoll){
				teamStats[seasonCalendar[seasonGame].homeTeam].playerStats[j].hits+= UnityEngine.Mathf.RoundToInt(_rollHits);
			}
			
			//VISITORTEAM
			_rollHits = UnityEngine.Random.value*BigData._teamManager.GetComponent<TeamManager>().team[seasonCalendar[seasonGame].visitorTeam].roster[j].statMaxHealth;
			if(BigData._teamManager.GetComponent<TeamManager>().team[seasonCalendar[seasonGame].visitorTeam].roster[j].position=="B")_rollHits*=3;
			_rollHits = (_rollHits / (BigData._teamManager.GetComponent<TeamManager>().maxHealth*3)) * simMaxPlayerKOsPerGame;
			teamStats[seasonCalendar[seasonGame].visitorTeam].playerStats[j].knockouts+= UnityEngine.Mathf.RoundToInt(_rollHits);
			if(UnityEngine.Mathf.RoundToInt(_rollHits)>_visitorHitRoll){
				teamStats[seasonCalendar[seasonGame].visitorTeam].playerStats[j].hits+= UnityEngine.Mathf.RoundToInt(_rollHits);
			}
		}
		
		
		// The three comparisons exclude one another, so each game gives both teams a tie, or one a
		// win and the other a loss.
		if(homeScore==visitorScore){
			teamStats[seasonCalendar[seasonGame].homeTeam].tie++;
			teamStats[seasonCalendar[seasonGame].visitorTeam].tie++;
			seasonCalendar[seasonGame].name+=" tied";
		}
		if(homeScore>visitorScore){
			teamStats[seasonCalendar[seasonGame].homeTeam].win++;
			teamStats[seasonCalendar[seasonGame].visitorTeam].loss++;
			seasonCalendar[seasonGame].name+=" won by "+BigData._teamManager.GetComponent<TeamManager>().team[seasonCalendar[seasonGame].homeTeam].name;
		}
		if(homeScore<visitorScore){
			teamStats[seasonCalendar[seasonGame].homeTeam].loss++;
			teamStats[seasonCalendar[seasonGame].visitorTeam].win++;
			seasonCalendar[seasonGame].name+=" won by "+BigData._teamManager.GetComponent<TeamManager>().team[seasonCalendar[seasonGame].visitorTeam].name;
		}
		
		teamStats[seasonCalendar[seasonGame].homeTeam].goalsagainst+=visitorScore;
		teamStats[seasonCalendar[seasonGame].visitorTeam].goalsagainst+=homeScore;
		teamStats[seasonCalendar[seasonGame].homeTeam].goalsfor+=homeScore;
		teamStats[seasonCalendar[seasonGame].visitorTeam].goalsfor+=visitorScore;
		
	}
	
	/// <summary>
	/// Receives the player's played game. FindNextGame returns the entry the map already points at,
	/// because the games before it were completed when InitPlayerMap last ran. Results go into that
	/// entry, while standings use gameResults' own team numbers.
	/// </summary>
	void OnUpdateCalendar(GameInfo gameResults){
		
		
		int _thisGame;
		_thisGame = FindNextGame(playerTeam);
		
		seasonCalendar[_thisGame].homeScore = gameResults.homeScore;
		seasonCalendar[_thisGame].visitorScore = gameResults.visitorScore;
		seasonCalendar[_thisGame].complete = true;
		
	
		if(gameResults.homeScore==gameResults.visitorScore){
			teamStats[gameResults.homeTeam].tie++;
			teamStats[gameResults.visitorTeam].tie++;
			seasonCalendar[_thisGame].name+=" tied";
		}
		if(gameResults.homeScore>gameResults.visitorScore){
			teamStats[gameResults.homeTeam].win++;
			teamStats[gameResults.visitorTeam].loss++;
			seasonCalendar[_thisGame].name+=" won by "+BigData._teamManager.GetComponent<TeamManager>().team[gameResults.homeTeam].name;
		}
		if(gameResults.homeScore<gameResults.visitorScore){
			teamStats[gameResults.homeTeam].loss++;
			teamStats[gameResults.visitorTeam].win++;
			seasonCalendar[_thisGame].name+=" won by "+BigData._teamManager.GetComponent<TeamManager>().team[gameResults.visitorTeam].name;
		}
		
		teamStats[gameResults.homeTeam].goalsagainst+=gameResults.visitorScore;
		teamStats[gameResults.visitorTeam].goalsagainst+=gameResults.homeScore;
		teamStats[gameResults.homeTeam].goalsfor+=gameResults.homeScore;
		teamStats[gameResults.visitorTeam].goalsfor+=gameResults.visitorScore;
	
		// Simulates the league up to the player's following game and moves the map pointer, or
		// ends the season at the podium.
		InitPlayerMap();
		

	
	}//END UPDATE
	
	void OnAddGold(int addGold){
		
		// Owning gear item 3 adds 25 percent, rounded, so 20 gold becomes 25.
		if(gearItem[3].owned)addGold = Mathf.RoundToInt(addGold*1.25f);
		
		playerGold+=addGold;
		
	}
	
	void InitFreePlayerItem(){
		
		// Each of the team indices 0 to 7 grants one different starting item and any other value
		// grants none; team 0 gets item 3, the one OnAddGold checks.
		switch(playerTeam){
			case 0:
				gearItem[3].owned = true;
			break;
			case 1:
				gearItem[5].owned = true;
			break;
			case 2:
				gearItem[0].owned = true;
			break;
			case 3:
				gearItem[1].owned = true;
			break;
			case 4:
				gearItem[4].owned = true;
			break;
			case 5:
				gearItem[2].owned = true;
			break;
			case 6:
				gearItem[7].owned = true;
			break;
			case 7:
				gearItem[6].owned = true;
			break;
		}
		
	}
	
}
