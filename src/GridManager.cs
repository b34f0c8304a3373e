/*
 * Builds the playing grid at start. It floors gridSize, lays out one tile per cell centred on this
 * object, and adds four boards and two scorelines unless the rink's rinkinfo has monsterMode set.
 * It then places the teams. Home players, or in monster mode a random number of monsters, go on
 * the high-x columns and visitors on the low-x columns; a player owns a cell when its tile's
 * playerOwned points at it and onTheMove is set. Position strings in FormationManager's first
 * formationType are tagged with "*" while players are matched and stripped again afterwards.
 */
using UnityEngine;

public class GridManager : MonoBehaviour {
	public Vector2 gridSize;
	public GameObject tilePrefab;
	/// <summary>
	/// Indexed [column, row] within the floored gridSize. It is filled by OnSpawnGrid before any
	/// player placement reads it.
	/// </summary>
	public GameObject[,] gridTiles;
	public GameObject boardPrefab;
	public GameObject scorelinePrefab;
	public GameObject homePlayerPrefab;
	public GameObject visitorPlayerPrefab;
	/// <summary>
	/// Sized in OnSpawnTeams. In monster mode it holds the monsters instead of a roster.
	/// </summary>
	public GameObject[] homePlayers;
	public GameObject[] visitorPlayers;
	/// <summary>
	/// Used as the Y scale of every board and scoreline.
	/// </summary>
	public float boardHeight;
	public GameObject selectedPlayer;
	/// <summary>
	/// Multiplies the starting health of the side named by rinkinfo.playersTeam. For example, 0.8
	/// on health 10 gives 8, while maxHealth stays 10.
	/// </summary>
	public float hack_PlrHandicap;

	void Awake() {
		// Awake runs before Start, so BigData._grid is set before the grid is built.
		BigData._grid = this.gameObject;
	}

	// Use this for initialization
	void Start () 
	{
		// gridSize is a float vector, so it is floored for the array bounds and every loop over the
		// grid; a size of 10.7 by 6.2 gives a 10 by 6 grid.
		gridSize = new Vector2(Mathf.Floor(gridSize.x), Mathf.Floor(gridSize.y));
		// Loops compare ints against the gridSize floats, which match the array bounds only
		// because gridSize was floored first.
		gridTiles = new GameObject[Mathf.FloorToInt(gridSize.x), Mathf.FloorToInt(gridSize.y)];
		OnSpawnGrid();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnSpawnGrid() 
	{
		// With tile scale 1 and 10 columns, x = 0 sits 4.5 left of this object and x = 9 sits 4.5
		// right.
		for (int x = 0; x < gridSize.x; x++) {
			for (int y = 0; y < gridSize.y; y++) {
				Vector3 targetPosition = transform.position;
				targetPosition.x -= gridSize.x/2 - tilePrefab.transform.localScale.x/2 - (x * tilePrefab.transform.localScale.x);
				targetPosition.z -= gridSize.y/2 - tilePrefab.transform.localScale.y/2 - (y * tilePrefab.transform.localScale.y);
				// The 90 degree X rotation lays the tile flat; the tile's local Y scale is used as
				// its spacing along world Z.
				Quaternion newRotation = new Quaternion();
				newRotation.eulerAngles = new Vector3(90,0,0);
				GameObject myClone = Instantiate(tilePrefab, targetPosition, newRotation) as GameObject;
				myClone.transform.parent = transform;
				// Each tile records its own [x, y]. Its tileType comes from the rink's
				// textureType.
				myClone.GetComponent<TileManager>().tilePos = new int[2];
				myClone.GetComponent<TileManager>().tilePos[0] = x;
				myClone.GetComponent<TileManager>().tilePos[1] = y;
				myClone.GetComponent<TileManager>().tileType = BigData._rink.GetComponent<RinkManager>().rinkinfo.textureType;
				gridTiles[x,y] = myClone;
			}
		}
		// Boards sit one tile beyond the outer tile centres. With 6 rows and scale 1, the last row
		// centre is at z 2.5 and the upper board is at 3.5.
		if (!transform.parent.GetComponent<RinkManager>().rinkinfo.monsterMode) {
			GameObject upperBoard = Instantiate(boardPrefab, new Vector3(transform.position.x, transform.position.y, gridSize.y/2 * tilePrefab.transform.localScale.y + transform.position.z + tilePrefab.transform.localScale.y/2 ), boardPrefab.transform.rotation) as GameObject;
			upperBoard.transform.localScale = new Vector3(gridSize.x,boardHeight,1);
			upperBoard.transform.parent = transform;
			GameObject lowerBoard = Instantiate(boardPrefab, new Vector3(transform.position.x, transform.position.y, gridSize.y/-2 * tilePrefab.transform.localScale.y + transform.position.z - tilePrefab.transform.localScale.y/2 ), boardPrefab.transform.rotation) as GameObject;
			lowerBoard.transform.localScale = new Vector3(gridSize.x,boardHeight,1);
			lowerBoard.transform.parent = transform;
			// The side boards follow the same rule along X, scaled to span all rows.
			GameObject rightBoard = Instantiate(boardPrefab, new Vector3(gridSize.x/2 * tilePrefab.transform.localScale.x + transform.position.x + tilePrefab.transform.localScale.x/2, transform.position.y, transform.position.z ), boardPrefab.transform.rotation) as GameObject;
			rightBoard.transform.localScale = new Vector3(1,boardHeight,gridSize.y);
			rightBoard.transform.parent = transform;
			GameObject leftBoard = Instantiate(boardPrefab, new Vector3(gridSize.x/-2 * tilePrefab.transform.localScale.x + transform.position.x - tilePrefab.transform.localScale.x/2, transform.position.y, transform.position.z ), boardPrefab.transform.rotation) as GameObject;
			leftBoard.transform.localScale = new Vector3(1,boardHeight,gridSize.y);
			leftBoard.transform.parent = transform;
			// With 10 columns and scale 1 this scoreline is centred at x = 5 + 0.5 - 1.5 = 4,
			// inside the high-x end of the grid.
			GameObject scoreline1 = Instantiate(scorelinePrefab, new Vector3(gridSize.x/2 * tilePrefab.transform.localScale.x + transform.position.x + tilePrefab.transform.localScale.x/2 + (tilePrefab.transform.localScale.x * -1.5f), transform.position.y, transform.position.z ), boardPrefab.transform.rotation) as GameObject;
			scoreline1.transform.localScale = new Vector3(2,boardHeight,gridSize.y);
			scoreline1.transform.parent = transform;
			GameObject scoreline2 = Instantiate(scorelinePrefab, new Vector3(gridSize.x/-2 * tilePrefab.transform.localScale.x + transform.position.x - tilePrefab.transform.localScale.x/2 + (tilePrefab.transform.localScale.x * 1.5f), transform.position.y, transform.position.z ), boardPrefab.transform.rotation) as GameObject;
			scoreline2.transform.localScale = new Vector3(2,boardHeight,gridSize.y);
			scoreline2.transform.parent = transform;
			// The scoreline on the low-x side is the one flagged homeTeam.
			scoreline2.GetComponent<ScorelineManager>().homeTeam = true;
		}
		// Teams are spawned only after gridTiles is complete, because placement indexes into it.
		OnSpawnTeams();
	}
	
	void OnSpawnTeams() {
		// Resets playerTeamDead so a new spawn starts with the player's team alive.
		GetComponent<AIManager>().playerTeamDead = false;
		if (!transform.parent.GetComponent<RinkManager>().rinkinfo.monsterMode) {
			homePlayers = new GameObject[BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam];
		} else {
			// The monster count is drawn between monsterMin and monsterMax and rounded. With min
			// 2, max 5 and value 0.4 it gives 3.2, so 3 monsters.
			int nbrMonsterPlayers = Mathf.RoundToInt(Random.value * (float)(BigData._mapManager.GetComponent<MapManager>().monsterMax - BigData._mapManager.GetComponent<MapManager>().monsterMin) + BigData._mapManager.GetComponent<MapManager>().monsterMin);
			homePlayers = new GameObject[nbrMonsterPlayers];
			// The rink is told how many monsters were spawned.
			BigData._rink.GetComponent<RinkManager>().nbrMonsters = nbrMonsterPlayers;
		}
		// The visitor array is always sized from nbrPlayersPerTeam, monster mode included.
		visitorPlayers = new GameObject[BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam];
		if (!transform.parent.GetComponent<RinkManager>().rinkinfo.monsterMode) {
			for (int i = 0; i < BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam; i++) {
				// The home clone starts at the prefab's position mirrored across X.
				Vector3 targetPosition = homePlayerPrefab.transform.position;
				targetPosition.x = -targetPosition.x;
				GameObject myClone = Instantiate(homePlayerPrefab, targetPosition, homePlayerPrefab.transform.rotation) as GameObject;
				myClone.transform.parent = transform;
				homePlayers[i] = myClone;
				myClone.GetComponent<PlayerManager>().playerId = i;
				// Scans the formation grid for the first tile whose string equals this roster
				// player's position.
				for (int j = 0; j < BigData._teamManager.GetComponent<FormationManager>().formationType[0].row.Length; j++) {
					for (int k = 0; k < BigData._teamManager.GetComponent<FormationManager>().formationType[0].row[0].tile.Length; k++) {
						if (BigData._teamManager.GetComponent<FormationManager>().formationType[0].row[j].tile[k] == BigData._teamManager.GetComponent<TeamManager>().team[BigData._rink.GetComponent<RinkManager>().rinkinfo.homeTeam].roster[i].position) {
							// The "*" stops this tile matching again, so a second player with the
							// same position takes the next matching tile. If two tiles hold the
							// same position, the first player gets the first tile and the second
							// player gets the second.
							BigData._teamManager.GetComponent<FormationManager>().formationType[0].row[j].tile[k] += "*";
							// Home rows are mirrored: formation row j maps to column gridSize.x -
							// j - 1, so with 10 columns row 0 lands in column 9.
							gridTiles[Mathf.RoundToInt(gridSize.x) - j - 1, k].GetComponent<TileManager>().playerOwned = myClone;
							gridTiles[Mathf.RoundToInt(gridSize.x) - j - 1, k].GetComponent<TileManager>().onTheMove = true;
							myClone.GetComponent<PlayerManager>().playerInfo = BigData._teamManager.GetComponent<TeamManager>().team[BigData._rink.GetComponent<RinkManager>().rinkinfo.homeTeam].roster[i];
							myClone.GetComponent<PlayerManager>().health = myClone.GetComponent<PlayerManager>().playerInfo.statHealth;
							myClone.GetComponent<PlayerManager>().maxHealth = myClone.GetComponent<PlayerManager>().playerInfo.statMaxHealth;
							myClone.GetComponent<PlayerManager>().team = BigData._rink.GetComponent<RinkManager>().rinkinfo.homeTeam;
							myClone.GetComponent<PlayerManager>().spriteObject.GetComponent<SpriteRenderer>().sprite = BigData._teamManager.GetComponent<TeamManager>().team[myClone.GetComponent<PlayerManager>().team].spriteSample;
							myClone.gameObject.name = myClone.GetComponent<PlayerManager>().playerInfo.name;
							myClone.GetComponent<PlayerManager>().spriteObject.transform.localScale = new Vector3(-1,1,1);
							// The red cross compares the roster's stored stats, so it reflects the
							// saved injury rather than the handicap below.
							if (myClone.GetComponent<PlayerManager>().playerInfo.statHealth != myClone.GetComponent<PlayerManager>().playerInfo.statMaxHealth) {
								myClone.GetComponent<PlayerManager>().redCross.SetActive(true);
							}
							// Setting both counters to 999 ends both loops after the first match.
							// A player whose position matches no tile is still stored but owns no
							// tile and keeps the prefab's PlayerManager values.
							j = 999;
							k = 999;
							if (BigData._rink.GetComponent<RinkManager>().rinkinfo.playersTeam == "home") {
								myClone.GetComponent<PlayerManager>().health = Mathf.RoundToInt(myClone.GetComponent<PlayerManager>().health * hack_PlrHandicap);
							}
						}
					}
				}
			}
		} else {
			// Monsters use only the half of the columns at the high-x end and every row. Both
			// index lists are shuffled so placement is random.
			int[] xPlayers = new int[Mathf.FloorToInt(gridSize.x/2)];
			float[] xOrder = new float[Mathf.FloorToInt(gridSize.x/2)];
			int[] yPlayers = new int[Mathf.FloorToInt(gridSize.y)];
			float[] yOrder = new float[Mathf.FloorToInt(gridSize.y)];
			for (int i = 0; i < xPlayers.Length; i++) {
				xPlayers[i] = i;
				xOrder[i] = Random.value;
			}
			for (int i = 0; i < yPlayers.Length; i++) {
				yPlayers[i] = i;
				yOrder[i] = Random.value;
			}
			// Sorting random keys with their paired indices gives a random permutation of the
			// indices.
			System.Array.Sort<float, int>(xOrder, xPlayers);
			System.Array.Sort<float, int>(yOrder, yPlayers);
			int j = 0;
			int k = 0;
			for (int i = 0; i < homePlayers.Length; i++) {
				Vector3 targetPosition = homePlayerPrefab.transform.position;
				targetPosition.x = -targetPosition.x;
				GameObject myClone = Instantiate(homePlayerPrefab, targetPosition, homePlayerPrefab.transform.rotation) as GameObject;
				myClone.transform.parent = transform;
				homePlayers[i] = myClone;
				myClone.GetComponent<PlayerManager>().isMonster = true;
				int monsterType = 0;
				// The first monster is always type 1; the rest are picked at random from
				// monstersList.
				if (i != 0) {
					monsterType = Random.Range(0, BigData._mapManager.GetComponent<MapManager>().monstersList.Length);
				} else { monsterType = 1; }
				// j and k advance together but wrap separately. With 5 columns and 6 rows the
				// (column, row) pairs repeat only after 30 monsters.
				gridTiles[Mathf.RoundToInt(gridSize.x) - xPlayers[j] - 1, yPlayers[k]].GetComponent<TileManager>().playerOwned = myClone;
				gridTiles[Mathf.RoundToInt(gridSize.x) - xPlayers[j] - 1, yPlayers[k]].GetComponent<TileManager>().onTheMove = true;
				myClone.GetComponent<PlayerManager>().playerInfo.potencyGoal = BigData._mapManager.GetComponent<MapManager>().monstersList[monsterType].potencyGoal;
				myClone.GetComponent<PlayerManager>().playerInfo.potencyAssist = BigData._mapManager.GetComponent<MapManager>().monstersList[monsterType].potencyAssist;
				myClone.GetComponent<PlayerManager>().playerInfo.statHealth = BigData._mapManager.GetComponent<MapManager>().monstersList[monsterType].statHealth;
				myClone.GetComponent<PlayerManager>().playerInfo.statMaxHealth = BigData._mapManager.GetComponent<MapManager>().monstersList[monsterType].statMaxHealth;
				myClone.GetComponent<PlayerManager>().playerInfo.shootsArrows = BigData._mapManager.GetComponent<MapManager>().monstersList[monsterType].shootsArrows;
				myClone.GetComponent<PlayerManager>().health = BigData._mapManager.GetComponent<MapManager>().monstersList[monsterType].statHealth;
				myClone.GetComponent<PlayerManager>().maxHealth = BigData._mapManager.GetComponent<MapManager>().monstersList[monsterType].statMaxHealth;
				// Monsters get team 999 rather than a team index.
				myClone.GetComponent<PlayerManager>().team = 999;
				myClone.GetComponent<PlayerManager>().monsterType = monsterType;
				myClone.gameObject.name = BigData._mapManager.GetComponent<MapManager>().monstersList[monsterType].name;
				myClone.GetComponent<PlayerManager>().spriteObject.transform.localScale = new Vector3(-1,1,1);
				j++;
				if (j >= xPlayers.Length) {
					j = 0;
				}
				k++;
				if (k >= yPlayers.Length) {
					k = 0;
				}
			}
		}
		// Home stars must be stripped before the visitor search, because visitors match against
		// the same strings and a starred tile would never match. Monster mode adds no stars, so it
		// skips this step.
		if (!transform.parent.GetComponent<RinkManager>().rinkinfo.monsterMode) {
			for (int j = 0; j < BigData._teamManager.GetComponent<FormationManager>().formationType[0].row.Length; j++) {
				for (int k = 0; k < BigData._teamManager.GetComponent<FormationManager>().formationType[0].row[0].tile.Length; k++) {
					if (BigData._teamManager.GetComponent<FormationManager>().formationType[0].row[j].tile[k] != string.Empty) {
						BigData._teamManager.GetComponent<FormationManager>().formationType[0].row[j].tile[k] = BigData._teamManager.GetComponent<FormationManager>().formationType[0].row[j].tile[k].Replace("*",string.Empty);
					}
				}
			}
		}
		for (int i = 0; i < BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam; i++) {
			// Visitor clones keep the prefab's position and sprite scale unchanged.
			GameObject myClone = Instantiate(homePlayerPrefab, homePlayerPrefab.transform.position, homePlayerPrefab.transform.rotation) as GameObject;
			myClone.transform.parent = transform;
			visitorPlayers[i] = myClone;
			myClone.GetComponent<PlayerManager>().playerId = i;
			for (int j = 0; j < BigData._teamManager.GetComponent<FormationManager>().formationType[0].row.Length; j++) {
				for (int k = 0; k < BigData._teamManager.GetComponent<FormationManager>().formationType[0].row[0].tile.Length; k++) {
					if (BigData._teamManager.GetComponent<FormationManager>().formationType[0].row[j].tile[k] == BigData._teamManager.GetComponent<TeamManager>().team[BigData._rink.GetComponent<RinkManager>().rinkinfo.visitorTeam].roster[i].position) {
						BigData._teamManager.GetComponent<FormationManager>().formationType[0].row[j].tile[k] += "*";
						// Visitor rows are not mirrored: formation row j maps straight to column
						// j, so row 0 lands in column 0.
						gridTiles[j,k].GetComponent<TileManager>().playerOwned = myClone;
						gridTiles[j,k].GetComponent<TileManager>().onTheMove = true;
						myClone.GetComponent<PlayerManager>().playerInfo = BigData._teamManager.GetComponent<TeamManager>().team[BigData._rink.GetComponent<RinkManager>().rinkinfo.visitorTeam].roster[i];
						myClone.GetComponent<PlayerManager>().health = myClone.GetComponent<PlayerManager>().playerInfo.statHealth;
						myClone.GetComponent<PlayerManager>().maxHealth = myClone.GetComponent<PlayerManager>().playerInfo.statMaxHealth;
						myClone.GetComponent<PlayerManager>().team = BigData._rink.GetComponent<RinkManager>().rinkinfo.visitorTeam;
						myClone.GetComponent<PlayerManager>().spriteObject.GetComponent<SpriteRenderer>().sprite = BigData._teamManager.GetComponent<TeamManager>().team[myClone.GetComponent<PlayerManager>().team].spriteSample;
						myClone.gameObject.name = myClone.GetComponent<PlayerManager>().playerInfo.name;
						if (myClone.GetComponent<PlayerManager>().playerInfo.statHealth != myClone.GetComponent<PlayerManager>().playerInfo.statMaxHealth) {
							myClone.GetComponent<PlayerManager>().redCross.SetActive(true);
						}
						j = 999;
						k = 999;
						// The handicap applies here only when the player controls the visitor
						// side.
						if (BigData._rink.GetComponent<RinkManager>().rinkinfo.playersTeam == "visitor") {
							myClone.GetComponent<PlayerManager>().health = Mathf.RoundToInt(myClone.GetComponent<PlayerManager>().health * hack_PlrHandicap);
						}
					}
				}
			}
		}
		// The stars are stripped again so the formation strings are left as they were for the next
		// spawn.
		for (int j = 0; j < BigData._teamManager.GetComponent<FormationManager>().formationType[0].row.Length; j++) {
			for (int k = 0; k < BigData._teamManager.GetComponent<FormationManager>().formationType[0].row[0].tile.Length; k++) {
				if (BigData._teamManager.GetComponent<FormationManager>().formationType[0].row[j].tile[k] != string.Empty) {
					BigData._teamManager.GetComponent<FormationManager>().formationType[0].row[j].tile[k] = BigData._teamManager.GetComponent<FormationManager>().formationType[0].row[j].tile[k].Replace("*",string.Empty);
				}
			}
		}
	}
	
	void OnDestroyTeams() {
		// Every stored home and visitor object is destroyed. Then the move markers are cleared and
		// the name panel gets an OnHide message.
		for (int i = 0; i < homePlayers.Length; i++) {
			Destroy(homePlayers[i].gameObject);
		}
		for (int i = 0; i < visitorPlayers.Length; i++) {
			Destroy(visitorPlayers[i].gameObject);
		}
		ClearTiles();
		BigData._rink.GetComponent<RinkManager>().namePanel.SendMessage("OnHide");
	}
	
	void ClearTiles() {
		// Only the moveHere marker is deactivated on each tile; playerOwned and onTheMove are left
		// as they are.
		for (int x = 0; x < gridSize.x; x++) {
			for (int y = 0; y < gridSize.y; y++) {
				gridTiles[x,y].GetComponent<TileManager>().moveHere.SetActive(false);
			}
		}
	}
}
