/*
 * Drives the title scene through Play: each test seeds or clears PlayerPrefs, boots the host,
 * sends messages to scene objects by path, then checks what `show` prints, which objects are
 * active and which keys were saved. Tests that need a saved season clear the saves, write one with
 * SaveSlot, then start with keepSaves so Boot does not wipe it. All tests share PlayerPrefs and
 * one host, which the assembly-wide setting that disables parallel test runs keeps from clashing.
 */
using UnityEngine;
using Xunit;

/// <summary>The title: save slots, a new season, deleting one, the exhibition set-up, sound and music, and the Clear button, on the host's splash scene.</summary>
public class TitleTests
{
	/// <summary>
	/// Writes a season record straight into the keys the title reads: for slot 1 and team 2 that is
	/// S1playerTeam = 2 plus S1T2win, S1T2los and S1T2tie.
	/// </summary>
	static void SaveSlot(int slot, int team, int win, int loss, int tie)
	{
		string s = "S" + slot + "T" + team;
		PlayerPrefs.SetInt("S" + slot + "playerTeam", team);
		PlayerPrefs.SetInt(s + "win", win);
		PlayerPrefs.SetInt(s + "los", loss);
		PlayerPrefs.SetInt(s + "tie", tie);
	}

	[Fact]
	public void SaveSlotsShowNewSeasonOrTheSavedRecord()
	{
		PlayerPrefs.DeleteAll();
		SaveSlot(1, 2, 3, 1, 2);
		Play.Start(true);
		Assert.Equal("New Season", Play.Shown("Slot0/NewSeason"));
		Assert.False(Host.Find("Slot0/Delete").activeSelf);
		Assert.Null(Play.Shown("Slot1/NewSeason"));
		// With 3 wins, 1 loss and 2 ties saved, the game number shown is 6, their sum.
		Assert.Equal(League.TeamNames[2] + " | Game 6 / 42 | W 3  L 1  T 2", Play.Shown("Slot1/Info"));

		Play.Run("send Slot0 OnMouseDown");
		Assert.True(Host.Find("TeamPicker").activeSelf);
		// Tapping an empty slot only opens the team picker; no season is created yet.
		Assert.Equal(0, PlayerPrefs.GetInt("SeasonCreated", -1));

		// Hidden and shown again, a saved slot still loads.
		Play.Run("active Slot1 0", "active Slot1 1", "send Slot1 OnMouseDown");
		// Toggling the slot off and on must not stop its tap from loading the saved season.
		Assert.Equal(1, PlayerPrefs.GetInt("ActiveSlot"));
		Assert.Equal(1, PlayerPrefs.GetInt("SeasonCreated"));
		Assert.NotNull(Host.Find("SeasonManager"));
	}

	[Fact]
	public void NewSeasonPicksCancelsAndStarts()
	{
		Play.Start();
		Play.Run("send Slot2 OnMouseDown", "send TeamPicker/Team3 OnInitInfoPopup", "active TeamPicker/InfoPopup 1");
		Assert.Equal(" | " + League.Lore[3], Play.Shown("TeamPicker/InfoPopup/Lore"));
		Assert.Equal(" | " + League.Desc[3], Play.Shown("TeamPicker/InfoPopup/Desc"));
		// Opening a team's info popup already saves that team to the slot.
		Assert.Equal(3, PlayerPrefs.GetInt("S2playerTeam", 999));

		Play.Run("send TeamPicker/InfoPopup OnCancelCreate", "active TeamPicker/InfoPopup 0");
		// Cancelling puts the slot's team back, so it reads 999 again.
		Assert.Equal(999, PlayerPrefs.GetInt("S2playerTeam", 999));

		Play.Run("send TeamPicker/Team5 OnInitInfoPopup", "active TeamPicker/InfoPopup 1", "send TeamPicker/InfoPopup/Start OnStartSeason");
		Assert.Equal(5, PlayerPrefs.GetInt("S2playerTeam", 999));
		Assert.NotNull(Host.Find("SeasonManager"));
	}

	[Fact]
	public void DeletingASeasonEmptiesItsSlot()
	{
		PlayerPrefs.DeleteAll();
		SaveSlot(1, 4, 1, 0, 0);
		Play.Start(true);
		Play.Run("send Slot1/Delete OnSetDeleteSeason", "active DeleteConfirm 1", "send DeleteConfirm OnDeleteSeason");
		// Deleting stores 999 as the team, which the title then treats as an empty slot.
		Assert.Equal(999, PlayerPrefs.GetInt("S1playerTeam"));
		Assert.Equal("New Season", Play.Shown("Slot1/NewSeason"));
		Assert.False(Host.Find("DeleteConfirm").activeSelf);
	}

	[Fact]
	public void ExhibitionCyclingNeverGivesOneTeamBothSides()
	{
		Play.Start();
		ExhibitionButtonComponent ex = Host.Find("Exhibition").GetComponent<ExhibitionButtonComponent>();
		Assert.NotEqual(ex.homeTeam, ex.visitorTeam);
		// Nine rounds of cycling each side, checked after every single step, so a clash at any
		// step fails the test.
		for (int i = 0; i < 9; i++)
		{
			Play.Run("send Exhibition OnCycleHomeTeam");
			Assert.NotEqual(ex.homeTeam, ex.visitorTeam);
			Play.Run("send Exhibition OnCycleVisitorTeam");
			Assert.NotEqual(ex.homeTeam, ex.visitorTeam);
		}
		Assert.Equal(League.TeamNames[ex.homeTeam] + " | (CPU)", Play.Shown("Exhibition/HomeName"));
		Assert.Equal(League.TeamNames[ex.visitorTeam] + " | (Player)", Play.Shown("Exhibition/VisitorName"));
		int home = ex.homeTeam, visitor = ex.visitorTeam;
		Play.Run("send Exhibition OnLaunchGame");
		Assert.Equal(home, PlayerPrefs.GetInt("ExhibitionHomeTeam"));
		Assert.Equal(visitor, PlayerPrefs.GetInt("ExhibitionVisitorTeam"));
		Assert.NotNull(Host.Find("TeamManager"));
	}

	[Fact]
	public void SoundAndMusicSwitchesAreSavedAndFollowed()
	{
		Play.Start();
		// With fresh saves both audio sources start disabled.
		Assert.False(Host.Find("UISound").GetComponent<AudioSource>().enabled);
		Assert.False(Host.Find("Music").GetComponent<AudioSource>().enabled);
		Play.Run("send SoundButtons OnSwitchSound", "send SoundButtons OnSwitchMusic", "send SoundButtons OnSetExhibitionMusic");
		Assert.Equal(1, PlayerPrefs.GetInt("Soundstate"));
		Assert.Equal(1, PlayerPrefs.GetInt("Musicstate"));
		Assert.True(Host.Find("UISound").GetComponent<AudioSource>().enabled);
		Assert.True(Host.Find("Music").GetComponent<AudioSource>().enabled);

		// Rebooting with the saves kept must restore both switches from Soundstate and Musicstate.
		Play.Start(true);
		Assert.True(Host.Find("UISound").GetComponent<AudioSource>().enabled);
		Assert.True(Host.Find("Music").GetComponent<AudioSource>().enabled);
		Play.Run("send SoundButtons OnSwitchSound");
		Assert.Equal(0, PlayerPrefs.GetInt("Soundstate"));
		Assert.False(Host.Find("UISound").GetComponent<AudioSource>().enabled);
	}

	[Fact]
	public void ClearEmptiesTheSaves()
	{
		PlayerPrefs.DeleteAll();
		SaveSlot(0, 1, 2, 0, 0);
		Play.Start(true);
		Play.Run("gui Clear");
		Assert.Equal(999, PlayerPrefs.GetInt("S0playerTeam", 999));
		// A second boot shows the cleared slot as empty, proving the wipe was saved.
		Play.Start(true);
		Assert.Equal("New Season", Play.Shown("Slot0/NewSeason"));
	}
}
