/*
 * Drives the game's main scene through the host and checks the results in the scene objects and in
 * the PlayerPrefs keys of save slot 0 (prefixed "S0"). Most tests begin with NewSeason, which
 * clicks from the title to a started season, and then send keys, clicks and messages through
 * Play.Run. The tests for loading first write keys straight into PlayerPrefs and then restart with
 * Play.Start(true) and click Slot0 again, so the values asserted afterwards can only have come
 * from the save. Map, Season and Teams look their objects up by name on every read.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Starting and continuing a season, the world map and its places, the season screens, the inventory, the help manual and Generate Teams, on the host's main scene.</summary>
public class MainSceneTests
{
	/// <summary>
	/// Each read calls Host.Find again, so a value read after a restart belongs to the scene that
	/// now runs, not to the one before it.
	/// </summary>
	static MapManager Map { get { return Host.Find("Map").GetComponent<MapManager>(); } }
	static SeasonManager Season { get { return Host.Find("SeasonManager").GetComponent<SeasonManager>(); } }
	static TeamManager Teams { get { return Host.Find("TeamManager").GetComponent<TeamManager>(); } }

	/// <summary>
	/// From the title: an empty slot, a team, start; the team stands at 126,124. An inspector change,
	/// where given, is made on the main scene's MapManager before the map builds.
	/// </summary>
	internal static void NewSeason(int team, System.Action<MapManager> inspector = null)
	{
		Play.Start();
		if (inspector != null)
		{
			// The current builder is kept in a local. A lambda that read Scenes["main"] itself
			// would call itself without end. Installed before Slot0 is clicked, the wrapper
			// changes the MapManager after the scene builds and before the season starts.
			System.Action build = EngineLoop.Scenes["main"];
			EngineLoop.Scenes["main"] = () => { build(); inspector(Map); };
		}
		// Slot click, team info, popup shown, start; two frames let the map build and place the
		// team.
		Play.Run("send Slot0 OnMouseDown", "send TeamPicker/Team" + team + " OnInitInfoPopup", "active TeamPicker/InfoPopup 1",
			"send TeamPicker/InfoPopup/Start OnStartSeason", "frames 2");
		Map.monsterEncounterOdds = 0; // no random battle in the way of these walks
	}

	/// <summary>How many children `list` prints for the path.</summary>
	static int Count(string path)
	{
		// Blank lines do not count: the output "A\nB\n" splits into three parts, and the empty
		// last one is dropped, which gives 2.
		return Play.Run("list " + path).Split('\n').Count(l => l.Trim().Length > 0);
	}

	static string Pos()
	{
		// Gives "x,y" text such as "126,124". In these walks "d" raises x, "a" lowers it, "w"
		// raises y and "s" lowers it.
		return Map.mapPos[0] + "," + Map.mapPos[1];
	}

	static MapTileManager Tile(int x, int y)
	{
		// First throws if no tile in mapTiles has these coordinates. mapTiles holds only the cells
		// of the view, so only cells near the team can be found.
		return Map.mapTiles.Select(t => t.GetComponent<MapTileManager>()).First(t => t.tilePos[0] == x && t.tilePos[1] == y);
	}

	[Fact]
	public void SeasonStartMakesAndSavesTheLeague()
	{
		NewSeason(2);
		Assert.Equal(1, PlayerPrefs.GetInt("SeasonCreated"));
		Assert.Equal(2, PlayerPrefs.GetInt("S0playerTeam"));
		Assert.Equal(168, PlayerPrefs.GetInt("S0seasonLength"));
		for (int t = 0; t < League.TeamNames.Length; t++)
		{
			// 168 games with two teams each fill 336 places, and 42 per team means eight teams.
			Assert.Equal(42, Enumerable.Range(0, 168).Count(g => PlayerPrefs.GetInt("S0G" + g + "htm") == t || PlayerPrefs.GetInt("S0G" + g + "vtm") == t));
			Assert.Equal("BBPRP", string.Concat(Enumerable.Range(0, 5).Select(p => PlayerPrefs.GetString("S0T" + t + "P" + p + "pos"))));
			Assert.Equal(League.Races[t], PlayerPrefs.GetString("S0T" + t + "P4rac"));
			Assert.True(PlayerPrefs.GetInt("S0T" + t + "P0mhp") > 0 && PlayerPrefs.GetInt("S0T" + t + "P0ini") > 0);
			Assert.Equal(League.TeamNames[t], PlayerPrefs.GetString("S0T" + t + "nam"));
		}
		// The starting gear of team 2: item 0 is owned and item 3 is not. For team 0 the next test
		// finds the opposite.
		Assert.Equal(1, PlayerPrefs.GetInt("S0Item0"));
		Assert.Equal(0, PlayerPrefs.GetInt("S0Item3"));
		Assert.Equal("100", Play.Shown("Canvas/UIGroup/CoinCounter"));

		GameInfo next = Season.seasonCalendar[Season.FindNextGame(2)];
		int opponent = next.homeTeam == 2 ? next.visitorTeam : next.homeTeam;
		int[] rink = Map.mapObject[next.homeTeam].mapPos;
		Assert.Equal("logo" + opponent, Host.Find("Canvas/MapPointer/Logo").GetComponent<UnityEngine.UI.Image>().sprite.name);
		// Two km for each tile of the grid distance from 126,124. A rink at 105,126 gives 2 * (21
		// + 2) = 42 km.
		Assert.Equal(2 * (System.Math.Abs(rink[0] - 126) + System.Math.Abs(rink[1] - 124)) + " km", Play.Shown("Canvas/MapPointer/Distance"));
	}

	[Fact]
	public void ContinuingLoadsTheSavedSeason()
	{
		NewSeason(0);
		string[] names = Teams.team.Select(t => t.roster[3].name).ToArray();
		string calendar = string.Concat(Season.seasonCalendar.Select(g => g.homeTeam + "-" + g.visitorTeam));
		// These keys differ from the fresh season, so the asserts below can only pass if
		// continuing reads them back.
		PlayerPrefs.SetInt("S0G5cmp", 1);
		PlayerPrefs.SetInt("S0G5hsc", 4);
		PlayerPrefs.SetInt("S0playerMapPosX", 125);
		PlayerPrefs.SetInt("S0playerGold", 321);
		PlayerPrefs.SetInt("S0Item6", 1);

		Play.Start(true);
		Play.Run("send Slot0 OnMouseDown", "frames 2");
		Assert.Equal(names, Teams.team.Select(t => t.roster[3].name).ToArray());
		Assert.Equal(calendar, string.Concat(Season.seasonCalendar.Select(g => g.homeTeam + "-" + g.visitorTeam)));
		Assert.True(Season.seasonCalendar[5].complete);
		Assert.Equal(4, Season.seasonCalendar[5].homeScore);
		Assert.Equal("125,124", Pos());
		Assert.Equal("321", Play.Shown("Canvas/UIGroup/CoinCounter"));
		Assert.True(Season.gearItem[3].owned && Season.gearItem[6].owned && !Season.gearItem[0].owned);

		// Saving the profile writes back the loaded x, so 125 survives a load and a save.
		Play.Run("send BigData OnSavePlayerProfile");
		Assert.Equal(125, PlayerPrefs.GetInt("S0playerMapPosX"));
	}

	[Fact]
	public void TheTeamStepsAndWaterStopsIt()
	{
		NewSeason(0);
		string km = Play.Shown("Canvas/MapPointer/Distance");
		// Five frames of a held key make one step, as the position 127,124 shows.
		Play.Run("key d 5");
		Assert.Equal("127,124", Pos());
		Assert.NotEqual(km, Play.Shown("Canvas/MapPointer/Distance"));
		Assert.Equal("shallowwater", Tile(128, 124).tileType);
		// The tile at 128,124 is shallow water, so the step is refused and the position stays.
		Play.Run("key RightArrow 5");
		Assert.Equal("127,124", Pos());

		// The on-screen pad held for four frames also makes one step, from 127 back to 126.
		Play.Run("send Map/PadLeft OnMouseDown", "frames 4", "send Map/PadLeft OnMouseUp");
		Assert.Equal("126,124", Pos());
		// North of the start is rock, and team 0 can't step onto it.
		Play.Run("key w 5");
		Assert.Equal("126,124", Pos());

		// While the map popup is open, keys move nothing.
		Play.Run("active Canvas/MapPopup 1", "key s 5");
		Assert.Equal("126,124", Pos());
		// The arrow's anchor follows the team's x: 126 / Size * 1.25 - 0.125, compared to four
		// decimals.
		Assert.Equal(126f / MapTexture.Size * 1.25f - 0.125f, Host.Find("Canvas/MapPopup/Arrow").GetComponent<RectTransform>().anchorMin.x, 4);
		Play.Run("active Canvas/MapPopup 0", "key s 5");
		Assert.Equal("126,123", Pos());
	}

	[Fact]
	public void AWideOrTallViewHoldsEachCellOnceAndScrolls()
	{
		// Both shapes hold 140 cells, once wide and once tall, so a mix-up of width and height
		// shows.
		foreach (int[] view in new[] { new[] { 14, 10 }, new[] { 10, 14 } })
		{
			NewSeason(0, m => m.mapViewSize = view);
			Assert.Equal(140, Map.cloudTiles.Where(t => t != null).Distinct().Count());
			// The walk goes 126,124 to 125,124, then 125,123, 126,123 and 126,122.
			Play.Run("key a 5", "key s 5", "key d 5", "key s 5");
			Assert.Equal("126,122", Pos());
			int[][] cells = Map.mapTiles.Select(t => t.GetComponent<MapTileManager>().tilePos).ToArray();
			Assert.Equal(140, cells.Select(c => c[0] + "," + c[1]).Distinct().Count());
			// The view centres on the team. With 14 columns the smallest x is 126 - 7 = 119. With
			// 10 rows the largest y is 122 + 5 - 1 = 126.
			Assert.Equal(126 - view[0] / 2, cells.Min(c => c[0]));
			Assert.Equal(122 + view[1] / 2 - 1, cells.Max(c => c[1]));
		}
	}

	[Fact]
	public void ClimbingSpikesLetTheTeamOntoRocks()
	{
		// With team 2 the same step north that team 0 can't take succeeds.
		NewSeason(2);
		Play.Run("key w 5");
		Assert.Equal("126,125", Pos());
		Assert.Equal("rocks", Tile(126, 125).tileType);
	}

	[Fact]
	public void StoresSellOnlyForEnoughGold()
	{
		NewSeason(0);
		// Three steps south and one west reach 125,121, the store of team 5.
		Play.Run("key s 15", "key a 5");
		Assert.Equal(League.TeamNames[5] + " Merchant", Play.Shown("Canvas/StorePopup/Name"));
		Assert.Equal("300 GOLD | BUY", Play.Shown("Canvas/StorePopup/Buy"));
		// The item costs 300 and only 100 is held, so nothing is bought and the popup stays open.
		Play.Run("send Canvas/StorePopup OnBuyItem");
		Assert.True(Host.Find("Canvas/StorePopup").activeSelf);
		Assert.False(Season.gearItem[2].owned);
		Assert.Equal(100, Season.playerGold);

		// The walk goes to 126,121, up to 126,124, then to 125,124 and 125,126, where the potion
		// vendor stands.
		Play.Run("send Map OnSetInGameFalse", "active Canvas/StorePopup 0", "key d 5", "key w 15", "key a 5", "key w 10");
		Assert.Equal("Potion Vendor", Play.Shown("Canvas/StorePopup/Name"));
		Play.Run("send Canvas/StorePopup OnBuyItem", "frames 20");
		Assert.False(Host.Find("Canvas/StorePopup").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("S0Potions"));
		// The potion costs 50, so 100 - 50 leaves 50. The saved x of 125 shows that the purchase
		// saved the position too.
		Assert.Equal(50, PlayerPrefs.GetInt("S0playerGold"));
		Assert.Equal("50", Play.Shown("Canvas/UIGroup/CoinCounter"));
		Assert.Equal(125, PlayerPrefs.GetInt("S0playerMapPosX"));
	}

	[Fact]
	public void AChestPaysOnceAndTheNextRinkStartsTheMatch()
	{
		NewSeason(0);
		// The walk goes to 127,124, then 127,126, and ends on the chest at 128,126.
		Play.Run("key d 5", "key w 10", "key d 5", "frames 30");
		int gold = Season.playerGold;
		Assert.InRange(gold, 150, 200);
		Assert.Equal(gold.ToString(), Play.Shown("Canvas/UIGroup/CoinCounter"));
		// Leaving the chest and stepping back onto it pays nothing more.
		Play.Run("key a 5", "key d 5");
		Assert.Equal(gold, Season.playerGold);

		// back to the start, then along the free lanes between the places to the next game's rink
		Play.Run("key a 5", "key s 10", "key a 5");
		GameInfo next = Map.playerMapObject.GetComponent<PlayerMapManager>().nextGame;
		int[] rink = Map.mapObject[next.homeTeam].mapPos;
		// The moves go west to two tiles past the rink's x, then to its row, then two tiles west
		// onto the rink. For a rink at 105,126 that is 19 tiles to 107, two north to 126, then two
		// to 105.
		Play.Run("key a " + 5 * (124 - rink[0]), rink[1] > 124 ? "key w 10" : "key s " + 5 * (124 - rink[1]), "key a 10", "frames 2");
		string shown = Play.Run("show");
		Assert.Contains("ScreenSwipe(Clone)/", shown);
		Assert.Contains(League.TeamNames[next.homeTeam], shown);
		Assert.Contains(League.TeamNames[next.visitorTeam], shown);
		Assert.True(Map.inGame);
	}

	[Fact]
	public void ThePointerFindsItsRinkPastACollectedChest()
	{
		// the chests listed after the first rink, as an inspector may hold them, so the search for a later rink passes them
		NewSeason(0, m => m.mapObject = m.mapObject.Take(1).Concat(m.mapObject.Skip(17)).Concat(m.mapObject.Skip(1).Take(16)).ToArray());
		Play.Run("key d 5", "key w 10", "key d 5", "frames 30");
		Assert.True(Season.playerGold > 100);
		GameInfo next = Map.playerMapObject.GetComponent<PlayerMapManager>().nextGame;
		// A game where team 0 visits a different home team than its next game, so the pointer has
		// to find another rink.
		int game = System.Array.FindIndex(Season.seasonCalendar, g => g.visitorTeam == 0 && g.homeTeam != next.homeTeam);
		Play.Run("send Canvas/MapPointer OnTeamUpdate " + game);
		Assert.Equal(Map.mapObject.First(o => o.name == "Rink" + Season.seasonCalendar[game].homeTeam).mapPos,
			Host.Find("Canvas/MapPointer").GetComponent<MapPointerManager>().mapSeekPos);
	}

	[Fact]
	public void SeasonScreensListGamesStandingsAndPlayers()
	{
		NewSeason(0);
		GameInfo next = Map.playerMapObject.GetComponent<PlayerMapManager>().nextGame;
		bool home = next.homeTeam == 0;
		// The scores make team 0 the winner, whether it plays at home or away.
		Host.Find("SeasonManager").SendMessage("OnUpdateCalendar", new GameInfo
		{
			homeTeam = next.homeTeam, visitorTeam = next.visitorTeam, homeScore = home ? 3 : 1, visitorScore = home ? 1 : 3
		});
		Play.Run("active Canvas/Calendar 1");
		// Seven rows together list all 42 games of team 0.
		Assert.Equal(42, Enumerable.Range(0, 7).Sum(r => Count("Canvas/Calendar/Row" + r)));
		string calendar = Play.Run("show");
		Assert.Contains("Calendar/Row0/Game(Clone)/WinLoss: WIN", calendar);
		// When team 0 won 3-1 at home, the row shows "1-3".
		Assert.Contains("Calendar/Row0/Game(Clone)/Score: " + (home ? "1-3" : "3-1"), calendar);

		Play.Run("active Canvas/Calendar 0", "active Canvas/Standings 1", "send Canvas/Standings OnPopulateDefault");
		// A win is worth 2 points and a tie 1. The first row holds the most points.
		Assert.Equal("Pts | " + Season.teamStats.Max(s => 2 * s.win + s.tie), Play.Shown("Canvas/Standings/List/TeamRow(Clone)/Pts"));
		// Row [7] is the eighth, the last of the eight teams.
		string abbreviation = Host.Find("Canvas/Standings/List/TeamRow(Clone)[7]/Name").GetComponent<UnityEngine.UI.Text>().text;
		int last = System.Array.IndexOf(League.Abbreviations, abbreviation);
		Play.Run("send Canvas/Standings/List/TeamRow(Clone)[7] OnOpenInfoPopup");
		Assert.Equal(" | " + League.TeamNames[last] + " |  | " + League.Lore[last], Play.Shown("Canvas/InfoPopup/Lore"));

		Play.Run("active Canvas/InfoPopup 0", "active Canvas/Standings 0", "active Canvas/Players 1", "send Canvas/Players OnPopulateDefault");
		// Eight teams of five players make 40 rows. OnPopulatePlayer below leaves only the five of
		// one team.
		Assert.Equal(40, Count("Canvas/Players/List"));
		Play.Run("send Canvas/Players OnPopulatePlayer", "send Canvas/Players OnSortByKOs", "send Canvas/Players/List/PlayerRow(Clone)[0] OnOpenInfoPopup");
		Assert.Equal(5, Count("Canvas/Players/List"));
		Assert.StartsWith("Health: ", Play.Shown("Canvas/InfoPopup/HpBar/Amount"));
	}

	[Fact]
	public void InventoryShowsGearAndAPotionHealsOnlyTheHurt()
	{
		NewSeason(0);
		// These values are written before the restart, so the inventory loads two potions and
		// finds player 1 one point below full health.
		PlayerPrefs.SetInt("S0Potions", 2);
		int max = PlayerPrefs.GetInt("S0T0P1mhp");
		PlayerPrefs.SetInt("S0T0P1chp", max - 1);
		Play.Start(true);
		Play.Run("send Slot0 OnMouseDown", "frames 2", "active Canvas/Inventory 1");
		// Team 0 starts with one of the eight gear items, item 3, shown white.
		Assert.Equal("Inventory | 1 / 8", Play.Shown("Canvas/Inventory/Header"));
		Assert.Equal(Color.white, Host.Find("Canvas/Inventory/Item3").GetComponent<UnityEngine.UI.Image>().color);
		Assert.NotEqual(Color.white, Host.Find("Canvas/Inventory/Item0").GetComponent<UnityEngine.UI.Image>().color);
		Assert.Equal("2", Play.Shown("Canvas/Inventory/Item8/Qty"));
		Play.Run("send Canvas/Inventory/Item0 OnOpenInfoPopup");
		// Gear can't be used, so the popup has no use button.
		Assert.False(Host.Find("Canvas/InfoPopup/UseButton").activeSelf);

		Play.Run("send Canvas/Inventory/Item8 OnOpenInfoPopup", "send Canvas/InfoPopup/UseButton OnUseItem");
		// The potion brings the player back to full health and costs one potion.
		Assert.Equal(max, PlayerPrefs.GetInt("S0T0P1chp"));
		Assert.Equal(1, PlayerPrefs.GetInt("S0Potions"));
		// No one is hurt now, so this use takes no potion and one stays.
		Play.Run("send Canvas/InfoPopup/UseButton OnUseItem");
		Assert.Equal(1, Season.gearItem[8].quantity);
	}

	[Fact]
	public void HelpManualTurnsItsPages()
	{
		NewSeason(0);
		// Going back from page 1 stays on page 1.
		Play.Run("active Canvas/HelpManual 1", "send Canvas/HelpManual OnPreviousPage");
		Assert.Equal("1 / 4", Play.Shown("Canvas/HelpManual/Page"));
		Assert.Equal("The World Map", Play.Shown("Canvas/HelpManual/Title"));
		Assert.Equal(3, Count("Canvas/HelpManual/List"));
		// Four forward turns from page 1 stop at 4 of 4.
		Play.Run("send Canvas/HelpManual OnNextPage", "send Canvas/HelpManual OnNextPage", "send Canvas/HelpManual OnNextPage", "send Canvas/HelpManual OnNextPage");
		Assert.Equal("4 / 4", Play.Shown("Canvas/HelpManual/Page"));
		Play.Run("send Canvas/HelpManual OnPreviousPage");
		Assert.Equal("3 / 4", Play.Shown("Canvas/HelpManual/Page"));
		Assert.Equal("Matches", Play.Shown("Canvas/HelpManual/Title"));
	}

	[Fact]
	public void GenerateTeamsMakesNewRosters()
	{
		NewSeason(0);
		string before = string.Join(",", Teams.team.SelectMany(t => t.roster.Select(p => p.name)));
		Play.Run("gui Generate Teams");
		string after = string.Join(",", Teams.team.SelectMany(t => t.roster.Select(p => p.name)));
		Assert.NotEqual(before, after);
		// New names, but every roster keeps the positions B, B, P, R, P.
		Assert.All(Teams.team, t => Assert.Equal("BBPRP", string.Concat(t.roster.Select(p => p.position))));

		// Saved as a match's end or a potion saves, the new names come back with the season.
		Play.Run("send BigData OnSave");
		// Restarting and continuing shows the names that were saved.
		Play.Start(true);
		Play.Run("send Slot0 OnMouseDown", "frames 2");
		Assert.Equal(after, string.Join(",", Teams.team.SelectMany(t => t.roster.Select(p => p.name))));
	}
}
