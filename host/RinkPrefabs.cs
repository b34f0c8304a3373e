/*
 * Builds the match prefabs in code through the B helpers and cross-links them through the three
 * static fields. Build's steps must run in order. The ball comes first, because the rink's
 * scoreline prefab points at it. The rink comes next, with its own arrow made by the ball builder,
 * and the swipe comes last because it reads both Rink and Ball. The heights table is the shared
 * index: monster rink art, tile texture names, obstacles and tile categories all line up with its
 * nine entries.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The match prefabs that the main and exhibition scenes share: the screen swipe, the rink (its
/// grid, tiles, boards, score lines, players and obstacles), the ball and the monsters' arrow.
/// Only objects, components and inspector values; the rink stands at the origin, below the map.
/// </summary>
public static class RinkPrefabs
{
	/// <summary>
	/// Filled only by Build and null until then; MakeSwipe and MakeRink read these fields directly
	/// instead of taking them as arguments.
	/// </summary>
	public static GameObject Swipe;
	public static GameObject Rink;
	public static GameObject Ball;

	/// <summary>The map heights in order; a monster rink takes its art, obstacle and tiles by height.</summary>
	static readonly string[] heights = { "deepwater", "shallowwater", "mud", "grass", "woods", "rocks", "mountains", "peaks", "snow" };

	public static void Build()
	{
		// The ball has to exist first: MakeRink copies this field into the scoreline prefab, which
		// would otherwise keep a null ballPrefab.
		Ball = MakeBall("Ball");
		// A second prefab from the same builder serves as the archer's arrow; it is handed down to
		// MakePlayer and not kept in a field.
		Rink = MakeRink(MakeBall("Arrow"));
		// Built after Rink and Ball because MakeSwipe copies both fields; run earlier, its
		// rinkPrefab and ballPrefab would be null.
		Swipe = MakeSwipe();
		Rink.GetComponent<RinkManager>().screenSwipePrefab = Swipe;
	}

	static GameObject MakeSwipe()
	{
		GameObject swipe = B.Prefab("ScreenSwipe");
		ScreenswipeComponents sc = B.Add<ScreenswipeComponents>(swipe);
		GameObject anim = B.Obj("Anim", swipe);
		B.Add<Animator>(anim);
		B.Add<AnimatorSetBool>(anim).swipeComponent = swipe;
		sc.animatorChild = anim;
		sc.rinkinfo = new RinkInfo();
		sc.rinkPrefab = Rink;
		sc.ballPrefab = Ball;
		sc.homeLogo = B.Image("HomeLogo", anim);
		sc.homeName = B.Text("HomeName", anim);
		sc.homeScore = B.Text("HomeScore", anim);
		sc.visitorLogo = B.Image("VisitorLogo", anim);
		sc.visitorName = B.Text("VisitorName", anim);
		sc.visitorScore = B.Text("VisitorScore", anim);
		sc.txtVs = B.Image("Vs", anim);
		sc.txtTapToStart = B.Image("TapToStart", anim);
		sc.txtTapToClose = B.Image("TapToClose", anim);
		sc.txtFinalScore = B.Image("FinalScore", anim);
		sc.monstersIcon = B.Image("MonstersIcon", anim);
		sc.monstersText = B.Image("MonstersText", anim);
		return swipe;
	}

	/// <summary>The ball, or the arrow an archer carries (the same parts; BallManager shows the arrow sprite).</summary>
	static GameObject MakeBall(string name)
	{
		// Ball and arrow both come from here, so any change to the throw, bounce, freeze or trail
		// settings below changes both prefabs.
		GameObject ball = B.Prefab(name);
		ball.transform.position = new Vector3(0, 4, 0);
		ball.tag = "ball";
		B.Box(ball, new Vector3(0.5f, 0.5f, 0.5f), false);
		B.Add<Rigidbody>(ball).useGravity = true;
		B.Audio(ball);
		GameObject sprite = B.SpriteObj("BallSprite", ball);
		B.Add<Animator>(sprite);
		GameObject arrow = B.SpriteObj("ArrowSprite", ball);
		B.Add<FaceLastPos>(arrow).faceLastPosDelay = 0.1f;
		// Off in the prefab, so by default only the animated ball sprite shows; the arrow sprite
		// is only a reference handed to BallManager below.
		arrow.SetActive(false);
		GameObject shadow = B.SpriteObj("Shadow", ball);
		B.Add<BallShadow>(shadow).shadowOffset = new Vector2(0.3f, -0.3f);
		GameObject trail = B.Obj("Trail", ball);
		B.Add<LineRenderer>(trail);
		UpdateLineRenderer line = B.Add<UpdateLineRenderer>(trail);
		line.lineRendererUpdateDelay = 0.05f;
		line.lrPoints = 6;
		B.Add<TextureScroll>(trail).scrollSpeed = 2;

		BallManager bm = B.Add<BallManager>(ball);
		bm.throwYOffset = 0.5f;
		bm.throwYElevation = 0.08f;
		bm.throwMomentum = 8;
		bm.lowLimit = 0.5f;
		bm.errorMultiplier = 0.05f;
		bm.pointsQueueSize = 3;
		bm.freezeCheckDelay = 1;
		bm.freezeCheckMin = 0.05f;
		bm.freezeCheckMax = 30;
		bm.freezeCheckBump = 0.5f;
		bm.arrowSprite = arrow;
		bm.shadowObject = shadow;
		BallBounce bb = B.Add<BallBounce>(ball);
		bb.extraBounce = 0.3f;
		bb.spinFactor = 1;
		bb.ballSprite = sprite;
		bb.minimumVerticalBounce = 2;
		bb.minimumHorizontalMomentum = 0.5f;
		bb.minimumMomentumForCamPan = 2;
		bb.ballBounce = B.Clip("bounce");
		bb.ballCatch = B.Clip("catch");
		bb.maxVelocityForSound = 5;
		return ball;
	}

	/// <summary>
	/// Builds the rink root with its manager, palette, auto mode, art, crowd and UI canvas, then a
	/// grid that owns the tile, board, scoreline and player prefabs; the arrow passes straight
	/// through to MakePlayer.
	/// </summary>
	static GameObject MakeRink(GameObject arrow)
	{
		GameObject rink = B.Prefab("Rink");
		RinkManager rm = B.Add<RinkManager>(rink);
		PlayerPalette palette = B.Add<PlayerPalette>(rink);
		// Palette makes a new texture on each call, so home and visitor hold separate textures
		// with the same pixels.
		palette.homeSprites = Palette();
		palette.visitorSprites = Palette();
		AutoMode auto = B.Add<AutoMode>(rink);
		B.Audio(rink);
		B.Box(rink, new Vector3(12, 1, 8), false);
		B.Add<SpawnTeam>(rink);

		rm.rinkinfo = new RinkInfo { name = "rink", textureType = "grass", playersTeam = "visitor" };
		// Twelve matches the "12:00" that the scoreboard clock text is given further down.
		rm.clockTimer = 12;
		rm.clockTimerDelay = 0.05f;
		rm.clockRatio = 4;
		rm.goldPerGoal = 10;
		rm.exhibitionAftergameDelay = 2;
		rm.nbrObstacles = 3;
		rm.crowdIdleDelay = 8;
		rm.crowdMonstersDelay = 6;
		rm.crowdIdle = B.Clip("crowdIdle");
		rm.crowdMonsters = B.Clip("crowdMonsters");
		rm.crowdCheer = B.Clip("crowdCheer");
		rm.crowdBoo = B.Clip("crowdBoo");
		rm.crowdOoh = B.Clip("crowdOoh");
		rm.goldDrop = B.Clip("goldDrop");
		rm.whistleBlow = B.Clip("whistle");
		rm.hornDark = B.Clip("hornDark");
		rm.hornLight = B.Clip("hornLight");
		// One blank per height, so monsterRink[i] belongs to heights[i]; with nine heights, index
		// 4 is the woods rink.
		rm.monsterRink = B.Blanks(heights.Length, "monsterRink");
		// The heights array itself, not a copy, so this field and the tile categories' names come
		// from one list.
		rm.monsterTileTextureType = heights;
		GameObject tree = Obstacle("Tree");
		GameObject rock = Obstacle("Rock");
		// Indexed like heights: the four entries for deep and shallow water, mud and grass have no
		// obstacle, woods (4) get the tree, and rocks through snow (5 to 8) all share the one rock
		// prefab.
		rm.monsterObstacle = new GameObject[] { null, null, null, null, tree, rock, rock, rock, rock };

		GameObject art = B.Obj("Art", rink);
		RinkArtManager ra = B.Add<RinkArtManager>(art);
		ra.endZone0 = B.SpriteObj("EndZone0", art);
		ra.endZone1 = B.SpriteObj("EndZone1", art);
		ra.centerLogo = B.SpriteObj("CenterLogo", art);
		rm.rinkArt = art;
		rm.rinkCrowd = B.SpriteObj("Crowd", rink);

		GameObject canvas = B.Obj("Canvas", rink);
		B.Add<RectTransform>(canvas);
		rm.canvasObject = canvas;
		GameObject board = B.Obj("Scoreboard", canvas);
		ScoreboardManager sb = B.Add<ScoreboardManager>(board);
		GameObject teams = B.Obj("Teams", board);
		rm.hostTeamName = B.Text("HomeName", teams);
		rm.hostTeamLogo = B.Image("HomeLogo", teams);
		rm.visitorTeamName = B.Text("VisitorName", teams);
		rm.visitorTeamLogo = B.Image("VisitorLogo", teams);
		rm.hostTeamScore = B.Text("HomeScore", board, "0");
		rm.visitorTeamScore = B.Text("VisitorScore", board, "0");
		rm.clock = B.Text("Clock", board, "12:00");
		sb.UIGroupScoreboard = new[] { teams };
		sb.UIGroupMarquise = new[] { B.Text("Marquee", board) };
		sb.marquiseBlinkRate = 0.5f;
		sb.marquiseBlinkDuration = 3;
		sb.marquiseBlinkColors = new[] { Color.yellow, Color.white };
		rm.scoreboard = board;

		GameObject panel = B.Obj("NamePanel", canvas);
		B.Add<RectTransform>(panel);
		PlayerpanelManager pp = B.Add<PlayerpanelManager>(panel);
		pp.logoL = B.Image("LogoL", panel);
		pp.logoR = B.Image("LogoR", panel);
		pp.colorMainStripeL = B.Image("MainStripeL", panel);
		pp.colorTrimStripeL = B.Image("TrimStripeL", panel);
		pp.colorMainStripeR = B.Image("MainStripeR", panel);
		pp.colorTrimStripeR = B.Image("TrimStripeR", panel);
		pp.jerseyNumber = B.Text("Number", panel);
		pp.nameTag = B.Text("Name", panel);
		pp.positionTag = B.Text("Position", panel);
		pp.hpbar_meter = B.Image("HPMeter", panel);
		pp.hpbar_numerals = B.Text("HP", panel);
		pp.openOffset = 100;
		pp.moveSpeed = 2000;
		rm.namePanel = panel;
		rm.namePanelMonsterOffset = 40;
		auto.autoButton = B.Image("AutoButton", canvas);
		auto.autoSprites = B.Blanks(2, "auto");

		GameObject grid = B.Obj("Grid", rink, new Vector3(0, 0.5f, 0));
		GridManager gm = B.Add<GridManager>(grid);
		gm.gridSize = new Vector2(10, 6);
		gm.boardHeight = 10;
		gm.hack_PlrHandicap = 1;
		AIManager ai = B.Add<AIManager>(grid);
		// League.AI runs first, so the autoDelay of 0.4 set on the next line replaces any value it
		// gave.
		League.AI(ai);
		ai.autoDelay = 0.4f;
		gm.tilePrefab = MakeTile();
		gm.boardPrefab = B.Prefab("Board");
		B.Box(gm.boardPrefab, Vector3.one, false);
		gm.scorelinePrefab = B.Prefab("Scoreline");
		B.Box(gm.scorelinePrefab, Vector3.one, true);
		B.Add<ScorelineManager>(gm.scorelinePrefab).ballPrefab = Ball;
		gm.homePlayerPrefab = MakePlayer(arrow);
		// The same object, not a copy, so home and visitor start from identical settings and any
		// edit to one is an edit to both.
		gm.visitorPlayerPrefab = gm.homePlayerPrefab;
		return rink;
	}

	static GameObject MakeTile()
	{
		GameObject tile = B.Prefab("Tile");
		B.Add<SpriteRenderer>(tile);
		B.Box(tile, new Vector3(1, 0.1f, 1), true);
		TileManager tm = B.Add<TileManager>(tile);
		tm.playerContainer = B.Obj("Container", tile, new Vector3(0, 0.5f, 0));
		tm.moveHere = B.SpriteObj("MoveHere", tile);
		B.Add<Animator>(tm.moveHere);
		tm.moveHere.SetActive(false);
		tm.tileTextureCategory = new TileTextureCategory[heights.Length + 1];
		for (int i = 0; i < tm.tileTextureCategory.Length; i++)
		{
			// With nine heights, indices 0 to 8 take the height names and the extra index 9 from
			// the Length + 1 array is "ground"; each category gets three blank textures.
			string name = i < heights.Length ? heights[i] : "ground";
			tm.tileTextureCategory[i] = new TileTextureCategory { name = name, texture = B.Blanks(3, name) };
		}
		return tile;
	}

	/// <summary>Players and monsters: the grid places both sides from this one prefab.</summary>
	static GameObject MakePlayer(GameObject arrow)
	{
		GameObject p = B.Prefab("Player");
		p.transform.position = new Vector3(-5, 1, 0);
		B.Box(p, new Vector3(0.9f, 1.5f, 0.9f), true);
		B.Audio(p);
		PlayerManager pm = B.Add<PlayerManager>(p);
		pm.playerInfo = new Player();
		pm.moveSpeed = 10;
		pm.maxEvasion = 0.2f;
		pm.maxAIEvasion = 0.2f;
		pm.regeneration = 0.05f;
		pm.trollRegeneration = 0.05f;
		pm.playerHit = B.Clips(3);
		pm.playerGrunt = B.Clips(3);
		pm.playerSwing = B.Clips(3);
		pm.shootArrow = B.Clips(2);
		pm.monsterHit = B.Clips(2);
		pm.maxAudioDelay = 0.1f;
		pm.goldDropOffset = new Vector2(0, 0.05f);
		pm.arrowPrefab = arrow;
		pm.minArrowDamage = 2;
		pm.maxArrowDamage = 6;
		pm.hitDelay = 0;

		GameObject sprite = B.SpriteObj("Sprite", p);
		B.Add<Animator>(sprite);
		B.Add<PlayerAnimComponents>(sprite);
		B.Add<LookAt>(sprite).lookAtDelay = 0.5f;
		JagganathLimb limb = B.Add<JagganathLimb>(B.SpriteObj("Limb", sprite));
		limb.cycleSprite = B.Blanks(3, "limb");
		limb.minDelay = 0.2f;
		limb.maxDelay = 0.6f;
		pm.spriteObject = sprite;
		EmblemUpdate emblem = B.Add<EmblemUpdate>(B.SpriteObj("Emblem", p));
		emblem.emblemRunner = B.Blank("runner");
		emblem.emblemPasser = B.Blank("passer");
		pm.highlightObject = Hidden("Highlight", p);
		pm.carryingObject = Hidden("Carrying", p);
		pm.attackedObject = Hidden("Attacked", p);
		pm.redCross = Hidden("RedCross", p);
		pm.hpBarBg = Hidden("HPBar", p);
		// The bar is a child of the hidden HPBar object, so it stays inactive in the hierarchy
		// until its parent is shown.
		pm.hpBarBar = B.SpriteObj("Bar", pm.hpBarBg);
		B.Add<HPBarManager>(pm.hpBarBar);

		pm.KOSplashPrefab = B.Prefab("KOSplash");
		B.Add<SpriteRenderer>(pm.KOSplashPrefab);
		B.Add<AutoDestroy>(pm.KOSplashPrefab);
		pm.textPopupPrefab = B.Prefab("Popup");
		B.Add<RectTransform>(pm.textPopupPrefab);
		B.Add<Text>(pm.textPopupPrefab);
		TextPopupManager popup = B.Add<TextPopupManager>(pm.textPopupPrefab);
		popup.fadeAmount = 1;
		popup.movement = new Vector2(0, 20);
		return p;
	}

	/// <summary>
	/// Trees and rocks are PlayerManager pieces with isObstacle set and team 666, a slightly
	/// narrower box than a player's (0.8 against 0.9 wide) and a bare sprite child.
	/// </summary>
	static GameObject Obstacle(string name)
	{
		GameObject o = B.Prefab(name);
		B.Box(o, new Vector3(0.8f, 1.5f, 0.8f), false);
		PlayerManager pm = B.Add<PlayerManager>(o);
		pm.isObstacle = true;
		pm.team = 666;
		pm.playerInfo = new Player();
		B.SpriteObj("Sprite", o);
		return o;
	}

	static GameObject Hidden(string name, GameObject parent)
	{
		GameObject go = B.SpriteObj(name, parent);
		go.SetActive(false);
		return go;
	}

	/// <summary>Team sprite sheets: a row of red (hue 0, main colour) and a row of hue 200 (trim).</summary>
	static Texture2D Palette()
	{
		Texture2D t = new Texture2D(4, 2);
		for (int i = 0; i < t.width; i++)
		{
			t.SetPixel(i, 0, Color.red);
			// The trim colour's hue: blue is the largest channel and red the smallest, so hue = 60
			// × (4 + (0 − 0.667) / (1 − 0)) ≈ 60 × 3.333 = 200.
			t.SetPixel(i, 1, new Color(0, 0.667f, 1));
		}
		t.Apply();
		return t;
	}
}
