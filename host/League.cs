/*
 * Fills in the league's inspector values for the main and exhibition scenes from static tables
 * that run in parallel, where entry i of each per-team table describes the same team. TeamManager
 * copies these tables into eight Team records, a name list per race and one formation.
 * SeasonManager builds the nine gear items from three more parallel tables. BigData makes the data
 * holder, whose outward links each scene sets afterwards, and AI fills in a rink's AIManager on
 * request. The builders share nothing but the readonly tables, so the order in which they are
 * called does not matter.
 */
using UnityEngine;

/// <summary>
/// The league's inspector values, shared by the main and exhibition scenes: the save and data
/// holder, the eight teams with their name lists and formation, the season and its gear.
/// </summary>
public static class League
{
	/// <summary>
	/// TeamManager sizes the team array from TeamNames.Length and indexes every other per-team
	/// table (abbreviations, races, lore, desc, colours, modifiers) with the same i. Each of those
	/// tables therefore needs at least as many entries as TeamNames, or the build throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static readonly string[] TeamNames =
	{
		"Highport Guilders", "Mirefen Snappers", "Stonepeak Delvers", "Sylvan Windrunners",
		"Bloodtusk Raiders", "Gutter Sneaks", "Bogmoor Trolls", "Hollow Clovers"
	};
	/// <summary>
	/// Entry i is team i's short name, for example HPG for the Highport Guilders at index 0.
	/// </summary>
	public static readonly string[] Abbreviations = { "HPG", "MFS", "SPD", "SWR", "BTR", "GSN", "BMT", "HCL" };
	/// <summary>
	/// Race i is both team i's preferred race and the key of name list i, whose four part lists are
	/// NameParts rows 4i to 4i+3; the halfling at i = 7 reads rows 28 to 31.
	/// </summary>
	public static readonly string[] Races = { "human", "lizardman", "dwarf", "elf", "orc", "goblin", "troll", "halfling" };

	/// <summary>
	/// One lore line per team, copied as it stands into Team.lore.
	/// </summary>
	public static readonly string[] Lore =
	{
		"Merchant princes of the harbour town, who count their gold twice.",
		"Scaled hunters of the fens, at home in any shallow water.",
		"Miners from under the mountain, sure-footed on every rock.",
		"Wood runners who cross the land faster than any rumour.",
		"Raiders of the red plains who hit harder than anyone.",
		"Sneaks of the sewers that no monster ever sees coming.",
		"Swamp trolls whose wounds close as you watch.",
		"Small folk blessed with a luck that bends the ball."
	};
	/// <summary>
	/// Each Desc names the item that MainScene.TeamItem gives the team: team 0 gets ItemNames[3],
	/// the Golden Purse, and team 1 gets item 5, the Wading Boots. Reordering ItemNames means
	/// updating TeamItem and this text together.
	/// </summary>
	public static readonly string[] Desc =
	{
		"Starts with the Golden Purse.", "Starts with the Wading Boots.", "Starts with the Climbing Spikes.",
		"Starts with the Swift Boots.", "Starts with the War Gauntlets.", "Starts with the Shadow Cloak.",
		"Starts with the Troll Moss.", "Starts with the Lucky Charm."
	};
	/// <summary>
	/// Main and Trim give each team its two colours, copied into colorMain and colorTrim.
	/// </summary>
	static readonly Color[] Main =
	{
		new Color(0.9f, 0.75f, 0.2f), new Color(0.2f, 0.5f, 0.3f), new Color(0.5f, 0.5f, 0.55f), new Color(0.3f, 0.8f, 0.4f),
		new Color(0.7f, 0.1f, 0.1f), new Color(0.4f, 0.3f, 0.2f), new Color(0.3f, 0.4f, 0.2f), new Color(0.2f, 0.6f, 0.2f)
	};
	static readonly Color[] Trim =
	{
		Color.white, Color.yellow, Color.red, Color.white, Color.black, Color.green, Color.black, Color.yellow
	};
	// potencyGoal, potencyAssist, maxHealth, initiative, simStrength
	static readonly float[,] Modifier =
	{
		{ 1f, 1.1f, 1f, 1f, 1f }, { 1f, 1f, 1.1f, 0.9f, 0.9f }, { 0.9f, 0.9f, 1.3f, 0.8f, 1f }, { 1.2f, 1.1f, 0.8f, 1.3f, 1.1f },
		{ 1.1f, 0.8f, 1.2f, 1f, 1.1f }, { 1.1f, 1f, 0.8f, 1.2f, 0.9f }, { 0.8f, 0.8f, 1.4f, 0.7f, 1f }, { 1f, 1.2f, 0.9f, 1.1f, 0.9f }
	};
	// first name prefixes and suffixes, last name prefixes and suffixes, one line a race
	static readonly string[][] NameParts =
	{
		new[] { "Al", "Ber", "Cor", "Ed", "Gar", "Hal" }, new[] { "an", "ric", "win", "mund", "old", "bert" },
		new[] { "Ash", "Black", "Fair", "Gold", "Stone", "Wood" }, new[] { "ford", "well", "smith", "ley", "wick", "ton" },
		new[] { "Ss", "Khe", "Tzo", "Ith", "Zar", "Ksa" }, new[] { "ith", "ax", "ssa", "orr", "ek", "iss" },
		new[] { "Mire", "Reed", "Fen", "Scale", "Marsh", "Silt" }, new[] { "tail", "fang", "claw", "crest", "back", "eye" },
		new[] { "Bal", "Dur", "Gim", "Thor", "Bof", "Nor" }, new[] { "in", "li", "grim", "dak", "ur", "rin" },
		new[] { "Iron", "Deep", "Rock", "Coal", "Anvil", "Flint" }, new[] { "beard", "delve", "fist", "helm", "forge", "shield" },
		new[] { "Ae", "Cel", "Fae", "Ith", "Lor", "Syl" }, new[] { "lindor", "rian", "wen", "iel", "andil", "vara" },
		new[] { "Moon", "Star", "Leaf", "Dawn", "Wind", "Silver" }, new[] { "whisper", "song", "glade", "runner", "bough", "light" },
		new[] { "Gor", "Ug", "Mak", "Grum", "Thra", "Kro" }, new[] { "bash", "luk", "nak", "gash", "dul", "mog" },
		new[] { "Skull", "Blood", "Bone", "Gut", "War", "Tusk" }, new[] { "crusher", "ripper", "biter", "splitter", "maw", "smash" },
		new[] { "Sni", "Griz", "Nok", "Zib", "Rat", "Fiz" }, new[] { "kit", "zle", "gob", "bit", "nik", "wig" },
		new[] { "Mud", "Rot", "Sneak", "Grime", "Dirt", "Muck" }, new[] { "foot", "nose", "fingers", "ear", "grin", "tooth" },
		new[] { "Grun", "Urg", "Mog", "Brak", "Hulg", "Trog" }, new[] { "dar", "ok", "lug", "gor", "um", "nar" },
		new[] { "Moss", "Bog", "Stump", "Log", "Peat", "Bridge" }, new[] { "hide", "belly", "knuckle", "back", "arm", "head" },
		new[] { "Bil", "Fro", "Mer", "Pip", "Sam", "Tob" }, new[] { "bo", "do", "ry", "pin", "wise", "old" },
		new[] { "Under", "Green", "Took", "Brandy", "Honey", "Bramble" }, new[] { "hill", "bottle", "foot", "buck", "comb", "gate" }
	};

	/// <summary>
	/// Gear is known by its index: ItemNames, ItemDesc and ItemCost line up entry for entry.
	/// MainScene refers to these numbers for merchant stock, the Use button and the potion vendor
	/// (8).
	/// </summary>
	static readonly string[] ItemNames =
	{
		"Climbing Spikes", "Swift Boots", "Shadow Cloak", "Golden Purse", "War Gauntlets",
		"Wading Boots", "Lucky Charm", "Troll Moss", "Healing Potion"
	};
	static readonly string[] ItemDesc =
	{
		"Lets the team climb over rocks.", "The team travels the map faster.", "Fewer monster encounters, and harder to hit.",
		"+25% gold from every source.", "+25% damage in every fight.", "Lets the team wade through shore water.",
		"The ball bounces your way more often.", "The team's players regenerate.", "Heals every player by a quarter of their health."
	};
	/// <summary>
	/// Costs in gold. With the starting purse of 100 set in SeasonManager, only the potion at 50 is
	/// affordable from the start; the cheapest other item costs 200.
	/// </summary>
	static readonly int[] ItemCost = { 250, 200, 300, 350, 300, 200, 250, 400, 50 };

	/// <summary>The data and save holder: BigData, SaveManager, GenerateTeams. BigData's links are set by the scene.</summary>
	public static GameObject BigData()
	{
		GameObject go = B.Obj("BigData");
		// The holder links to itself through bigDataObject; its other links stay unset until the
		// scene's builder fills them.
		B.Add<BigData>(go).bigDataObject = go;
		B.Add<SaveManager>(go);
		B.Add<GenerateTeams>(go);
		return go;
	}

	/// <summary>The eight teams, the name lists of their races and the formation.</summary>
	public static GameObject TeamManager(bool exhibition)
	{
		GameObject go = B.Obj("TeamManager");
		TeamManager tm = B.Add<TeamManager>(go);
		// Five players a team, which matches the five letters in playerPositionsSorted and the
		// five letters placed in the basic formation: two B, two P and one R.
		tm.nbrPlayersPerTeam = 5;
		tm.prefRaceRatio = 1f;
		tm.maxGoals = 20;
		tm.maxAssists = 20;
		tm.maxJerseyNumber = 100;
		tm.minHealth = 20;
		tm.maxHealth = 40;
		tm.minInitiative = 1;
		tm.maxInitiative = 10;
		tm.playerPositionsSorted = new[] { "B", "B", "P", "R", "P" };
		tm.isExhibition = exhibition;
		// Eight teams, one for each TeamNames entry, each with freshly made blank art.
		tm.team = new Team[TeamNames.Length];
		for (int i = 0; i < tm.team.Length; i++)
		{
			Team t = new Team();
			t.name = TeamNames[i];
			t.abbreviation = Abbreviations[i];
			t.preferredRace = Races[i];
			t.logo = B.Blank("logo" + i);
			t.logoSmall = B.Blank("logoSmall" + i);
			t.uniform = B.Blank("uniform" + i);
			t.endZoneArt = B.Blank("endZone" + i);
			t.spriteSample = B.Blank("sprite" + i);
			// Four village tiles per team, named "village0_0" to "village0_3" for team 0.
			t.villageTile = B.Blanks(4, "village" + i + "_");
			t.colorMain = Main[i];
			t.colorTrim = Trim[i];
			// This builder leaves every roster empty.
			t.roster = new Player[0];
			// Row i of Modifier maps onto the columns in the order its comment lists. Team 3, the
			// Sylvan Windrunners, gets potencyGoal 1.2, potencyAssist 1.1, maxHealth 0.8,
			// initiative 1.3 and simStrength 1.1.
			t.teamModifier = new TeamModifier
			{
				potencyGoal = Modifier[i, 0], potencyAssist = Modifier[i, 1], maxHealth = Modifier[i, 2],
				initiative = Modifier[i, 3], simStrength = Modifier[i, 4]
			};
			t.lore = Lore[i];
			t.desc = Desc[i];
			tm.team[i] = t;
		}

		NamesDB names = B.Add<NamesDB>(go);
		names.raceNames = new RaceNames[Races.Length];
		for (int i = 0; i < Races.Length; i++)
		{
			// Clone gives each NamesDB its own copies of the part arrays, so editing a scene's
			// name lists leaves the static NameParts, and later scenes built from it, unchanged.
			names.raceNames[i] = new RaceNames
			{
				race = Races[i],
				firstNamePre = (string[])NameParts[i * 4].Clone(),
				firstNameSuf = (string[])NameParts[i * 4 + 1].Clone(),
				lastNamePre = (string[])NameParts[i * 4 + 2].Clone(),
				lastNameSuf = (string[])NameParts[i * 4 + 3].Clone()
			};
		}

		// Rows are the grid's columns counted from each side's own end, tiles its six rows.
		FormationManager fm = B.Add<FormationManager>(go);
		// One formation named "basic": four rows of six tiles, where a letter places that
		// position. Row 0 is empty, row 1 holds the R, row 2 the two P and row 3 the two B.
		fm.formationType = new[] { new FormationType { name = "basic", row = new[]
		{
			new FormationRow { tile = new[] { "", "", "", "", "", "" } },
			new FormationRow { tile = new[] { "", "", "R", "", "", "" } },
			new FormationRow { tile = new[] { "", "P", "", "", "P", "" } },
			new FormationRow { tile = new[] { "", "", "B", "B", "", "" } }
		} } };
		return go;
	}

	/// <summary>The season: 42 games a team, the simulation's limits, the starting gold and the nine gear items.</summary>
	public static GameObject SeasonManager(bool exhibition)
	{
		GameObject go = B.Obj("SeasonManager");
		SeasonManager sm = B.Add<SeasonManager>(go);
		// The value 42 must agree with MainScene's calendar, which is 7 rows of 6, and with its
		// help text.
		sm.nbrGames = 42;
		sm.simMaxGoalsPerGame = 6;
		sm.simMaxPlayerHitsPerGame = 6;
		sm.simMaxPlayerKOsPerGame = 2;
		sm.playerGold = 100;
		sm.isExhibition = exhibition;
		// The standings and the calendar start as empty arrays.
		sm.teamStats = new TeamStats[0];
		sm.seasonCalendar = new GameInfo[0];
		// One GearItem per ItemNames entry; index i also picks the item's description and cost and
		// names its blank sprites, for example "itemOff3" and "itemOn3" for the Golden Purse.
		sm.gearItem = new GearItem[ItemNames.Length];
		for (int i = 0; i < sm.gearItem.Length; i++)
		{
			// usable is true only for index 8, the Healing Potion; items 0 to 7 are built with
			// usable false.
			sm.gearItem[i] = new GearItem
			{
				name = ItemNames[i], lore = "A fine piece of gear from the merchants of the league.", desc = ItemDesc[i],
				stateOff = B.Blank("itemOff" + i), stateOn = B.Blank("itemOn" + i), cost = ItemCost[i], usable = i == 8
			};
		}
		// The potion's lore replaces the shared merchant line after the loop, so that line stays
		// only on items 0 to 7.
		sm.gearItem[8].lore = "A flask of red brew, sold by the potion vendors.";
		return go;
	}

	/// <summary>The AI's actions and their weights by position, for the rink's AIManager.</summary>
	public static void AI(AIManager ai)
	{
		// The order of actions fixes the meaning of each actionWeight entry: index 0 is Advance
		// and index 1 is Charge.
		ai.actions = new[] { "Advance", "Charge" };
		// One preset per position letter used by TeamManager. B weights Charge three to one over
		// Advance, P the reverse, and R favours Advance four to one.
		ai.actionPreset = new[]
		{
			new AIActionPreset { position = "B", actionWeight = new[] { 1f, 3f } },
			new AIActionPreset { position = "P", actionWeight = new[] { 3f, 1f } },
			new AIActionPreset { position = "R", actionWeight = new[] { 4f, 1f } }
		};
	}
}
