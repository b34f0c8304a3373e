/*
 * Builds the title scene by hand through the B helpers and wires each control to the objects it
 * opens. A save slot leads to the team picker, whose team slots all point at the one shared info
 * popup. The exhibition set-up reaches team logos and names through the SplashTeamInfo object,
 * which holds blank logos and a copy of the league's team names.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The title screen: music, sound buttons, three save slots, the team picker a new slot opens,
/// the delete confirmation, the exhibition set-up, walkers and the Clear debug button.
/// </summary>
public static class SplashScene
{
	public static void Build()
	{
		B.NewScene();
		GameObject music = B.Obj("Music");
		B.Audio(music);
		B.Add<MusicInit>(music);
		GameObject uiSound = Common.UISound();
		Common.SoundButtons(uiSound, music, null);

		GameObject teamInfo = B.Obj("SplashTeamInfo");
		SplashTeamInfo sti = B.Add<SplashTeamInfo>(teamInfo);
		sti.teamLogos = B.Blanks(League.TeamNames.Length, "logo");
		// A clone, so changes made through the scene to these names leave League.TeamNames
		// untouched.
		sti.teamNames = (string[])League.TeamNames.Clone();

		GameObject picker = B.Obj("TeamPicker", null, false);
		GameObject popup = B.Obj("InfoPopup", picker, false);
		InfoPopupComponent info = B.Add<InfoPopupComponent>(popup);
		info.infoPopupImage = B.Image("Image", popup);
		info.infoPopupLore = B.Text("Lore", popup);
		info.infoPopupDesc = B.Text("Desc", popup);
		info.infoPopupHpBarBg = B.Obj("HpBarBg", popup, false);
		info.infoPopupHpBarMeter = B.Image("HpBarMeter", info.infoPopupHpBarBg);
		info.infoPopupHpBarAmount = B.Text("HpBarAmount", info.infoPopupHpBarBg);
		info.infoPopupUseButton = B.Obj("Use", popup, false);
		B.Add<StartSeasonButton>(B.Obj("Start", popup));
		B.Text("Cancel", popup, "Cancel");
		// Index i ties the logo, lore and description to the same team number, so
		// League.TeamNames, Lore and Desc must share one order, and Lore and Desc need at least as
		// many entries.
		for (int i = 0; i < League.TeamNames.Length; i++)
		{
			GameObject slot = B.Image("Team" + i, picker, sti.teamLogos[i]);
			TeamSlotManager tsm = B.Add<TeamSlotManager>(slot);
			tsm.team = i;
			tsm.lore = League.Lore[i];
			tsm.desc = League.Desc[i];
			tsm.infoPanel = popup;
		}

		// Three save slots, numbered 0 to 2, all opening the same picker.
		for (int i = 0; i < 3; i++)
		{
			GameObject slot = B.Obj("Slot" + i);
			SaveSlotManager ssm = B.Add<SaveSlotManager>(slot);
			ssm.saveSlot = i;
			ssm.infoPanel = picker;
			B.Text("NewSeason", slot, "New Season");
			ssm.teamLogo = B.Image("Logo", slot);
			ssm.saveInfo = B.Text("Info", slot);
			ssm.deleteButton = B.Obj("Delete", slot);
			B.Add<DeleteSeasonSetup>(ssm.deleteButton);
		}
		GameObject confirm = B.Obj("DeleteConfirm", null, false);
		B.Add<DeleteSeason>(confirm);
		B.Text("Question", confirm, "Delete this season?");

		GameObject exhibition = B.Obj("Exhibition");
		ExhibitionButtonComponent ex = B.Add<ExhibitionButtonComponent>(exhibition);
		ex.homeTeamLogo = B.Image("HomeLogo", exhibition);
		ex.homeTeamName = B.Text("HomeName", exhibition);
		ex.visitorTeamLogo = B.Image("VisitorLogo", exhibition);
		ex.visitorTeamName = B.Text("VisitorName", exhibition);
		ex.splashTeamInfo = teamInfo;

		// Walker i is given team i, so only teams 0, 1 and 2 walk here.
		for (int i = 0; i < 3; i++)
		{
			GameObject walker = B.Image("Walker" + i, null);
			walker.AddComponent<Animator>();
			walker.AddComponent<SpriteRenderer>().sprite = B.Blank("walker");
			B.Add<WalkerManager>(walker).team = i;
		}
		B.Add<DebugDeleteSaves>(B.Obj("Debug"));
	}
}
