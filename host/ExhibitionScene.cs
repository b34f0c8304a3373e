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
		GameObject cam = MakeCamera();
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

	/// <summary>The camera high over the rink; its SpawnPrefab spawns the intro swipe on the first frame.</summary>
	static GameObject MakeCamera()
	{
		GameObject go = B.Obj("Camera", null, new Vector3(0, 20, 0));
		go.tag = "MainCamera";
		B.Add<Camera>(go).orthographicSize = 5;
		CameraManager cm = B.Add<CameraManager>(go);
		cm.panSpeedMultiplier = 4;
		cm.panFrictionMultiplier = 2;
		cm.minPanSpeed = 1;
		cm.resoCheckDelay = 1;
		cm.zoomAdjustRatio = 0.75f;
		DragManager dm = B.Add<DragManager>(go);
		dm.dragAmplifierHoriz = 0.01f;
		dm.dragAmplifierVerti = 0.01f;
		dm.dragLerpSpeed = 10;
		dm.dragLimitHoriz = 3;
		dm.dragLimitVerti = 2;
		SpawnPrefab sp = B.Add<SpawnPrefab>(go);
		sp.rinkinfo = new RinkInfo();
		sp.isExhibition = true;
		sp.stuffIsSpawned = false;
		return go;
	}

	static GameObject QuitButton()
	{
		GameObject go = B.Image("QuitButton", null);
		B.Add<RebootButton>(go);
		return go;
	}
}
