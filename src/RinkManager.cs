using UnityEngine;
using UnityEngine.UI;
using System;

public class RinkManager : MonoBehaviour 
{
	public GameObject visitorTeamName;
	public GameObject hostTeamName;
	public GameObject visitorTeamLogo;
	public GameObject hostTeamLogo;
	public GameObject visitorTeamScore;
	public GameObject hostTeamScore;
	public GameObject clock;
	public GameObject rinkArt;
	public GameObject rinkCrowd;
	
	public GameObject carryingPlayer;
	
	public RinkInfo rinkinfo;
	
	public float clockTimer;
	public float clockTimerDelay;
	public float clockRatio;
	float clockTimerTimer;
	public bool clockActive;

	//The panel containing the team and gold info (must be offset in monster mode)
	public GameObject namePanel;
	public float namePanelMonsterOffset;
	
	public int tileRndSeed;
	
	public PlayerStats[] homeGameStats;
	public PlayerStats[] visitorGameStats;
	
	public GameObject canvasObject;
	public GameObject screenSwipePrefab;
	
	bool gameOver = false;
	
	//Rink Manager Monster Mode Variables
	public int nbrMonsters;
	public int nbrFighters;
	int monsterGoldTotal;
	
	public Sprite[] monsterRink;
	
	public GameObject[] monsterObstacle;
	public string[] monsterTileTextureType;
	public int nbrObstacles;
	
	bool generateObstacles = false;
	
	//Crowd Sounds (and associated sounds)
	public AudioClip crowdIdle;
	public float crowdIdleDelay;
	public AudioClip crowdMonsters;
	public float crowdMonstersDelay;
	float crowdIdleTimer;
	
	public AudioClip crowdCheer;
	public AudioClip crowdBoo;
	public AudioClip crowdOoh;
	public AudioClip goldDrop;
	public AudioClip whistleBlow;
	public AudioClip hornDark;
	public AudioClip hornLight;
	
	public int goldPerGoal;
	
	public GameObject scoreboard;
	
	public float exhibitionAftergameDelay;
	float exhibitionAftergameTimer;
	
	void Awake()
	{
		// Registered in Awake so that other objects can find the rink from their Start.
		BigData._rink = gameObject;
	}
	
	// Use this for initialization
	void Start () 
	{
		if(rinkinfo.monsterMode == false)
		{
			//Set the background music
			if(BigData._musicManager != null)
			{
				BigData._musicManager.SendMessage("OnSetTune", 3);
			}
			
			//Set the rink sides to match the colors of the 2 teams
			GetComponent<PlayerPalette>().homeHueMain = BigData._teamManager.GetComponent<TeamManager>().team[rinkinfo.homeTeam].colorMain;
			GetComponent<PlayerPalette>().homeHueTrim = BigData._teamManager.GetComponent<TeamManager>().team[rinkinfo.homeTeam].colorTrim;
			GetComponent<PlayerPalette>().visitorHueMain = BigData._teamManager.GetComponent<TeamManager>().team[rinkinfo.visitorTeam].colorMain;
			GetComponent<PlayerPalette>().visitorHueTrim = BigData._teamManager.GetComponent<TeamManager>().team[rinkinfo.visitorTeam].colorTrim;
			SendMessage("RecolorSprites");
					
			//Set team names and logos
			hostTeamName.GetComponent<Text>().text = BigData._teamManager.GetComponent<TeamManager>().team[rinkinfo.homeTeam].name;
			visitorTeamName.GetComponent<Text>().text = BigData._teamManager.GetComponent<TeamManager>().team[rinkinfo.visitorTeam].name;
			hostTeamLogo.GetComponent<Image>().sprite = BigData._teamManager.GetComponent<TeamManager>().team[rinkinfo.homeTeam].logoSmall;
			visitorTeamLogo.GetComponent<Image>().sprite = BigData._teamManager.GetComponent<TeamManager>().team[rinkinfo.visitorTeam].logoSmall;
			
			//Set the side boards
			rinkArt.SendMessage("UpdateRinkArt");
			
			//Make a collection of stats for the game
			homeGameStats = new PlayerStats[BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam];
			visitorGameStats = new PlayerStats[BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam];
			// Both arrays have nbrPlayersPerTeam entries, and stat messages index them by
			// playerId.
			for(int i = 0; i < homeGameStats.Length; i++)
			{
				homeGameStats[i] = new PlayerStats();
				visitorGameStats[i] = new PlayerStats();
			}
			
			//Play the crowd murmur
			GetComponent<AudioSource>().PlayOneShot(crowdIdle);
		}
		else
		{
			//Set the background music
			BigData._musicManager.SendMessage("OnSetTune", 1);
			
			nbrFighters = BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam;
			
			//Set the rink arena
			int h = GetMapHeight();
			
			//Set the hero Side boards
			rinkArt.SetActive(false);
			// The map height picks the arena art, the obstacle prefab and the tile texture, so all
			// three arrays must cover every height value.
			rinkCrowd.GetComponent<SpriteRenderer>().sprite = monsterRink[h];
			
			//Generate any needed obstacles
			if(monsterObstacle[h] != null)
			{	
				generateObstacles = true;
			}
			
			//Set the hero texture
			rinkinfo.textureType = monsterTileTextureType[h];
			
			//Play the crowd murmur
			GetComponent<AudioSource>().PlayOneShot(crowdMonsters);
			// Replaces the idle loop interval so that the monster murmur repeats at its own rate.
			crowdIdleDelay = crowdMonstersDelay;
			
			//Deactivate the scoreboard
			scoreboard.SetActive(false);
			
			//Move this game board entirely up to account for not having a scoreboard
			transform.position = Vector3.zero;
			
			//Shorten the name panel in monster mode
			namePanel.GetComponent<RectTransform>().offsetMax -= new Vector2(0, namePanelMonsterOffset);
			// Moving offsetMin and offsetMax by the same amount shifts the panel without resizing
			// it.
			namePanel.GetComponent<RectTransform>().offsetMin -= new Vector2(0, namePanelMonsterOffset);
		}
		
		//Play a whistle to start off the event
		OnWhistleBlow();
	}
	
	void LateUpdate()
	{
		if(rinkinfo.monsterMode == false)
		{
			//Advance the clock
			if(clockActive == true)
			{
				UpdateClock();
			}
			
			//Check if the game is over
			if(clockTimer < 0 && gameOver == false)
			{	
				if(rinkinfo.exhibition == false)
				{
					//Add the gold for this game
					int goldForGame = 0;
					if(rinkinfo.homeTeam == BigData._seasonManager.GetComponent<SeasonManager>().playerTeam)
					{
						int.TryParse(hostTeamScore.GetComponent<Text>().text, out goldForGame);
					}
					if(rinkinfo.visitorTeam == BigData._seasonManager.GetComponent<SeasonManager>().playerTeam)
					{
						int.TryParse(visitorTeamScore.GetComponent<Text>().text, out goldForGame);
					}
					// The gold paid is the player's team score times goldPerGoal, e.g. 3 goals at
					// 10 gold each gives 30.
					goldForGame *= goldPerGoal;
					
					BigData._seasonManager.SendMessage("OnAddGold", goldForGame);
					
					//Check the stats of the player on the field and save their health
					UpdatePlayerDataNormalGame();
					
					//Spawn the screen swipe (which will clear the game field)
					SpawnScreenSwipe();
				}
				
				//Set the background music
				int musicTune = 0;
				if(BigData._musicManager != null)
				{
					BigData._musicManager.SendMessage("OnSetTune", musicTune);
				}
				
				//Destroy the ball
				Destroy(BigData._ball.gameObject);
				
				//Set the game over
				gameOver = true;
				
				//Play the final whistle
				OnWhistleBlow();
				
				//Play the crowd cheer
				GetComponent<AudioSource>().PlayOneShot(crowdCheer);
			}
			
			// Exhibition games skip the gold and the swipe, and instead return to the splash scene
			// after exhibitionAftergameDelay.
			if(clockTimer <= 0 && gameOver == true && rinkinfo.exhibition == true)
			{
				//Return to the splash screen after a delay
				exhibitionAftergameTimer += Time.deltaTime;
				
				if(exhibitionAftergameTimer > exhibitionAftergameDelay)
				{
					Application.LoadLevel("splash");
				}
			}
			
			// Keeps calling UpdateClock after the end, which pins the timer and the display at
			// zero.
			if(clockTimer <= 0 && gameOver == true)
			{
				UpdateClock();
			}
		}
		else
		{
			//Generate obstacles
			if(generateObstacles == true)
			{
				generateObstacles = false;
				GenerateObstacles();
			}
			
			//Check if we've killed all the monsters
			if(nbrMonsters <= 0 || nbrFighters <= 0)
			{	
				if(gameOver == false)
				{
					//Add the gold for defeating all the monsters
					BigData._seasonManager.SendMessage("OnAddGold", monsterGoldTotal);
					
					//End the background music
					int musicTune = 0;
					BigData._musicManager.SendMessage("OnSetTune", musicTune);
					
					//Check the stats of the player on the field and save their health
					UpdatePlayerDataMonsterMode();
					
					//Spawn the screen swipe (which will clear the game field)
					SpawnScreenSwipe();
					
					//Set the game over
					gameOver = true;
				}
			}
		}
		
		//Play idle crowd sounds
		crowdIdleTimer += Time.deltaTime;
		if(crowdIdleTimer > crowdIdleDelay)
		{
			crowdIdleTimer = 0;
			if(rinkinfo.monsterMode == false)
			{
				GetComponent<AudioSource>().PlayOneShot(crowdIdle);
			}
			else
			{
				GetComponent<AudioSource>().PlayOneShot(crowdMonsters);
			}
		}
	}
	
	void OnMonsterEncounterOver()
	{
		SpawnScreenSwipe();
		gameOver = true;
	}
	
	void UpdatePlayerDataMonsterMode()
	{
		for(int i = 0; i < BigData._grid.GetComponent<GridManager>().visitorPlayers.Length; i++)
		{	
			int playerId = BigData._grid.GetComponent<GridManager>().visitorPlayers[i].GetComponent<PlayerManager>().playerId;
			int health = BigData._grid.GetComponent<GridManager>().visitorPlayers[i].GetComponent<PlayerManager>().health;
			
			//Make sure to keep the guy alive so you can play him again
			if(health <= 0)
			{
				health = 1;
			}
			
			// playerId indexes the roster of the player's team, so visitor players here must
			// belong to that team.
			BigData._teamManager.GetComponent<TeamManager>().team[BigData._seasonManager.GetComponent<SeasonManager>().playerTeam].roster[playerId].statHealth = health;
		}
	}
	
	//After a normal game, rebuild all of you guys
	void UpdatePlayerDataNormalGame()
	{
		for(int i = 0; i < BigData._grid.GetComponent<GridManager>().visitorPlayers.Length; i++)
		{	
			int playerId = BigData._grid.GetComponent<GridManager>().visitorPlayers[i].GetComponent<PlayerManager>().playerId;

			// After a normal game every visitor-side player is restored to full health.
			BigData._teamManager.GetComponent<TeamManager>().team[BigData._seasonManager.GetComponent<SeasonManager>().playerTeam].roster[playerId].statHealth = BigData._teamManager.GetComponent<TeamManager>().team[BigData._seasonManager.GetComponent<SeasonManager>().playerTeam].roster[playerId].statMaxHealth;
		}
	}
	
	void UpdateClock()
	{
		//Advance the clock
		clockTimerTimer += Time.deltaTime;
		// clockRatio scales real seconds to game-clock seconds, e.g. a ratio of 2 removes 2 clock
		// units per real second.
		clockTimer -= Time.deltaTime * clockRatio;
		
		//Update the text and decimal place of the clock
		if(clockTimerTimer > clockTimerDelay || gameOver == true)
		{
			//Just forcibly set it to zero so we don't have -0.00001 displayed as the time
			if(gameOver == true)
			{
				clockTimer = 0;
			}
			
			clockTimerTimer = 0;
			string decimalTimeString;
			float decimalTimeFloat;
			// The fractional part is scaled to two digits, e.g. clockTimer 12.05 gives 5, shown as
			// "12:05".
			decimalTimeFloat = Mathf.Round((clockTimer - Mathf.Floor(clockTimer)) * 100);
			
			decimalTimeString = decimalTimeFloat.ToString("n0");
			
			//Fix the decimal time to match real-world time
			if(decimalTimeFloat < 10)
			{
				decimalTimeString = "0" + decimalTimeString;
			}
			
			//There's no 100 decimal places, set it to zero
			if(decimalTimeString == "100")
			{
				decimalTimeString = "00";
			}			
			
			//Write it out to the clock
			clock.GetComponent<Text>().text = Mathf.Floor(clockTimer).ToString("n0") + ":" + decimalTimeString;
		}
	}
	
	//This destroys the game worlds and prepares things to be saved
	void DestroyEverything()
	{	
		//Fix the camera
		BigData._camera.SendMessage("OnMouseUp");
		BigData._camera.SendMessage("ResetCamPos");
		BigData._camera.SendMessage("OnCancelPan");
		
		//Turn the UI interfaces back on
			BigData._mapManager.GetComponent<MapManager>().UIMapPointer.SetActive(true);
			BigData._mapManager.GetComponent<MapManager>().UIGroup.SetActive(true);
			BigData._mapManager.GetComponent<MapManager>().UITabs.SetActive(true);
			BigData._mapManager.GetComponent<MapManager>().UICoinCounter.SendMessage("OnStartCounter");
		
		// Stats, calendar results and rink objects are only updated after normal games.
		if(rinkinfo.monsterMode == false)
		{
			//Sets up the values to be saved into the season manager
			TransferStatsToSeason();
			
			//Sends the results of this game to the calendar
			OnSendCalendarResults();
			
			//Updates the rink statues in the map tile
			BigData._mapManager.SendMessage("OnUpdateRinkObjects");
			
			//Deleting the ball
			Destroy(BigData._ball);
		}
		else
		{
			//Deleting the rink object
			Destroy(BigData._rink);
		}
		
		//Always save the whole game when this message is passed
		BigData._bigData.SendMessage("OnSave");
		
		//All done with the rink object, destroy it
		Destroy(BigData._rink);
	}
	
	//Take the score of the game and send it over to the season manager
	void OnSendCalendarResults()
	{
		GameInfo calendarGame = new GameInfo();
		
		calendarGame.homeTeam = BigData._mapManager.GetComponent<MapManager>().playerMapObject.GetComponent<PlayerMapManager>().nextGame.homeTeam;
		calendarGame.visitorTeam = BigData._mapManager.GetComponent<MapManager>().playerMapObject.GetComponent<PlayerMapManager>().nextGame.visitorTeam;
		
		// A score that does not parse is recorded as 0.
		int.TryParse(hostTeamScore.GetComponent<Text>().text, out calendarGame.homeScore);
		int.TryParse(visitorTeamScore.GetComponent<Text>().text, out calendarGame.visitorScore);
		calendarGame.complete = true;
		
		BigData._seasonManager.SendMessage("OnUpdateCalendar", calendarGame);
	}
	
	//Chooses 2 random teams from the league for use in a free-play game
	void RandomizeTeams()
	{
		// Pairs each team index with a random key, then sorts by the key to shuffle the indices.
		// The first two give distinct teams, so at least two teams are needed.
		int[] randomTeam = new int[BigData._teamManager.GetComponent<TeamManager>().team.Length];
		float[] randomRandom = new float[randomTeam.Length];
		int i;
		for(i=0; i < randomRandom.Length; i++)
		{
			randomRandom[i] = UnityEngine.Random.value;
			randomTeam[i] = i;
		}
		Array.Sort(randomRandom, randomTeam);
		
		rinkinfo.homeTeam = randomTeam[0];
		rinkinfo.visitorTeam = randomTeam[1];
		
		float rand = UnityEngine.Random.value;
		// Each side has an even chance of being the player's team.
		if(rand < 0.5f)
		{
			rinkinfo.playersTeam = "home";
		}
		else
		{
			rinkinfo.playersTeam = "visitor";
		}
	}
	
	//Goals and assists are tracked for each game for post-season bonuses
	void OnAddGoalHome(int playerId)
	{
		// Stat arrays are only allocated in normal games, so monster mode ignores these messages.
		if(rinkinfo.monsterMode == false)
		{
			homeGameStats[playerId].goals += 1;
		}
	}
	
	void OnAddAssistHome(int playerId)
	{
		if(rinkinfo.monsterMode == false)
		{
			homeGameStats[playerId].assists += 1;
		}
	}
	
	void OnAddHitHome(int playerId)
	{
		if(rinkinfo.monsterMode == false)
		{
			homeGameStats[playerId].hits += 1;
		}
	}
	
	void OnAddKnockoutHome(int playerId)
	{
		if(rinkinfo.monsterMode == false)
		{
			homeGameStats[playerId].knockouts += 1;
		}
	}
	
	void OnAddGoalVisitor(int playerId)
	{
		if(rinkinfo.monsterMode == false)
		{
			visitorGameStats[playerId].goals += 1;
		}
	}
	
	void OnAddAssistVisitor(int playerId)
	{
		if(rinkinfo.monsterMode == false)
		{
			visitorGameStats[playerId].assists += 1;
		}
	}
	
	void OnAddHitVisitor(int playerId)
	{
		if(rinkinfo.monsterMode == false)
		{
			visitorGameStats[playerId].hits += 1;
		}
	}
	
	void OnAddKnockoutVisitor(int playerId)
	{
		if(rinkinfo.monsterMode == false)
		{
			visitorGameStats[playerId].knockouts += 1;
		}
	}
	
	void TransferStatsToSeason()
	{
		// Season playerStats for both teams must hold at least nbrPlayersPerTeam entries.
		for(int i = 0; i < homeGameStats.Length; i++)
		{
			//Add home team stats
			BigData._seasonManager.GetComponent<SeasonManager>().teamStats[rinkinfo.homeTeam].playerStats[i].goals += homeGameStats[i].goals;
			BigData._seasonManager.GetComponent<SeasonManager>().teamStats[rinkinfo.homeTeam].playerStats[i].assists += homeGameStats[i].assists;
			BigData._seasonManager.GetComponent<SeasonManager>().teamStats[rinkinfo.homeTeam].playerStats[i].hits += homeGameStats[i].hits;
			BigData._seasonManager.GetComponent<SeasonManager>().teamStats[rinkinfo.homeTeam].playerStats[i].knockouts += homeGameStats[i].knockouts;
			
			//Add visitor team stats
			BigData._seasonManager.GetComponent<SeasonManager>().teamStats[rinkinfo.visitorTeam].playerStats[i].goals += visitorGameStats[i].goals;
			BigData._seasonManager.GetComponent<SeasonManager>().teamStats[rinkinfo.visitorTeam].playerStats[i].assists += visitorGameStats[i].assists;
			BigData._seasonManager.GetComponent<SeasonManager>().teamStats[rinkinfo.visitorTeam].playerStats[i].hits += visitorGameStats[i].hits;
			BigData._seasonManager.GetComponent<SeasonManager>().teamStats[rinkinfo.visitorTeam].playerStats[i].knockouts += visitorGameStats[i].knockouts;
		}
	}
	
	void SpawnScreenSwipe()
	{
		GameObject screenSwipeObject;
		// Spawned at the prefab's own position and rotation. The swipe is told the game is over
		// and clears the field.
		screenSwipeObject = Instantiate(screenSwipePrefab, screenSwipePrefab.transform.position, screenSwipePrefab.transform.rotation) as GameObject;
		
		screenSwipeObject.GetComponent<ScreenswipeComponents>().rinkinfo = rinkinfo;
		screenSwipeObject.GetComponent<ScreenswipeComponents>().afterGame = true;
	}
	
	void OnPlayCrowdCheer()
	{
		if(rinkinfo.monsterMode == false)
		{
			GetComponent<AudioSource>().PlayOneShot(crowdCheer);
		}
	}
	
	void OnPlayCrowdBoo()
	{
		if(rinkinfo.monsterMode == false)
		{
			GetComponent<AudioSource>().PlayOneShot(crowdBoo);
		}
	}
	
	void OnPlayCrowdOoh()
	{
		if(rinkinfo.monsterMode == false)
		{
			GetComponent<AudioSource>().PlayOneShot(crowdOoh);
		}
	}
	
	void OnGoldPop(int goldAmount)
	{
		// Monster gold is only added up here and is paid out when the encounter ends.
		monsterGoldTotal += goldAmount;
		GetComponent<AudioSource>().PlayOneShot(goldDrop);
	}
	
	void OnWhistleBlow()
	{
		if(rinkinfo.monsterMode == false)
		{
			GetComponent<AudioSource>().PlayOneShot(whistleBlow);
		}
	}
	
	void OnHornDark()
	{
		if(rinkinfo.monsterMode == false)
		{
			GetComponent<AudioSource>().PlayOneShot(hornDark);
		}
	}
	
	void OnHornLight()
	{
		if(rinkinfo.monsterMode == false)
		{
			GetComponent<AudioSource>().PlayOneShot(hornLight);
		}
	}
	
	void OnPlayHorn()
	{
		// Picks the horn by the home team index. Indexes outside 0 to 7 play no horn.
		switch(rinkinfo.homeTeam)
		{
			case 0:
				OnHornDark();
				break;
			case 1:
				OnHornLight();
				break;
			case 2:
				OnHornDark();
				break;
			case 3:
				OnHornDark();
				break;
			case 4:
				OnHornDark();
				break;
			case 5:
				OnHornLight();
				break;
			case 6:
				OnHornDark();
				break;
			case 7:
				OnHornDark();
				break;
		}
	}
	
	int GetMapHeight()
	{
		int mapHeight = BigData._mapManager.GetComponent<MapManager>().mapHeights[BigData._mapManager.GetComponent<MapManager>().mapPos[0],BigData._mapManager.GetComponent<MapManager>().mapPos[1]];
		return mapHeight;
	}
	
	void GenerateObstacles()
	{	
		int mapHeight = GetMapHeight();
		
		
		// Free tiles = grid cells minus one tile per player and one per monster, e.g. an 8x6 grid
		// with 5 players and 3 monsters gives 48 - 5 - 3 = 40. The fill loop below expects exactly
		// this many tiles to have no playerOwned.
		int nbrTiles = Mathf.RoundToInt(BigData._grid.GetComponent<GridManager>().gridSize.x) * Mathf.RoundToInt(BigData._grid.GetComponent<GridManager>().gridSize.y) - BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam - nbrMonsters;
		GameObject[] gridTileList = new GameObject[nbrTiles];
		
		//Put together a random list of tiles on the field (Skipping spots taken by monsters and players)
		int tileListNbr = 0;
		for(int xCount = 0; xCount < Mathf.RoundToInt(BigData._grid.GetComponent<GridManager>().gridSize.x); xCount++)
		{
			for(int yCount = 0; yCount < Mathf.RoundToInt(BigData._grid.GetComponent<GridManager>().gridSize.y); yCount++)
			{
				if(BigData._grid.GetComponent<GridManager>().gridTiles[xCount,yCount].GetComponent<TileManager>().playerOwned == null)
				{
					gridTileList[tileListNbr] = BigData._grid.GetComponent<GridManager>().gridTiles[xCount,yCount];
					tileListNbr += 1;
				}
			}
		}
		
		float[] randomRandom = new float[nbrTiles];
		for(int i=0; i < nbrTiles; i++)
		{
			randomRandom[i] = UnityEngine.Random.value;
		}
		// Sorting the random keys carries the tile array along with them, which shuffles the free
		// tiles. The first nbrObstacles entries become the obstacle sites, so nbrObstacles must
		// not exceed nbrTiles.
		Array.Sort(randomRandom, gridTileList);
		
		//Place turret on the game world
		for(int i = 0; i < nbrObstacles; i++)
		{
			GameObject turret;
			turret = Instantiate(monsterObstacle[mapHeight], monsterObstacle[mapHeight].transform.position, monsterObstacle[mapHeight].transform.rotation) as GameObject;
			// Marking the tile as owned stops later placement from treating it as free.
			gridTileList[i].GetComponent<TileManager>().playerOwned = turret;
			Vector3 turretPos = gridTileList[i].GetComponent<TileManager>().playerContainer.transform.position;
			// Drops the obstacle a quarter unit below the tile's player container.
			turretPos.y -= .25f;
			turret.transform.position = turretPos;
			turret.transform.parent = BigData._rink.transform;
		}
		
	}
	
	/// <summary>
	/// Turns the rink source and every player's source on or off together.
	/// </summary>
	void SetSound(bool soundSet)
	{
		GetComponent<AudioSource>().enabled = soundSet;
		
		for(int i = 0; i < BigData._grid.GetComponent<GridManager>().homePlayers.Length; i++)
		{
			BigData._grid.GetComponent<GridManager>().homePlayers[i].gameObject.GetComponent<AudioSource>().enabled = soundSet;
		}
		for(int i = 0; i < BigData._grid.GetComponent<GridManager>().visitorPlayers.Length; i++)
		{
			BigData._grid.GetComponent<GridManager>().visitorPlayers[i].gameObject.GetComponent<AudioSource>().enabled = soundSet;
		}
	}
}
