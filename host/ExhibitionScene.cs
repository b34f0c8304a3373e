using UnityEngine;

/// <summary>
/// The exhibition match: the league's data with no season, map, gold or save; the camera spawns
/// the intro swipe for the two teams picked on the title screen, the player on the visitor side.
/// </summary>
public static class ExhibitionScene
{
	public static void Build()
	{
		B.NewScene();
		GameObject data = League.BigData();
		GameObject teams = League.TeamManager(true);
		GameObject season = League.SeasonManager(true);
		GameObject cam = Common.Camera(20, true);
		GameObject music = Common.MusicManager();
		GameObject uiSound = Common.UISound();
		GameObject quit = QuitButton();
		Common.SoundButtons(uiSound, null, quit);
		RinkPrefabs.Build();
		cam.GetComponent<SpawnPrefab>().prefabToSpawn = RinkPrefabs.Swipe;

		BigData bd = data.GetComponent<BigData>();
		bd.teamManagerObject = teams;
		bd.seasonManagerObject = season;
		bd.cameraObject = cam;
		bd.musicManager = music;
		bd.quitButton = quit;
		bd.UISoundObject = uiSound;
	}

	static GameObject QuitButton()
	{
		GameObject go = B.Image("QuitButton", null);
		B.Add<RebootButton>(go);
		return go;
	}
}
