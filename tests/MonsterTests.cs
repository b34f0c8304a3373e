using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Roamers, encounters and monster battles, on the host's main scene.</summary>
public class MonsterTests
{
	static MapManager Map { get { return Host.Find("Map").GetComponent<MapManager>(); } }

	/// <summary>Runs frames until the condition holds, at most the given number.</summary>
	static void Until(Func<bool> done, int frames)
	{
		for (int i = 0; i < frames && !done(); i += 10) Play.Run("frames 10");
	}

	static void Tap()
	{
		Play.Run("send ScreenSwipe(Clone)/Anim OnSetOnTap", "send ScreenSwipe(Clone)/Anim OnSelfDestroy", "frames 2");
	}

	static void AssertMonsterSwipe()
	{
		Assert.True(Map.inGame);
		Assert.True(Host.Find("ScreenSwipe(Clone)").GetComponent<ScreenswipeComponents>().rinkinfo.monsterMode);
	}

	[Fact]
	public void ARoamerComesOutAtTheEdgeAndTouchingTheTeamStartsABattle()
	{
		MainSceneTests.NewSeason(1);
		Func<GameObject> roamer = () => EngineLoop.Roots().FirstOrDefault(r => r.name == "MonsterRoamer(Clone)" && r.activeSelf);
		// One comes out while the map moves after its delay; one on the edge the map scrolls toward leaves at once.
		for (int i = 0; i < 8 && roamer() == null; i++) Play.Run("frames 800", i % 2 == 0 ? "key d 5" : "key a 5");
		Vector3 offset = roamer().transform.position - Map.transform.position;
		Assert.InRange(Math.Max(Math.Abs(offset.x), Math.Abs(offset.z)), Map.mapViewSize[0] / 2 - 1, Map.mapViewSize[0] * 0.55f);
		Assert.False(Map.inGame);
		Until(() => Map.inGame, 3000);
		AssertMonsterSwipe();
	}

	[Fact]
	public void ARandomEncounterIsCheckedAfterEachStep()
	{
		MainSceneTests.NewSeason(1);
		Map.monsterEncounterOdds = 1;
		Play.Run("key d 5", "frames 2");
		AssertMonsterSwipe();
	}

	[Fact]
	public void AWonBattlePaysEachMonsterByItsTypeAndSavesTheTeamsHealth()
	{
		MainSceneTests.NewSeason(1);
		for (int i = 0; i < Map.monsterGold.Length; i++) Map.monsterGold[i].min = Map.monsterGold[i].max = 100 * (i + 1);
		Play.Run("send Map OnStartMonsterEncounter", "frames 2");
		Tap();
		GridManager grid = BigData._grid.GetComponent<GridManager>();
		Assert.Equal(Vector3.zero, BigData._rink.transform.position);
		Assert.False(BigData._rink.GetComponent<RinkManager>().scoreboard.activeSelf);
		Assert.Null(Host.Find("Ball(Clone)"));
		Assert.InRange(grid.homePlayers.Length, 2, 5);
		Assert.Equal(1, grid.homePlayers[0].GetComponent<PlayerManager>().monsterType);

		// Through the game's own hit path, where a hit may be dodged: one of the team is hurt, then
		// every monster is knocked out, and the after-battle swipe comes.
		PlayerManager[] team = grid.visitorPlayers.Select(p => p.GetComponent<PlayerManager>()).ToArray();
		for (int i = 0; i < 100 && team[0].health == team[0].maxHealth; i++) team[0].SendMessage("OnGetAttacked", 5);
		foreach (GameObject monster in grid.homePlayers) Play.KnockOut(monster);
		Play.Run("frames 1");
		int gold = grid.homePlayers.Sum(m => 100 * (m.GetComponent<PlayerManager>().monsterType + 1));
		int[] health = team.Select(p => p.health).ToArray();
		Assert.True(health[0] < team[0].maxHealth);
		Tap();
		Assert.Equal(100 + gold, PlayerPrefs.GetInt("S0playerGold"));
		for (int i = 0; i < team.Length; i++) Assert.Equal(health[i], PlayerPrefs.GetInt("S0T1P" + team[i].playerId + "chp"));
		Assert.False(Map.inGame);
		Assert.Null(Host.Find("Rink(Clone)"));
	}

	[Fact]
	public void AnArcherOutOfRangeKeepsItsArrowForLater()
	{
		MainSceneTests.NewSeason(1);
		Map.monstersList[1].shootsArrows = true;
		Play.Run("send Map OnStartMonsterEncounter", "frames 2");
		Tap();
		GridManager grid = BigData._grid.GetComponent<GridManager>();
		PlayerManager archer = grid.homePlayers[0].GetComponent<PlayerManager>();
		// From the far end, 6 or more from every enemy, it charges instead; within range it shoots.
		Func<int, int> free = x => Enumerable.Range(0, 6).First(y => grid.gridTiles[x, y].GetComponent<TileManager>().playerOwned == null);
		MatchTests.Place(archer.gameObject, 9, free(9));
		archer.SendMessage("OnExecuteAction", "ShootArrow");
		Play.Run("frames 2");
		Assert.False(archer.arrowObject.activeSelf);
		MatchTests.Place(archer.gameObject, 3, free(3));
		archer.SendMessage("OnExecuteAction", "ShootArrow");
		Assert.True(archer.arrowObject.GetComponent<BallManager>().beingPassed);
	}

	[Fact]
	public void LeavingABattleEarlyGoesBackToTheMap()
	{
		MainSceneTests.NewSeason(1);
		Play.Run("send Map OnStartMonsterEncounter", "frames 2");
		Tap();
		Play.Run("send Rink(Clone) OnMonsterEncounterOver", "frames 2");
		Tap();
		Assert.Null(Host.Find("Rink(Clone)"));
		Assert.Equal(100, BigData._seasonManager.GetComponent<SeasonManager>().playerGold);
		int x = Map.mapPos[0];
		Play.Run("key a 5");
		Assert.Equal(x - 1, Map.mapPos[0]);
	}
}
