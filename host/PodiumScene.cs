using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The season's end: the podium reads the slot's saved standings, shows the top three and the
/// champion, and marks the slot finished; its button returns to the title.
/// </summary>
public static class PodiumScene
{
	public static void Build()
	{
		B.NewScene();
		// The league's teams, read from its builder kept asleep under the prefab holder.
		GameObject league = League.TeamManager(true);
		league.transform.SetParent(B.Prefab("League").transform, false);
		Team[] teams = league.GetComponent<TeamManager>().team;

		GameObject podium = B.Obj("Podium");
		PodiumComponent pc = B.Add<PodiumComponent>(podium);
		pc.UIposition = new GameObject[3];
		for (int i = 0; i < pc.UIposition.Length; i++) pc.UIposition[i] = B.Image("Place" + (i + 1), podium);
		pc.UImessage = B.Text("Message", podium, "LEAGUE CHAMPIONS");
		B.Add<Outline>(pc.UImessage);
		pc.UIteamName = B.Text("TeamName", podium);
		B.Add<Outline>(pc.UIteamName);
		pc.UIteamLogo = B.Image("Logo", podium);
		pc.teamSprite = new Sprite[teams.Length];
		pc.teamLogo = new Sprite[teams.Length];
		pc.teamColorMain = new Color[teams.Length];
		pc.teamColorTrim = new Color[teams.Length];
		pc.teamNames = new string[teams.Length];
		for (int i = 0; i < teams.Length; i++)
		{
			pc.teamSprite[i] = teams[i].spriteSample;
			pc.teamLogo[i] = teams[i].logo;
			pc.teamColorMain[i] = teams[i].colorMain;
			pc.teamColorTrim[i] = teams[i].colorTrim;
			pc.teamNames[i] = teams[i].name;
		}
		GameObject button = B.Image("RebootButton", null);
		B.Add<RebootButton>(button);
		B.Text("Label", button, "Back to the title");
	}
}
