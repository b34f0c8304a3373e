using UnityEngine;

[System.Serializable]
public class MapObject {
	public string name;
	public int[] mapPos;
	public GameObject mapObject;
	public bool isPotVendor;
	public bool isTreasureChest;
}

[System.Serializable]
public class MonsterGold {
	public string name;
	public int min;
	public int max;
}

public class MapManager : MonoBehaviour {

	public int[] mapViewSize;
	public Texture2D mapTexture;
	public short[,] mapHeights;
	public int[] mapPos;
	public GameObject mapTilePrefab;
	public GameObject[] mapTiles;
	public MapObject[] mapObject;

	public int readyToMove;
	public int readyToMoveCount;
	public bool padUp;
	public bool padDown;
	public bool padLeft;
	public bool padRight;
	public bool inGame;
	public bool godMode;

	public GameObject playerMapObject;
	public GameObject UIMapPointer;
	public GameObject UIGroup;
	public GameObject UITabs;
	public GameObject UICoinCounter;

	//MonsterEncounter Vars
	public float monsterEncounterOdds;
	bool tileChecked;

	public int monsterMin;
	public int monsterMax;

	public Player[] monstersList;
	public MonsterGold[] monsterGold;

	//Cloud Vars
	public Texture2D cloudTexture;
	public GameObject cloudParent;
	public GameObject cloudPrefab;
	public bool[,] cloudHeights;
	public GameObject[] cloudTiles;
	public short[] cloudPos;
	public Vector3 cloudDrift;

	public int potArea;

	public int minTreasure;
	public int maxTreasure;

	public GameObject[] tilePool;

	public int nbrMonsterRoamers;
	public float[] monsterRoamersSpawnTime;
	public GameObject monsterRoamerPrefab;
	public int monsterRoamers;
	GameObject[] monsterRoamersPool;
	float monsterRoamerDelay;
	float monsterRoamerTimer;

	//Calculations
	public int[] tileOffset;
	public bool tilesOnTheMove;

	void Start () {
		tileOffset = new int[2];
		InitMapHeights();
		readyToMoveCount = mapViewSize[0] * mapViewSize[1] - mapViewSize[0];
		readyToMove = readyToMoveCount;
		int seasonCreated = PlayerPrefs.GetInt("SeasonCreated", 0);
		if (seasonCreated == 1) {
			#if UNITY_EDITOR
			Debug.Log ("Loading Player Profile");
			#endif
			BigData._bigData.SendMessage("OnLoadPlayerProfile");
		}
		InitMapView();
		playerMapObject.GetComponent<PlayerMapManager>().playerTeam = BigData._seasonManager.GetComponent<SeasonManager>().playerTeam;
		tileChecked = true;
		InitCloudHeights();
		InitClouds();
		InitPotVendors();
		InitTreasureChests();
		InitMonsterRoamerDelay();
		tilePool = new GameObject[Mathf.Max(mapViewSize[0], mapViewSize[1])];
	}

	void FixedUpdate () {
		if (readyToMove == readyToMoveCount && !tileChecked) {
			tileChecked = true;
			CheckForMonsterEncounter();
		}
		if (Input.GetKey(KeyCode.UpArrow) || padUp || Input.GetKey("w")) {
			if (readyToMove == readyToMoveCount && !inGame) {
				OnMoveUp();
			}
		}
		if (Input.GetKey(KeyCode.LeftArrow) || padLeft || Input.GetKey("a")) {
			if (readyToMove == readyToMoveCount && !inGame) {
				OnMoveLeft();
			}
		}
		if (Input.GetKey(KeyCode.DownArrow) || padDown || Input.GetKey("s")) {
			if (readyToMove == readyToMoveCount && !inGame) {
				OnMoveDown();
			}
		}
		if (Input.GetKey(KeyCode.RightArrow) || padRight || Input.GetKey("d")) {
			if (readyToMove == readyToMoveCount && !inGame) {
				OnMoveRight();
			}
		}
		monsterRoamerTimer += Time.deltaTime;
		if (monsterRoamerTimer > monsterRoamerDelay && monsterRoamers < nbrMonsterRoamers && !inGame && readyToMove != readyToMoveCount) {
			monsterRoamers ++;
			monsterRoamerTimer = 0;
			InitMonsterRoamerDelay();
			ActivateMonsterRoamer();
		}
		if (readyToMove == readyToMoveCount) {
			tilesOnTheMove = false;
		} else {
			tilesOnTheMove = true;
		}
	}

	void InitMapHeights () {
		mapHeights = new short[mapTexture.width, mapTexture.height];
		for (int v = 0; v < mapTexture.width; v ++) {
			for (int w = 0; w < mapTexture.height; w ++) {
				Color pixelValue = mapTexture.GetPixel(v, w);
				//Sea
				if (pixelValue == new Color(0, 0, 0.6f, 1.0f)) {
					mapHeights[v, w] = 0;
				}
				//Shore
				if (pixelValue == new Color(0, 0.6f, 1.0f, 1.0f)) {
					mapHeights[v, w] = 1;
				}
				//Dirt
				if (pixelValue == new Color(0.6f, 0.4f, 0, 1.0f)) {
					mapHeights[v, w] = 2;
				}
				//Light Grass
				if (pixelValue == new Color(0.2f, 0.8f, 0, 1.0f)) {
					mapHeights[v, w] = 3;
				}
				//Dark Grass
				if (pixelValue == new Color(0f, 0.4f, 0, 1.0f)) {
					mapHeights[v, w] = 4;
				}
				//Dark Rock
				if (pixelValue == new Color(0.5686275f, 0.5686275f, 0.5686275f, 1.0f)) {
					mapHeights[v, w] = 5;
				}
				//Light Rock
				if (pixelValue == new Color(0.7137255f, 0.7137255f, 0.7137255f, 1.0f)) {
					mapHeights[v, w] = 6;
				}
				//Dark Ice
				if (pixelValue == new Color(0.85490197f, 0.85490197f, 0.85490197f, 1.0f)) {
					mapHeights[v, w] = 7;
				}
				//Light Ice
				if (pixelValue == new Color(1.0f, 1.0f, 1.0f, 1.0f)) {
					mapHeights[v, w] = 8;
				}
			}
		}
	}

	void InitCloudHeights () {
		cloudHeights = new bool[cloudTexture.width, cloudTexture.height];
		for (int v = 0; v < cloudTexture.width; v ++) {
			for (int w = 0; w < cloudTexture.height; w ++) {
				Color pixelValue = cloudTexture.GetPixel(v, w);
				if (pixelValue == Color.white) {
					cloudHeights[v, w] = true;
				}
				if (pixelValue == Color.black) {
					cloudHeights[v, w] = false;
				}
			}
		}
	}

	void InitMapView () {
		mapTiles = new GameObject[mapViewSize[0] * mapViewSize[1]];
		for (int v = 0; v < mapViewSize[0]; v ++) {
			for (int w = 0; w < mapViewSize[1]; w ++) {
				Vector3 mapPos = transform.position;
				mapPos.x -= (mapViewSize[0] * mapTilePrefab.transform.localScale.x / 2) - (v * mapTilePrefab.transform.localScale.x);
				mapPos.z -= (mapViewSize[1] * mapTilePrefab.transform.localScale.z / 2) - (w * mapTilePrefab.transform.localScale.z);
				GameObject currentTile = Instantiate(mapTilePrefab, mapPos, mapTilePrefab.transform.rotation) as GameObject;
				currentTile.GetComponent<MapTileManager>().tilePos[0] = this.mapPos[0] -Mathf.RoundToInt(mapViewSize[0]/2f)+v;
				currentTile.GetComponent<MapTileManager>().tilePos[1] = this.mapPos[1] -Mathf.RoundToInt(mapViewSize[1]/2f)+w;
				currentTile.transform.parent = transform;
				mapTiles[v+w*mapViewSize[0]] = currentTile;
			}
		}
	}

	void InitClouds () {
		cloudPos = new short[2];
		cloudPos[0] = (short)Mathf.FloorToInt(Random.value * cloudTexture.width);
		cloudPos[1] = (short)Mathf.FloorToInt(Random.value * cloudTexture.height);
		cloudTiles = new GameObject[mapViewSize[0] * mapViewSize[1]];
		for (int v = 0; v < mapViewSize[0]; v ++) {
			for (int w = 0; w < mapViewSize[1]; w ++) {
				Vector3 cloudTilePos = cloudParent.transform.position;
				cloudTilePos.x -= (mapViewSize[0] * cloudPrefab.transform.localScale.x / 2) - (v * cloudPrefab.transform.localScale.x);
				cloudTilePos.z -= (mapViewSize[1] * cloudPrefab.transform.localScale.z / 2) - (w * cloudPrefab.transform.localScale.z);
				int cloudTileXPos = cloudPos[0] -Mathf.RoundToInt(mapViewSize[0]/2f)+v;
				int cloudTileYPos = cloudPos[1] -Mathf.RoundToInt(mapViewSize[1]/2f)+w;
				if (cloudTileXPos < 0) {
					cloudTileXPos += cloudTexture.width;
				}
				if (cloudTileXPos >= cloudTexture.width) {
					cloudTileXPos -= cloudTexture.width;
				}
				if (cloudTileYPos < 0) {
					cloudTileYPos += cloudTexture.height;
				}
				if (cloudTileYPos >= cloudTexture.height) {
					cloudTileYPos -= cloudTexture.height;
				}
				GameObject currentCloudTile = Instantiate(cloudPrefab, cloudTilePos, cloudPrefab.transform.rotation) as GameObject;
				currentCloudTile.GetComponent<CloudTileManager>().tilePos = new int[2];
				currentCloudTile.GetComponent<CloudTileManager>().tilePos[0] = cloudTileXPos;
				currentCloudTile.GetComponent<CloudTileManager>().tilePos[1] = cloudTileYPos;
				currentCloudTile.GetComponent<CloudTileManager>().cloudDrift = cloudDrift;
				currentCloudTile.transform.parent = cloudParent.transform;
				cloudTiles[v+w*mapViewSize[0]] = currentCloudTile;
			}
		}
	}

	int MinMapHeight () {
		if (BigData._seasonManager.GetComponent<SeasonManager>().gearItem[5].owned) {
			return 0;
		}
		return 1;
	}

	int MaxMapHeight () {
		if (BigData._seasonManager.GetComponent<SeasonManager>().gearItem[0].owned) {
			return 6;
		}
		return 5;
	}

	void OnMoveUp () {
		if ((mapHeights[mapPos[0], mapPos[1]+1] > MinMapHeight() && mapHeights[mapPos[0], mapPos[1]+1] < MaxMapHeight()) || godMode) {
			tileChecked = false;
			readyToMove = 0;
			int[] tilesTaken = ClearHorizTiles(mapPos[1]-Mathf.RoundToInt(mapViewSize[1]/2f),-1);
			SpawnHorizTiles(tilesTaken, mapViewSize[1]-1, 1);
			mapPos[1]++;
			tileOffset[0] = 0;
			tileOffset[1] = 1;
			playerMapObject.GetComponent<PlayerMapManager>().spriteObject.SendMessage("FlipAnim", tileOffset);
		}
	}

	void OnMoveDown () {
		if ((mapHeights[mapPos[0], mapPos[1]-1] > MinMapHeight() && mapHeights[mapPos[0], mapPos[1]-1] < MaxMapHeight()) || godMode) {
			tileChecked = false;
			readyToMove = 0;
			int[] tilesTaken = ClearHorizTiles(mapPos[1]+Mathf.RoundToInt(mapViewSize[1]/2f)-1,1);
			SpawnHorizTiles(tilesTaken, 0, -1);
			mapPos[1]--;
			tileOffset[0] = 0;
			tileOffset[1] = -1;
			playerMapObject.GetComponent<PlayerMapManager>().spriteObject.SendMessage("FlipAnim", tileOffset);
		}
	}

	void OnMoveRight () {
		if ((mapHeights[mapPos[0]+1, mapPos[1]] > MinMapHeight() && mapHeights[mapPos[0]+1, mapPos[1]] < MaxMapHeight()) || godMode) {
			tileChecked = false;
			// readyToMoveCount leaves out a row of tiles; a side step leaves out a column.
			readyToMove = mapViewSize[1] - mapViewSize[0];
			int[] tilesTaken = ClearVertiTiles(mapPos[0]-Mathf.RoundToInt(mapViewSize[0]/2f),-1);
			SpawnVertiTiles(tilesTaken, mapViewSize[0]-1, 1);
			mapPos[0]++;
			tileOffset[0] = 1;
			tileOffset[1] = 0;
			playerMapObject.GetComponent<PlayerMapManager>().spriteObject.SendMessage("FlipAnim", tileOffset);
		}
	}

	void OnMoveLeft () {
		if ((mapHeights[mapPos[0]-1, mapPos[1]] > MinMapHeight() && mapHeights[mapPos[0]-1, mapPos[1]] < MaxMapHeight()) || godMode) {
			tileChecked = false;
			// readyToMoveCount leaves out a row of tiles; a side step leaves out a column.
			readyToMove = mapViewSize[1] - mapViewSize[0];
			int[] tilesTaken = ClearVertiTiles(mapPos[0]+Mathf.RoundToInt(mapViewSize[0]/2f)-1,1);
			SpawnVertiTiles(tilesTaken, 0, -1);
			mapPos[0]--;
			tileOffset[0] = -1;
			tileOffset[1] = 0;
			playerMapObject.GetComponent<PlayerMapManager>().spriteObject.SendMessage("FlipAnim", tileOffset);
		}
	}

	int[] ClearHorizTiles (int rowClear, int moveDir) {
		int[] tilesClear = new int[mapViewSize[0]];
		int count = 0;
		for (int v = 0; v < mapTiles.Length; v ++) {
			if (mapTiles[v].GetComponent<MapTileManager>().tilePos[1] == rowClear) {
				tilePool[count] = mapTiles[v];
				tilesClear[count] = v;
				count ++;
			} else {
				mapTiles[v].SendMessage("OnSetMove", new Vector3(0, 0, mapTilePrefab.transform.localScale.z * moveDir));
			}
		}
		return tilesClear;
	}

	void SpawnHorizTiles (int[] tilesDestroyed, int rowSpawn, int yOffset) {
		for (int v = 0; v < tilesDestroyed.Length; v ++) {
			Vector3 mapPos = transform.position;
			mapPos.x -= (mapViewSize[0] * mapTilePrefab.transform.localScale.x / 2) - (v * mapTilePrefab.transform.localScale.x);
			mapPos.z -= (mapViewSize[1] * mapTilePrefab.transform.localScale.z / 2) - (rowSpawn * mapTilePrefab.transform.localScale.z);
			ResetMapTile(tilePool[v]);
			tilePool[v].transform.position = mapPos;
			tilePool[v].GetComponent<MapTileManager>().tilePos[0] = this.mapPos[0] -Mathf.RoundToInt(mapViewSize[0]/2f)+v;
			tilePool[v].GetComponent<MapTileManager>().tilePos[1] = this.mapPos[1] -Mathf.RoundToInt(mapViewSize[1]/2f)+rowSpawn+yOffset;
			mapTiles[tilesDestroyed[v]] = tilePool[v];
			tilePool[v].SendMessage("Start");
		}
		BigData._mapManager.GetComponent<MapManager>().UIMapPointer.SendMessage("OnFindAttachedTile");
	}

	int[] ClearVertiTiles (int columnClear, int moveDir) {
		int[] tilesClear = new int[mapViewSize[1]];
		int count = 0;
		for (int v = 0; v < mapTiles.Length; v ++) {
			if (mapTiles[v].GetComponent<MapTileManager>().tilePos[0] == columnClear) {
				tilePool[count] = mapTiles[v];
				tilesClear[count] = v;
				count ++;
			} else {
				mapTiles[v].SendMessage("OnSetMove", new Vector3(mapTilePrefab.transform.localScale.z * moveDir, 0, 0));
			}
		}
		return tilesClear;
	}

	void SpawnVertiTiles (int[] tilesDestroyed, int columnSpawn, int xOffset) {
		for (int v = 0; v < tilesDestroyed.Length; v ++) {
			Vector3 mapPos = transform.position;
			mapPos.x -= (mapViewSize[0] * mapTilePrefab.transform.localScale.x / 2) - (columnSpawn * mapTilePrefab.transform.localScale.x);
			mapPos.z -= (mapViewSize[1] * mapTilePrefab.transform.localScale.z / 2) - (v * mapTilePrefab.transform.localScale.z);
			ResetMapTile(tilePool[v]);
			tilePool[v].transform.position = mapPos;
			tilePool[v].GetComponent<MapTileManager>().tilePos[0] = this.mapPos[0] -Mathf.RoundToInt(mapViewSize[0]/2f)+columnSpawn+xOffset;
			tilePool[v].GetComponent<MapTileManager>().tilePos[1] = this.mapPos[1] -Mathf.RoundToInt(mapViewSize[1]/2f)+v;
			mapTiles[tilesDestroyed[v]] = tilePool[v];
			tilePool[v].SendMessage("Start");
		}
		BigData._mapManager.GetComponent<MapManager>().UIMapPointer.SendMessage("OnFindAttachedTile");
	}

	void ResetMapTile (GameObject selectedTile) {
		for (int v = 0; v < 4; v ++) {
			selectedTile.GetComponent<MapTileManager>().borderTiles[v].GetComponent<SpriteRenderer>().sprite =
				mapTilePrefab.GetComponent<MapTileManager>().borderTiles[v].GetComponent<SpriteRenderer>().sprite;
		}
		for (int v = 0; v < 4; v ++) {
			selectedTile.GetComponent<MapTileManager>().waveTiles[v].SetActive(false);
		}
	}

	void OnUpdateRinkObjects () {
		for (int v = 0; v < mapTiles.Length; v ++) {
			if (mapTiles[v].GetComponent<MapTileManager>().mapComponent != null) {
				mapTiles[v].GetComponent<MapTileManager>().mapComponent.SendMessage("OnGetVisitorTeam");
			}
		}
	}

	void CheckForMonsterEncounter () {
		float monsterOdds = Random.value;
		if (BigData._seasonManager.GetComponent<SeasonManager>().gearItem[2].owned) {
			monsterOdds *= 2.0f;
		}
		if (monsterOdds < monsterEncounterOdds && !inGame) {
			inGame = true;
			RinkInfo rinkInfo = new RinkInfo();
			rinkInfo.textureType = "grass";
			rinkInfo.visitorTeam = BigData._seasonManager.GetComponent<SeasonManager>().playerTeam;
			rinkInfo.homeTeam = 999;
			rinkInfo.playersTeam = "visitor";
			rinkInfo.monsterMode = true;
			BigData._camera.GetComponent<SpawnPrefab>().rinkinfo = rinkInfo;
			BigData._camera.GetComponent<SpawnPrefab>().stuffIsSpawned = false;
		}
	}

	void OnStartMonsterEncounter () {
		inGame = true;
		RinkInfo rinkInfo = new RinkInfo();
		rinkInfo.textureType = "grass";
		rinkInfo.visitorTeam = BigData._seasonManager.GetComponent<SeasonManager>().playerTeam;
		rinkInfo.homeTeam = 999;
		rinkInfo.playersTeam = "visitor";
		rinkInfo.monsterMode = true;
		BigData._camera.GetComponent<SpawnPrefab>().rinkinfo = rinkInfo;
		BigData._camera.GetComponent<SpawnPrefab>().stuffIsSpawned = false;
		DeactivateRoamers();
	}

	void DeactivateRoamers () {
		for (int v = 0; v < monsterRoamersPool.Length; v ++) {
			monsterRoamersPool[v].SetActive(false);
		}
		monsterRoamers = 0;
	}

	void OnSetInGameTrue () {
		inGame = true;
	}

	void OnSetInGameFalse () {
		inGame = false;
	}

	void OnUpdateTileMoveSpeeds () {
		for (int v = 0; v < mapTiles.Length; v ++) {
			if (mapTiles[v].GetComponent<MapTileManager>().moveSpeed == mapTilePrefab.GetComponent<MapTileManager>().moveSpeed) {
				mapTiles[v].GetComponent<MapTileManager>().moveSpeed *= 1.5f;
			}
		}
		for (int v = 0; v < monsterRoamersPool.Length; v ++) {
			monsterRoamersPool[v].GetComponent<MonsterRoamer>().offsetSpeed *= 1.5f;
		}
	}

	string FindTextureType (int[] pos) {
		for (int v = 0; v < mapTiles.Length; v ++) {
			if (mapTiles[v].GetComponent<MapTileManager>().tilePos[0] == pos[0] && mapTiles[v].GetComponent<MapTileManager>().tilePos[1] == pos[1]) {
				return mapTiles[v].GetComponent<MapTileManager>().tileType;
			}
		}
		return "grass";
	}

	void InitPotVendors () {
		bool firstVendor = false;
		for (int v = 1; v < mapObject.Length; v ++) {
			if (mapObject[v].isPotVendor) {
				if (!firstVendor) {
					firstVendor = true;
					mapObject[v].mapPos[0] = 125;
					mapObject[v].mapPos[1] = 126;
				} else {
					mapObject[v].mapPos = FindPotVendorTile();
				}
			}
		}
	}

	void InitTreasureChests () {
		for (int v = 0; v < mapObject.Length; v ++) {
			if (mapObject[v].isTreasureChest) {
				mapObject[v].mapPos = FindPotVendorTile();
			}
		}
	}

	int[] FindPotVendorTile () {
		int[] pos = new int[2];
		bool farEnough = false;
		while (!farEnough) {
			farEnough = true;
			pos[0] = Random.Range(0, mapTexture.width);
			pos[1] = Random.Range(0, mapTexture.height);
			if (mapHeights[pos[0], pos[1]] < 2 || mapHeights[pos[0], pos[1]] > 5) {
				farEnough = false;
			}
			if (farEnough) {
				for (int v = 0; v < mapObject.Length; v ++) {
					if (pos[0] > mapObject[v].mapPos[0] - potArea && pos[0] < mapObject[v].mapPos[0] + potArea && pos[1] > mapObject[v].mapPos[1] - potArea && pos[1] < mapObject[v].mapPos[1] + potArea) {
						farEnough = false;
						v = 9999;
					}
				}
			}
		}
		return pos;
	}

	void OnFindTreasure () {
		int goldCount = Mathf.RoundToInt(Random.value * (maxTreasure-minTreasure)) + minTreasure;
		BigData._seasonManager.SendMessage("OnAddGold", goldCount);
		BigData._mapManager.GetComponent<MapManager>().UICoinCounter.SendMessage("OnStartCounter");
	}
	
	void SetSound (bool soundSet) {
		gameObject.GetComponent<AudioSource>().enabled = soundSet;
		playerMapObject.gameObject.GetComponent<AudioSource>().enabled = soundSet;
	}

	void InitMonsterRoamerDelay () {
		monsterRoamerDelay = Random.value * (monsterRoamersSpawnTime[1]-monsterRoamersSpawnTime[0]) + monsterRoamersSpawnTime[0];
	}

	void ActivateMonsterRoamer () {
		for (int v = 0; v < nbrMonsterRoamers; v ++) {
			if (!monsterRoamersPool[v].activeSelf) {
				monsterRoamersPool[v].SetActive(true);
				int sideType = Random.Range(0, 4);
				int[] sidePos = new int [2];
				switch (sideType) {
					case 0: 
					sidePos[0] = Mathf.FloorToInt(Random.value * mapViewSize[0]) - Mathf.FloorToInt(mapViewSize[0]/2f);
					sidePos[1] = Mathf.FloorToInt(mapViewSize[1]/2f);
					break;
					case 1:
					sidePos[0] = Mathf.FloorToInt(Random.value * mapViewSize[0]) - Mathf.FloorToInt(mapViewSize[0]/2f);
					sidePos[1] = Mathf.FloorToInt(mapViewSize[1]/-2f);
					break;
					case 2:
					sidePos[0] = Mathf.FloorToInt(mapViewSize[0]/2f);
					sidePos[1] = Mathf.FloorToInt(Random.value * mapViewSize[1]) - Mathf.FloorToInt(mapViewSize[1]/2f);
					break;
					case 3:
					sidePos[0] = Mathf.FloorToInt(mapViewSize[0]/-2f);
					sidePos[1] = Mathf.FloorToInt(Random.value * mapViewSize[1]) - Mathf.FloorToInt(mapViewSize[1]/2f);
					break;
				}
				monsterRoamersPool[v].transform.position = new Vector3(transform.position.x+sidePos[0],playerMapObject.transform.position.y+1,transform.position.z+sidePos[1]);
				v = 99999;
			}
		}
	}

	void SpawnMonsterRoamersPool () {
		monsterRoamersPool = new GameObject[nbrMonsterRoamers];
		for (int v = 0; v < nbrMonsterRoamers; v ++) {
			GameObject newRoamer = Instantiate(monsterRoamerPrefab, Vector3.zero, transform.rotation) as GameObject;
			newRoamer.SetActive(false);
			newRoamer.GetComponent<MonsterRoamer>().offsetSpeed = mapTilePrefab.GetComponent<MapTileManager>().moveSpeed;
			if (BigData._seasonManager.GetComponent<SeasonManager>().gearItem[1].owned) {
				newRoamer.GetComponent<MonsterRoamer>().offsetSpeed *= 1.5f;
			}
			monsterRoamersPool[v] = newRoamer;
		}
	}
}
