/*
 * Builds the season scene. It creates the league data, the map with its tile, cloud, place and
 * roamer prefabs, the player's team, the camera and the canvas, and only at the end of Build wires
 * the finished objects into MapManager and BigData. Prefabs made through B.Prefab land under the
 * scene's inactive holder, which is why B.NewScene comes first. Places and gear are tied together
 * by index: rink i and merchant i belong to team i, and merchant i sells League item TeamItem[i].
 * Most canvas panels start inactive; the pointer, tabs, UIGroup and quit button start active.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The season scene: league data, the world map with its places, the player's team on it, the
/// camera and every panel of the season's UI. The map sits at y = 100, well above the rink.
/// </summary>
public static class MainScene
{
	/// <summary>
	/// The layers stack by height: the map at 100, the player at 101 and the clouds at 103, with
	/// the pads lower at 90 and the camera above all at 200.
	/// </summary>
	const float MapY = 100f;
	/// <summary>
	/// The view is square, 12 tiles each way, and is passed to MapManager as mapViewSize.
	/// </summary>
	const int View = 12;
	// The free item of each team (SeasonManager.InitFreePlayerItem), sold by its merchant.
	static readonly int[] TeamItem = { 3, 5, 0, 1, 4, 2, 7, 6 };

	/// <summary>
	/// The map, season and player are built before the camera and canvas, so every object exists
	/// before the link-setting block at the end.
	/// </summary>
	public static void Build()
	{
		// Resets the prefab holder, so this scene's prefabs go under a new inactive holder instead
		// of the previous scene's.
		B.NewScene();
		GameObject bigData = League.BigData();
		GameObject teamManager = League.TeamManager(false);
		GameObject map = Map();
		GameObject season = League.SeasonManager(false);
		GameObject player = PlayerMap();
		// Because this is not an exhibition, Common.Camera sets stuffIsSpawned to true and
		// isExhibition to false on the SpawnPrefab.
		GameObject cam = Common.Camera(200, false);
		RinkPrefabs.Build();
		// RinkPrefabs.Swipe is read only after RinkPrefabs.Build has run.
		cam.GetComponent<SpawnPrefab>().prefabToSpawn = RinkPrefabs.Swipe;

		// Host commands reach these objects by path, for example Canvas/UIGroup/CoinCounter or
		// Canvas/UITabs/CalendarTab.
		GameObject canvas = B.Obj("Canvas");
		GameObject pointer = Pointer(canvas);
		GameObject group = B.Obj("UIGroup", canvas);
		GameObject coins = B.Text("CoinCounter", group, "0");
		CoinCounterManager ccm = B.Add<CoinCounterManager>(coins);
		ccm.tickDelay = 0.01f;
		ccm.tickQuantity = 5;
		GameObject tabs = Tabs(canvas);
		GameObject info = InfoPopup(canvas);
		GameObject store = StorePopup(canvas);
		// The quit button is a Text, so Host's show prints it. It is created here because
		// SoundButtons and BigData both take it.
		GameObject quit = B.Text("QuitButton", canvas, "Quit");
		B.Add<RebootButton>(quit);
		Calendar(canvas);
		Standings(canvas);
		Players(canvas);
		Inventory(canvas);
		Help(canvas);
		MapPopup(canvas);
		GameObject uiSound = Common.UISound();
		// The season scene has no exhibition music, so that link is null.
		Common.SoundButtons(uiSound, null, quit);
		GameObject music = Common.MusicManager();

		// MapManager's own tuning was set in Map(); these links point to objects built later in
		// Build, so they can only be set here.
		MapManager mm = map.GetComponent<MapManager>();
		mm.playerMapObject = player;
		mm.UIMapPointer = pointer;
		mm.UIGroup = group;
		mm.UITabs = tabs;
		mm.UICoinCounter = coins;

		// Unlike the exhibition scene, this one also links the map manager and the info and store
		// popups.
		BigData bd = bigData.GetComponent<BigData>();
		bd.teamManagerObject = teamManager;
		bd.cameraObject = cam;
		bd.mapManagerObject = map;
		bd.seasonManagerObject = season;
		bd.infoPopup = info;
		bd.storePopup = store;
		bd.musicManager = music;
		bd.quitButton = quit;
		bd.UISoundObject = uiSound;
	}

	/// <summary>The map: MapManager with its textures, prefabs and places, the pad and the cloud layer.</summary>
	static GameObject Map()
	{
		GameObject go = B.Obj("Map", null, new Vector3(0, MapY, 0));
		MapManager mm = B.Add<MapManager>(go);
		B.Audio(go);
		mm.mapViewSize = new[] { View, View };
		mm.mapTexture = MapTexture.Map();
		// The clone is a copy, so when the team moves only mm.mapPos changes, not
		// MapTexture.Start.
		mm.mapPos = (int[])MapTexture.Start.Clone();
		mm.mapTilePrefab = TilePrefab();
		mm.mapObject = Places();
		mm.monsterEncounterOdds = 0.02f;
		mm.monsterMin = 2;
		mm.monsterMax = 5;
		// Each monster's gold range below carries the same name, in the same order, so monsters
		// must be added or renamed in both arrays together.
		mm.monstersList = new[]
		{
			Monster("Slime", 12, 4, false), Monster("Wolf", 18, 8, false),
			Monster("Skeleton Archer", 14, 6, true), Monster("Jagganath", 40, 12, false)
		};
		mm.monsterGold = new[]
		{
			new MonsterGold { name = "Slime", min = 5, max = 10 }, new MonsterGold { name = "Wolf", min = 10, max = 20 },
			new MonsterGold { name = "Skeleton Archer", min = 15, max = 25 }, new MonsterGold { name = "Jagganath", min = 40, max = 60 }
		};
		mm.cloudTexture = MapTexture.Clouds();
		// The cloud layer is a child of the map, 3 units above it.
		mm.cloudParent = B.Obj("Clouds", go, new Vector3(0, MapY + 3, 0));
		mm.cloudPrefab = CloudPrefab();
		mm.cloudDrift = new Vector3(0.25f, 0, 0.1f);
		mm.potArea = 3;
		mm.minTreasure = 40;
		mm.maxTreasure = 80;
		mm.nbrMonsterRoamers = 2;
		mm.monsterRoamersSpawnTime = new[] { 8f, 15f };
		mm.monsterRoamerPrefab = RoamerPrefab();
		string[] pads = { "PadUp", "PadDown", "PadLeft", "PadRight" };
		// Up is (0, -1) and down is (0, 1), and z is set from -y. For example, PadUp lands at (-5,
		// 90, -2) and PadDown at (-5, 90, -4), so the four trigger pads form a cross around (-5,
		// 90, -3).
		Vector2[] dirs = { new Vector2(0, -1), new Vector2(0, 1), new Vector2(-1, 0), new Vector2(1, 0) };
		for (int i = 0; i < 4; i++)
		{
			GameObject pad = B.Obj(pads[i], go, new Vector3(dirs[i].x - 5, MapY - 10, -dirs[i].y - 3));
			B.Add<PadManager>(pad).padDirection = dirs[i];
			B.Box(pad, new Vector3(1, 0.1f, 1), true);
		}
		return go;
	}

	/// <summary>
	/// Monsters reuse the Player record with race "monster", position B, equal goal and assist
	/// potency, and full health. For example, the Wolf has 18 of 18 health and potency 8.
	/// </summary>
	static Player Monster(string name, int health, float potency, bool arrows)
	{
		return new Player
		{
			name = name, race = "monster", position = "B", potencyGoal = potency, potencyAssist = potency,
			initiative = 5, statHealth = health, statMaxHealth = health, shootsArrows = arrows
		};
	}

	/// <summary>
	/// Nine terrain names, from deep water up to snow. The tile prefab gets one texture category of
	/// two blanks and one ends set of four blanks for each name, both carrying that name.
	/// </summary>
	static readonly string[] Heights = { "deepwater", "shallowwater", "mud", "grass", "woods", "rocks", "mountains", "peaks", "snow" };

	static GameObject TilePrefab()
	{
		GameObject go = B.Prefab("Tile");
		go.AddComponent<SpriteRenderer>().sprite = B.Blank("tile");
		// The tile's box is the only non-trigger box in this file; the places, pads, roamer and
		// player all use trigger boxes.
		B.Box(go, new Vector3(1, 0.1f, 1), false);
		MapTileManager mt = B.Add<MapTileManager>(go);
		mt.tileTextureCategory = new TileTextureCategory[Heights.Length];
		mt.tileTextureEnds = new TileTextureEnds[Heights.Length];
		for (int i = 0; i < Heights.Length; i++)
		{
			mt.tileTextureCategory[i] = new TileTextureCategory { name = Heights[i], texture = B.Blanks(2, Heights[i]) };
			mt.tileTextureEnds[i] = new TileTextureEnds { name = Heights[i], texture = B.Blanks(4, Heights[i] + "End") };
		}
		mt.bgTileTextureCategory = new TileTextureCategory[0];
		mt.tilePos = new int[2];
		mt.moveSpeed = 10f;
		mt.borderTiles = new GameObject[4];
		mt.waveTiles = new GameObject[4];
		for (int i = 0; i < mt.borderTiles.Length; i++)
		{
			mt.borderTiles[i] = B.SpriteObj("Border" + i, go);
			// Each border sits 0.01 above its tile, while the wave children start inactive.
			mt.borderTiles[i].transform.localPosition = new Vector3(0, 0.01f, 0);
			mt.waveTiles[i] = B.SpriteObj("Wave" + i, go);
			mt.waveTiles[i].SetActive(false);
		}
		return go;
	}

	static GameObject CloudPrefab()
	{
		GameObject go = B.Prefab("Cloud");
		go.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.8f);
		CloudTileManager ct = B.Add<CloudTileManager>(go);
		ct.cloudTexture = B.Blanks(3, "cloud");
		ct.cloudEnds = B.Blanks(4, "cloudEnd");
		ct.tilePos = new int[2];
		ct.borderTiles = new GameObject[4];
		ct.shadowTiles = new GameObject[5];
		// The two arrays differ in length, 4 borders and 5 shadows, so the i < 4 guard keeps the
		// fifth pass from indexing past borderTiles.
		for (int i = 0; i < 5; i++)
		{
			if (i < 4) ct.borderTiles[i] = B.SpriteObj("Border" + i, go);
			ct.shadowTiles[i] = B.SpriteObj("Shadow" + i, go);
		}
		ct.shadowOffset = new Vector3(0.3f, -2.5f, -0.3f);
		ct.shadowColor = new Color(0, 0, 0, 0.3f);
		return go;
	}

	/// <summary>
	/// The places, rinks first: rinks and merchants on the valley's lattice, the potion vendor
	/// (MapManager moves the first one to 125,126) and three chests that MapManager places.
	/// </summary>
	static MapObject[] Places()
	{
		int[][] spots =
		{
			new[] { 100, 126 }, new[] { 105, 126 }, new[] { 110, 126 }, new[] { 115, 126 }, new[] { 120, 126 },
			new[] { 105, 116 }, new[] { 110, 116 }, new[] { 115, 116 },
			new[] { 100, 121 }, new[] { 105, 121 }, new[] { 110, 121 }, new[] { 115, 121 }, new[] { 120, 121 },
			new[] { 125, 121 }, new[] { 120, 116 }, new[] { 125, 116 }
		};
		// Twenty slots: 0 to 7 are the rinks, 8 to 15 the merchants, 16 the potion vendor and 17
		// to 19 the chests. The rink and merchant spots and the vendor's spot are all distinct.
		MapObject[] list = new MapObject[20];
		for (int i = 0; i < 8; i++)
		{
			list[i] = Place("Rink" + i, 1, spots[i]);
			MapObjectComponent rink = list[i].mapObject.GetComponent<MapObjectComponent>();
			rink.teamId = i;
			// Rink i's home team and tile seed are both i; Rink0 becomes "Highport Guilders Rink"
			// at (100, 126).
			rink.rinkinfo = new RinkInfo { name = League.TeamNames[i] + " Rink", textureType = "grass", homeTeam = i, tileRndSeed = i };
			list[8 + i] = Place("Merchant" + i, 2, spots[8 + i]);
			list[8 + i].mapObject.GetComponent<MapObjectComponent>().teamId = i;
			// Merchant i sells TeamItem[i]: Merchant0 at (100, 121) sells item 3, the Golden
			// Purse, which team 0's Desc also names.
			list[8 + i].mapObject.GetComponent<MapObjectComponent>().itemId = TeamItem[i];
		}
		list[16] = Place("PotionVendor", 3, new[] { 125, 126 });
		// Item 8 is the Healing Potion, the only gear built with usable true.
		list[16].mapObject.GetComponent<MapObjectComponent>().itemId = 8;
		list[16].isPotVendor = true;
		for (int i = 17; i < 20; i++)
		{
			list[i] = Place("Chest", 4, new[] { 0, 0 });
			list[i].isTreasureChest = true;
		}
		return list;
	}

	/// <summary>
	/// The type is the objectType code: 1 for a rink, 2 for a merchant, 3 for the potion vendor and
	/// 4 for a chest. Every place starts with a blank RinkInfo, which Places replaces only for
	/// rinks.
	/// </summary>
	static MapObject Place(string name, int type, int[] pos)
	{
		GameObject go = B.Prefab(name);
		MapObjectComponent mo = B.Add<MapObjectComponent>(go);
		mo.objectType = type;
		mo.rinkinfo = new RinkInfo();
		B.Box(go, new Vector3(0.5f, 0.5f, 0.5f), true);
		return new MapObject { name = name, mapPos = pos, mapObject = go };
	}

	/// <summary>A monster wandering the map: its trigger reaches down to the player's height.</summary>
	static GameObject RoamerPrefab()
	{
		GameObject go = B.Prefab("MonsterRoamer");
		// Roamers carry the "monsterRoamer" tag, which sets them apart from the other map
		// triggers.
		go.tag = "monsterRoamer";
		MonsterRoamer mr = B.Add<MonsterRoamer>(go);
		mr.speed = 2f;
		mr.wait = new[] { 1f, 3f };
		mr.distance = new[] { 1, 3 };
		B.Box(go, new Vector3(0.5f, 3f, 0.5f), true);
		mr.spriteObject = B.SpriteObj("Sprite", go);
		mr.spriteObject.AddComponent<Animator>();
		// monsterType 1 marks a monster's animation, while the player's PlayerMapAnimComponents
		// keeps its default.
		B.Add<PlayerMapAnimComponents>(mr.spriteObject).monsterType = 1;
		return go;
	}

	/// <summary>The team on the map, over the view's centre tile.</summary>
	static GameObject PlayerMap()
	{
		GameObject go = B.Obj("PlayerMap", null, new Vector3(0, MapY + 1, 0));
		PlayerMapManager pm = B.Add<PlayerMapManager>(go);
		// This is the only Rigidbody in the file; it is kinematic and has gravity turned off.
		Rigidbody rb = B.Add<Rigidbody>(go);
		rb.useGravity = false;
		rb.isKinematic = true;
		B.Box(go, new Vector3(0.5f, 0.5f, 0.5f), true);
		B.Audio(go);
		pm.nextGame = new GameInfo();
		pm.audioStoreSound = B.Clip("store");
		pm.audioPotionSound = B.Clip("potion");
		pm.audioCoinsSound = B.Clip("coins");
		pm.spriteObject = B.SpriteObj("Sprite", go);
		pm.spriteObject.AddComponent<Animator>();
		B.Add<PlayerMapAnimComponents>(pm.spriteObject);
		pm.hpBarBg = B.SpriteObj("HPBar", go);
		// The bar is a child of the HP bar background, so it moves with it.
		pm.hpBarBar = B.SpriteObj("Bar", pm.hpBarBg);
		B.Add<HPBarManager>(pm.hpBarBar);
		return go;
	}

	/// <summary>
	/// Panels default to inactive, and Host's show skips an inactive object along with everything
	/// below it, so a panel's texts print only after it is activated.
	/// </summary>
	static GameObject Panel(string name, GameObject canvas, bool active = false)
	{
		GameObject go = B.Obj(name, canvas, active);
		go.AddComponent<RectTransform>();
		return go;
	}

	/// <summary>The arrow at the view's edge toward the next game's rink, with the distance.</summary>
	static GameObject Pointer(GameObject canvas)
	{
		// The pointer is one of the few canvas panels that start active.
		GameObject go = Panel("MapPointer", canvas, true);
		MapPointerManager mp = B.Add<MapPointerManager>(go);
		mp.main = B.Image("Main", go);
		mp.trim = B.Image("Trim", go);
		mp.logo = B.Image("Logo", go);
		mp.distanceCounter = B.Text("Distance", go);
		mp.scanDelay = 0.5f;
		mp.distanceRatio = 2f;
		mp.blinkDelay = 0.5f;
		mp.blinkShade = new Color(0.5f, 0.5f, 0.5f, 1f);
		return go;
	}

	static GameObject Tabs(GameObject canvas)
	{
		GameObject go = Panel("UITabs", canvas, true);
		string[] names = { "Calendar", "Standings", "Players", "Inventory", "Help", "Map" };
		// Six tabs, each a Text named after its panel plus "Tab", such as "CalendarTab" showing
		// "Calendar".
		foreach (string n in names) B.Text(n + "Tab", go, n);
		GameObject potion = B.Image("PotionTab", go);
		B.Add<UITabPotionComponent>(potion).qty = B.Text("Qty", potion);
		return go;
	}

	static GameObject InfoPopup(GameObject canvas)
	{
		GameObject go = Panel("InfoPopup", canvas);
		InfoPopupComponent ip = B.Add<InfoPopupComponent>(go);
		ip.infoPopupImage = B.Image("Image", go);
		ip.infoPopupLore = B.Text("Lore", go);
		ip.infoPopupDesc = B.Text("Desc", go);
		ip.infoPopupHpBarBg = B.Image("HpBar", go);
		ip.infoPopupHpBarMeter = B.Image("Meter", ip.infoPopupHpBarBg);
		ip.infoPopupHpBarAmount = B.Text("Amount", ip.infoPopupHpBarBg);
		ip.infoPopupUseButton = B.Text("UseButton", go, "Use");
		// The Use button is fixed to item 8, the potion.
		B.Add<UseItemButton>(ip.infoPopupUseButton).itemId = 8;
		B.Text("Close", go, "Close");
		return go;
	}

	static GameObject StorePopup(GameObject canvas)
	{
		GameObject go = Panel("StorePopup", canvas);
		StorePopupComponent sp = B.Add<StorePopupComponent>(go);
		sp.storeName = B.Text("Name", go);
		sp.itemIcon = B.Image("Icon", go);
		sp.itemLore = B.Text("Lore", go);
		sp.itemDesc = B.Text("Desc", go);
		sp.buyButton = B.Text("Buy", go);
		B.Text("Close", go, "Close");
		return go;
	}

	/// <summary>The team's 42 games in 7 rows of 6.</summary>
	static void Calendar(GameObject canvas)
	{
		GameObject go = Panel("Calendar", canvas);
		CalendarManager cm = B.Add<CalendarManager>(go);
		// Seven rows of six slots give 42 games, the value of SeasonManager.nbrGames.
		cm.row = new GameObject[7];
		for (int i = 0; i < cm.row.Length; i++) cm.row[i] = Panel("Row" + i, go, true);
		cm.homeAway = new[] { new Color(0.9f, 0.9f, 0.9f, 1f), new Color(0.5f, 0.5f, 0.6f, 1f) };
		// A prefab for one game slot, with a background, logo, score and win/loss text.
		GameObject game = B.Prefab("Game");
		game.AddComponent<RectTransform>();
		UICalendarGameComponent g = B.Add<UICalendarGameComponent>(game);
		g.bg = B.Image("Bg", game);
		g.logo = B.Image("Logo", game);
		g.score = B.Text("Score", game);
		g.winloss = B.Text("WinLoss", game);
		cm.gamePrefab = game;
	}

	static void Standings(GameObject canvas)
	{
		GameObject go = Panel("Standings", canvas);
		UIPanelTeamComponent pt = B.Add<UIPanelTeamComponent>(go);
		// Both list panels fill an active List child from a row prefab; the standings row has
		// position, logo, name, GP, W, L, T and Pts.
		pt.UIDropZone = Panel("List", go, true);
		GameObject row = B.Prefab("TeamRow");
		row.AddComponent<RectTransform>();
		UIListItemComponent li = B.Add<UIListItemComponent>(row);
		li.textPosition = B.Text("Position", row);
		li.teamLogo = B.Image("Logo", row);
		li.textName = B.Text("Name", row);
		li.textGames = B.Text("GP", row);
		li.textWin = B.Text("W", row);
		li.textLoss = B.Text("L", row);
		li.textTie = B.Text("T", row);
		li.textPts = B.Text("Pts", row);
		pt.UIPanelItem = row;
	}

	static void Players(GameObject canvas)
	{
		GameObject go = Panel("Players", canvas);
		UIPanelPlayerComponent pp = B.Add<UIPanelPlayerComponent>(go);
		pp.UIDropZone = Panel("List", go, true);
		GameObject row = B.Prefab("PlayerRow");
		row.AddComponent<RectTransform>();
		UIListItemComponentPlayer li = B.Add<UIListItemComponentPlayer>(row);
		li.textPosition = B.Text("Position", row);
		li.teamUniform = B.Image("Uniform", row);
		li.textName = B.Text("Name", row);
		li.textGoal = B.Text("G", row);
		li.textAssist = B.Text("A", row);
		li.textPts = B.Text("Pts", row);
		li.textHit = B.Text("Hit", row);
		li.textKO = B.Text("KO", row);
		li.hpBarBg = B.Image("HpBar", row);
		li.hpBarMeter = B.Image("Meter", li.hpBarBg);
		pp.UIPanelItem = row;
	}

	static void Inventory(GameObject canvas)
	{
		GameObject go = Panel("Inventory", canvas);
		ItemPopupComponent ip = B.Add<ItemPopupComponent>(go);
		GameObject header = B.Text("Header", go);
		B.Add<InventoryButtonComponent>(header).textContent = header;
		// Nine buttons whose itemId 0 to 8 match League's nine gear items by index.
		ip.itemButtons = new GameObject[9];
		for (int i = 0; i < ip.itemButtons.Length; i++)
		{
			ip.itemButtons[i] = B.Image("Item" + i, go);
			B.Add<ItemInfoButton>(ip.itemButtons[i]).itemId = i;
		}
		// The potion count sits under Item8, the potion's button.
		ip.potionQty = B.Text("Qty", ip.itemButtons[8]);
		ip.disabledColor = new Color(0.3f, 0.3f, 0.3f, 1f);
	}

	/// <summary>
	/// In each page, the first string is the title and the rest are its entries.
	/// </summary>
	static readonly string[][] Manual =
	{
		new[] { "The World Map", "Walk with the arrow keys, WASD or the pad, one tile a step.",
			"Deep water, shore water, rocks and mountains stop your team; some gear helps.",
			"The pointer shows your next opponent and how far away its rink is." },
		new[] { "Places", "Step onto your next opponent's rink to play your game.",
			"Merchants sell gear and potion vendors sell potions.", "A chest holds gold, once." },
		new[] { "Matches", "Select a player, then a tile to move, pass or attack.",
			"Carry the ball over the line to score.", "When the clock runs out the game is over." },
		new[] { "The Season", "42 games a team: 2 points a win, 1 a tie.",
			"The calendar, standings and player lists follow the season.",
			"Use a potion from the inventory to heal your team." }
	};

	static void Help(GameObject canvas)
	{
		GameObject go = Panel("HelpManual", canvas);
		HelpManual hm = B.Add<HelpManual>(go);
		hm.titleObject = B.Text("Title", go);
		hm.pageObject = B.Text("Page", go);
		hm.dropzoneObject = Panel("List", go, true);
		hm.scrollingList = B.Add<ScrollRect>(hm.dropzoneObject);
		GameObject entry = B.Prefab("Entry");
		entry.AddComponent<RectTransform>();
		HelpManualPageContents pc = B.Add<HelpManualPageContents>(entry);
		pc.icon = B.Image("Icon", entry);
		pc.text = B.Text("Text", entry);
		hm.helpManualPage = new HelpManualPage[Manual.Length];
		for (int p = 0; p < Manual.Length; p++)
		{
			// Page 0 has four strings, so n is 3: the title "The World Map" and three entries.
			int n = Manual[p].Length - 1;
			HelpManualPage page = new HelpManualPage { title = Manual[p][0], component = new GameObject[n], icon = new Sprite[n], text = new string[n] };
			for (int i = 0; i < n; i++)
			{
				// Every entry slot points to the same Entry prefab, and each icon slot keeps the
				// array's default of null.
				page.component[i] = entry;
				page.text[i] = Manual[p][i + 1];
			}
			hm.helpManualPage[p] = page;
		}
	}

	static void MapPopup(GameObject canvas)
	{
		GameObject go = Panel("MapPopup", canvas);
		MapPopupComponent mp = B.Add<MapPopupComponent>(go);
		// The Map image is not stored in a field, so it can be reached only by its path.
		B.Image("Map", go);
		mp.mapMarkerArrow = B.Image("Arrow", go);
		mp.mapMarkerCross = B.Image("Cross", go);
		// The marker blink rate is 0.5, the same value as the pointer's blinkDelay.
		mp.blinkRate = 0.5f;
	}
}
