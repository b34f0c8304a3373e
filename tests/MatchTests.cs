using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// League matches through the host: the exhibition rink (selection, moves and the AI's round,
/// passes, attacks, touchdowns, auto mode back to the title, the Spawn team button), a league
/// game to its end with its results saved, the podium after the season's last game, and the music
/// when the tune that plays is set again.
/// </summary>
public class MatchTests
{
	static GridManager Grid { get { return BigData._grid.GetComponent<GridManager>(); } }
	static SeasonManager Season { get { return BigData._seasonManager.GetComponent<SeasonManager>(); } }
	static RinkManager Rink { get { return BigData._rink.GetComponent<RinkManager>(); } }

	/// <summary>From the title to an exhibition rink with both teams in place.</summary>
	static void ExhibitionRink()
	{
		Play.Start();
		Play.Run("send Exhibition OnLaunchGame", "frames 2", "send ScreenSwipe(Clone)/Anim OnSetOnTap",
			"send ScreenSwipe(Clone)/Anim OnSelfDestroy", "frames 40");
	}

	/// <summary>
	/// A season of team 0 in slot 0, saved with the team on the rink of its first game (or, with
	/// every other game complete and team 3 leading, its last), continued from the title; the intro
	/// swipe tapped.
	/// </summary>
	static int LeagueRink(bool lastGame)
	{
		Play.Start();
		Play.Run("send Slot0 OnMouseDown", "send TeamPicker/Team0 OnInitInfoPopup", "active TeamPicker/InfoPopup 1",
			"send TeamPicker/InfoPopup/Start OnStartSeason", "frames 2");
		GameInfo[] calendar = Season.seasonCalendar;
		System.Predicate<GameInfo> ours = g => g.homeTeam == 0 || g.visitorTeam == 0;
		int game = lastGame ? System.Array.FindLastIndex(calendar, ours) : System.Array.FindIndex(calendar, ours);
		for (int i = 0; lastGame && i < calendar.Length; i++) PlayerPrefs.SetInt("S0G" + i + "cmp", i == game ? 0 : 1);
		if (lastGame) PlayerPrefs.SetInt("S0T3win", 30);
		int home = calendar[game].homeTeam;
		PlayerPrefs.SetInt("S0playerMapPosX", home < 5 ? 100 + 5 * home : 105 + 5 * (home - 5));
		PlayerPrefs.SetInt("S0playerMapPosY", home < 5 ? 126 : 116);
		Play.Run("send Canvas/QuitButton OnRebootGame", "frames 1", "send Slot0 OnMouseDown", "frames 5",
			"send ScreenSwipe(Clone)/Anim OnSetOnTap", "send ScreenSwipe(Clone)/Anim OnSelfDestroy", "frames 30");
		return game;
	}

	/// <summary>Auto mode until the clock ends.</summary>
	static void PlayToTheEnd()
	{
		Play.Run("send Rink(Clone) OnToggleAuto");
		Assert.Equal("auto", Rink.rinkinfo.playersTeam);
		// The ball goes when the clock ends.
		for (int i = 0; i < 3000 && BigData._ball != null; i++) Play.Run("frames 1");
		Play.Run("frames 5");
		Assert.Equal("0:00", Play.Shown("Rink(Clone)/Canvas/Scoreboard/Clock"));
	}

	static string PathOf(GameObject unit)
	{
		return "Rink(Clone)/Grid/" + unit.name.Replace(' ', '_');
	}

	static string TilePath(int[] pos)
	{
		return "Rink(Clone)/Grid/Tile(Clone)[" + (pos[0] * 6 + pos[1]) + "]";
	}

	static int[] PosOf(GameObject unit)
	{
		return unit.GetComponent<PlayerManager>().FindParentTile().GetComponent<TileManager>().tilePos;
	}

	/// <summary>The tiles marked around the selected unit.</summary>
	static List<int[]> Marked()
	{
		List<int[]> list = new List<int[]>();
		foreach (GameObject tile in Grid.gridTiles)
		{
			if (tile.GetComponent<TileManager>().moveHere.activeSelf) list.Add(tile.GetComponent<TileManager>().tilePos);
		}
		return list;
	}

	/// <summary>Selects the unit and moves it to the marked tile that scores best.</summary>
	static void Step(GameObject unit, System.Func<int[], float> score)
	{
		if (Grid.selectedPlayer != unit) Play.Run("send " + PathOf(unit) + " OnMouseUp");
		int[] best = null;
		foreach (int[] p in Marked())
		{
			if (best == null || score(p) > score(best)) best = p;
		}
		if (best == null)
		{
			// Hemmed in: another unit moves, and the AI plays its round.
			Step(System.Array.Find(Grid.visitorPlayers, v => v != unit && v.activeSelf), p => p[1]);
			return;
		}
		Play.Run("send " + TilePath(best) + " OnMouseDown", "send " + TilePath(best) + " OnMouseUp", "frames 30");
	}

	/// <summary>The ball dropped on a unit, which catches it.</summary>
	static void GiveBall(GameObject unit)
	{
		BigData._ball.transform.parent = null;
		BigData._ball.GetComponent<Rigidbody>().useGravity = true;
		BigData._ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
		BigData._ball.transform.position = unit.transform.position;
		Play.Run("frames 1");
		Assert.Equal(unit, Rink.carryingPlayer);
	}

	/// <summary>Moves a unit to a tile as the AI does (the tile taken, the unit walking there).</summary>
	internal static void Place(GameObject unit, int x, int y)
	{
		unit.GetComponent<PlayerManager>().FindParentTile().GetComponent<TileManager>().playerOwned = null;
		Grid.gridTiles[x, y].GetComponent<TileManager>().playerOwned = unit;
		Grid.gridTiles[x, y].GetComponent<TileManager>().onTheMove = true;
		Play.Run("frames 50");
	}

	[Fact]
	public void SelectingAndMovingPlaysTheAIRound()
	{
		ExhibitionRink();
		Assert.Equal("0", Play.Shown("Rink(Clone)/Canvas/Scoreboard/HomeScore"));
		// Each side's sprite sheet took the hue of its team's main colour.
		PlayerPalette palette = BigData._rink.GetComponent<PlayerPalette>();
		Team[] teams = BigData._teamManager.GetComponent<TeamManager>().team;
		Assert.InRange(palette.RGBtoHSB(palette.homeSprites.GetPixel(0, 0)).h - palette.RGBtoHSB(teams[Rink.rinkinfo.homeTeam].colorMain).h, -0.01f, 0.01f);
		Assert.InRange(palette.RGBtoHSB(palette.visitorSprites.GetPixel(0, 0)).h - palette.RGBtoHSB(teams[Rink.rinkinfo.visitorTeam].colorMain).h, -0.01f, 0.01f);
		GameObject unit = Grid.visitorPlayers[3];
		Player info = unit.GetComponent<PlayerManager>().playerInfo;
		Play.Run("send " + PathOf(unit) + " OnMouseUp");
		Assert.Equal(info.name, Play.Shown("Rink(Clone)/Canvas/NamePanel/Name"));
		Assert.Equal(info.number.ToString(), Play.Shown("Rink(Clone)/Canvas/NamePanel/Number"));
		Assert.Equal(info.position, Play.Shown("Rink(Clone)/Canvas/NamePanel/Position"));
		Assert.Equal(info.statHealth + " / " + info.statHealth, Play.Shown("Rink(Clone)/Canvas/NamePanel/HP"));
		List<int[]> marked = Marked();
		Assert.NotEmpty(marked);
		Dictionary<GameObject, Vector3> before = new Dictionary<GameObject, Vector3>();
		foreach (GameObject home in Grid.homePlayers) before[home] = home.transform.position;
		Play.Run("send " + TilePath(marked[0]) + " OnMouseDown", "send " + TilePath(marked[0]) + " OnMouseUp", "frames 30");
		Assert.Equal(marked[0], PosOf(unit));
		// The camera panned to the tile, at its own height.
		Vector3 tile = Grid.gridTiles[marked[0][0], marked[0][1]].transform.position;
		Assert.Equal(new Vector3(tile.x, 20, tile.z), BigData._camera.transform.position);
		Assert.Equal(unit, Grid.selectedPlayer);
		Assert.Contains(Grid.homePlayers, home => home.transform.position != before[home]);
	}

	[Fact]
	public void AFractionalGridSizeMakesTheFlooredGrid()
	{
		Play.Start();
		Play.Run("send Exhibition OnLaunchGame", "frames 2");
		Host.Find("Prefabs/Rink/Grid").GetComponent<GridManager>().gridSize = new Vector2(10.5f, 6.5f);
		Play.Run("send ScreenSwipe(Clone)/Anim OnSetOnTap", "send ScreenSwipe(Clone)/Anim OnSelfDestroy", "frames 40");
		Assert.Equal(60, System.Array.FindAll(Play.Run("list Rink(Clone)/Grid").Split('\n'), l => l.StartsWith("Tile(Clone)")).Length);
		Assert.All(Grid.homePlayers, h => Assert.NotNull(h.GetComponent<PlayerManager>().FindParentTile()));
		Assert.All(Grid.visitorPlayers, v => Assert.NotNull(v.GetComponent<PlayerManager>().FindParentTile()));
	}

	[Fact]
	public void ThePassFliesToTheTeammate()
	{
		ExhibitionRink();
		GameObject carrier = Grid.visitorPlayers[2];
		GiveBall(carrier);
		GameObject mate = Grid.visitorPlayers[0];
		foreach (GameObject v in Grid.visitorPlayers)
		{
			float d = Vector3.Distance(v.transform.position, carrier.transform.position);
			if (v != carrier && d < Vector3.Distance(mate.transform.position, carrier.transform.position)) mate = v;
		}
		Play.Run("send " + PathOf(carrier) + " OnMouseUp", "send " + PathOf(mate) + " OnMouseUp");
		Assert.Null(BigData._ball.transform.parent);
		Assert.False(carrier.GetComponent<PlayerManager>().carryingObject.activeSelf);
		Play.Run("frames 60");
		Assert.Equal(mate, Rink.carryingPlayer);
		Assert.Equal(mate.transform, BigData._ball.transform.parent);
	}

	[Fact]
	public void ABallAboveItsCeilingFallsAndAPassAfterACarryIsNoFlyAway()
	{
		ExhibitionRink();
		// Still climbing above its ceiling (its spawn height), the ball turns down at half its speed.
		Rigidbody body = BigData._ball.GetComponent<Rigidbody>();
		BigData._ball.transform.position = new Vector3(BigData._ball.transform.position.x, 20, BigData._ball.transform.position.z);
		body.velocity = new Vector3(0, 4, 0);
		Play.Run("frames 5");
		Assert.InRange(body.velocity.y, -4f, -1f);
		Play.Run("frames 150");
		// Carried away from where it lay, then passed one tile: a fly-away is over 2 units in a check's second.
		BigData._ball.GetComponent<BallManager>().freezeCheckMax = 2;
		GameObject carrier = System.Array.Find(Grid.visitorPlayers, v => PosOf(v)[0] == 1);
		GameObject mate = System.Array.Find(Grid.visitorPlayers, v => v != carrier && Vector3.Distance(v.transform.position, carrier.transform.position) < 1.5f);
		GiveBall(carrier);
		Play.Run("frames 60", "send " + PathOf(carrier) + " OnMouseUp", "send " + PathOf(mate) + " OnMouseUp", "frames 60");
		Assert.Same(mate.transform, BigData._ball.transform.parent);
	}

	[Fact]
	public void AnAttackHitsAndCounts()
	{
		ExhibitionRink();
		for (int turn = 0; turn < 20; turn++)
		{
			GameObject unit = System.Array.Find(Grid.visitorPlayers, v => v.activeSelf);
			if (Grid.selectedPlayer != unit) Play.Run("send " + PathOf(unit) + " OnMouseUp");
			GameObject enemy = System.Array.Find(Grid.homePlayers, h => h.GetComponent<PlayerManager>().attackedObject.activeSelf);
			if (enemy == null)
			{
				Vector3 target = Grid.homePlayers[0].transform.position;
				Step(unit, p => -Vector3.Distance(Grid.gridTiles[p[0], p[1]].transform.position, target));
				continue;
			}
			PlayerManager victim = enemy.GetComponent<PlayerManager>();
			int health = victim.health;
			int id = unit.GetComponent<PlayerManager>().playerId;
			int hits = Rink.visitorGameStats[id].hits;
			Play.Run("send " + PathOf(enemy) + " OnMouseUp");
			Assert.NotNull(Play.Shown("Rink(Clone)/Canvas/Popup(Clone)"));
			if (Rink.visitorGameStats[id].hits == hits) continue;
			Assert.True(victim.health < health);
			Assert.Matches(@"Rink\(Clone\)/Canvas/Popup\(Clone\)(\[\d+\])?: -\d+", Play.Run("show"));
			int knockouts = 0;
			foreach (PlayerStats stats in Rink.visitorGameStats) knockouts += stats.knockouts;
			Assert.Equal(System.Array.FindAll(Grid.homePlayers, h => !h.activeSelf).Length, knockouts);
			return;
		}
		Assert.Fail("no hit landed");
	}

	[Fact]
	public void OnlyAnAttackedCarrierPassesTheBall()
	{
		ExhibitionRink();
		GameObject attacker = Grid.visitorPlayers[0], carrier = Grid.visitorPlayers[1], target = Grid.homePlayers[0], mate = Grid.homePlayers[1];
		foreach (GameObject unit in Grid.homePlayers) if (unit != target && unit != mate) Play.KnockOut(unit);
		foreach (GameObject unit in Grid.visitorPlayers) if (unit != attacker && unit != carrier) Play.KnockOut(unit);
		// The target, quicker than the attacker, has a free teammate ahead of it, but not the ball.
		target.GetComponent<PlayerManager>().playerInfo.initiative = 99;
		Place(carrier, 0, 0);
		Place(attacker, 4, 2);
		Place(target, 5, 2);
		Place(mate, 2, 5);
		GiveBall(carrier);
		Play.Run("send " + PathOf(attacker) + " OnMouseUp", "send " + PathOf(target) + " OnMouseUp");
		Assert.Same(carrier.transform, BigData._ball.transform.parent);
	}

	[Fact]
	public void ACarrierInTheScorelineScores()
	{
		ExhibitionRink();
		// Alone on the rink, so that no other unit's dice stand in its way.
		GameObject carrier = Grid.visitorPlayers[3];
		foreach (GameObject unit in Grid.homePlayers) Play.KnockOut(unit);
		foreach (GameObject unit in Grid.visitorPlayers) if (unit != carrier) Play.KnockOut(unit);
		GiveBall(carrier);
		// Loose again and caught again by the same unit: it is still only the scorer, not its own assist.
		BigData._ball.transform.parent = null;
		BigData._ball.transform.position += new Vector3(0, 5, 0);
		Play.Run("frames 1");
		GiveBall(carrier);
		Player scorer = carrier.GetComponent<PlayerManager>().playerInfo;
		for (int turn = 0; turn < 20 && Play.Shown("Rink(Clone)/Canvas/Scoreboard/VisitorScore") == "0"; turn++) Step(carrier, p => p[0]);
		Assert.Equal("1", Play.Shown("Rink(Clone)/Canvas/Scoreboard/VisitorScore"));
		Assert.Equal("TOUCHDOWN !!!\n" + scorer.name, Host.Find("Rink(Clone)/Canvas/Scoreboard/Marquee").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(1, Rink.visitorGameStats[System.Array.IndexOf(BigData._teamManager.GetComponent<TeamManager>().team[Rink.rinkinfo.visitorTeam].roster, scorer)].goals);
		Play.Run("frames 60");
		Assert.DoesNotContain(Grid.visitorPlayers, v => v == carrier);
		Assert.All(Grid.visitorPlayers, v => Assert.True(PosOf(v)[0] <= 3));
		Assert.All(Grid.homePlayers, h => Assert.True(PosOf(h)[0] >= 6));
	}

	[Fact]
	public void AnExhibitionInAutoModeEndsAtTheTitle()
	{
		ExhibitionRink();
		PlayToTheEnd();
		Assert.Null(Host.Find("ScreenSwipe(Clone)"));
		Play.Run("frames 100");
		Assert.Equal("New Season", Play.Shown("Slot0/NewSeason"));
		Assert.Equal(0, PlayerPrefs.GetInt("SeasonCreated"));
	}

	[Fact]
	public void ALeagueGameEndsWithItsResultStatsAndGoldSaved()
	{
		int game = LeagueRink(false);
		PlayToTheEnd();
		bool home = Rink.rinkinfo.homeTeam == 0;
		string homeScore = Play.Shown("Rink(Clone)/Canvas/Scoreboard/HomeScore"), visitorScore = Play.Shown("Rink(Clone)/Canvas/Scoreboard/VisitorScore");
		Assert.Equal(homeScore, Play.Shown("ScreenSwipe(Clone)/Anim/HomeScore"));
		Assert.Equal(visitorScore, Play.Shown("ScreenSwipe(Clone)/Anim/VisitorScore"));
		PlayerStats[] stats = home ? Rink.homeGameStats : Rink.visitorGameStats;
		int goals = int.Parse(home ? homeScore : visitorScore), hits = 0;
		foreach (PlayerStats s in stats) hits += s.hits;
		// Team 0 owns the Golden Purse: +25 % on goldPerGoal.
		int gold = 100 + Mathf.RoundToInt(goals * Rink.goldPerGoal * 1.25f);
		Assert.Equal(gold, Season.playerGold);

		Play.Run("send ScreenSwipe(Clone)/Anim OnSetOnTap", "send ScreenSwipe(Clone)/Anim OnSelfDestroy", "frames 2");
		Assert.Null(Host.Find("Rink(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("S0G" + game + "cmp"));
		Assert.Equal(homeScore, PlayerPrefs.GetInt("S0G" + game + "hsc").ToString());
		Assert.Equal(visitorScore, PlayerPrefs.GetInt("S0G" + game + "vsc").ToString());
		Assert.Equal(gold, PlayerPrefs.GetInt("S0playerGold"));
		int savedGoals = 0, savedHits = 0;
		for (int j = 0; j < 5; j++)
		{
			savedGoals += PlayerPrefs.GetInt("S0T0P" + j + "gol");
			savedHits += PlayerPrefs.GetInt("S0T0P" + j + "hit");
			Assert.Equal(PlayerPrefs.GetInt("S0T0P" + j + "mhp"), PlayerPrefs.GetInt("S0T0P" + j + "chp"));
		}
		Assert.Equal(goals, savedGoals);
		Assert.Equal(hits, savedHits);
		Assert.True(PlayerPrefs.GetInt("S0T0win") + PlayerPrefs.GetInt("S0T0los") + PlayerPrefs.GetInt("S0T0tie") == 1);
		GameInfo next = BigData._mapManager.GetComponent<MapManager>().playerMapObject.GetComponent<PlayerMapManager>().nextGame;
		Assert.Same(Season.seasonCalendar[System.Array.FindIndex(Season.seasonCalendar, g => !g.complete)], next);
		Assert.True(Host.Find("Canvas/UIGroup").activeSelf);
	}

	[Fact]
	public void ThePodiumFollowsTheLastGame()
	{
		LeagueRink(true);
		PlayToTheEnd();
		// No game is left for the map to point at; nothing may throw on the way to the podium.
		System.IO.TextWriter stderr = System.Console.Error;
		System.IO.StringWriter errors = new System.IO.StringWriter();
		System.Console.SetError(errors);
		try { Play.Run("send ScreenSwipe(Clone)/Anim OnSetOnTap", "frames 1"); }
		finally { System.Console.SetError(stderr); }
		Assert.DoesNotContain("Exception", errors.ToString());
		Assert.Equal(League.TeamNames[3], Play.Shown("Podium/TeamName"));
		Assert.Equal(999, PlayerPrefs.GetInt("S0playerTeam"));
		Play.Run("send RebootButton OnRebootGame", "frames 1");
		Assert.Equal("New Season", Play.Shown("Slot0/NewSeason"));
	}

	[Fact]
	public void SettingTheTuneThatPlaysKeepsItPlaying()
	{
		ExhibitionRink();
		Play.Run("frames 60");
		AudioSource track = Host.Find("MusicManager/Track3").GetComponent<AudioSource>();
		Assert.InRange(track.volume, 0.9f, 1.1f);
		Play.Run("send MusicManager OnSetTune 3", "frames 60");
		Assert.InRange(track.volume, 0.9f, 1.1f);
	}

	[Fact]
	public void SpawnTeamSpawnsTheTeamsAgain()
	{
		ExhibitionRink();
		GameObject[] old = Grid.visitorPlayers;
		Play.Run("gui Spawn team", "frames 40");
		Assert.NotSame(old, Grid.visitorPlayers);
		Assert.Equal(20, Play.Run("list Rink(Clone)/Grid").Split('\n').Length - 67);
		Assert.All(Grid.visitorPlayers, v => Assert.NotNull(v.GetComponent<PlayerManager>().FindParentTile()));
	}
}
