using UnityEngine;

/// <summary>Builders for the pieces that several scenes share: UI sound, sound buttons, music.</summary>
public static class Common
{
	/// <summary>Root "UISound": AudioSource, UISound and SoundInit.</summary>
	public static GameObject UISound()
	{
		GameObject go = B.Obj("UISound");
		B.Audio(go);
		UISound ui = B.Add<UISound>(go);
		ui.buttonClick = B.Clip("buttonClick");
		ui.pageFlip = B.Clip("pageFlip");
		B.Add<SoundInit>(go);
		return go;
	}

	/// <summary>Root "SoundButtons": SoundButtonsManager with its two button Images.</summary>
	public static GameObject SoundButtons(GameObject uiSound, GameObject exhibitionMusic, GameObject quitButton)
	{
		GameObject go = B.Obj("SoundButtons");
		SoundButtonsManager sb = B.Add<SoundButtonsManager>(go);
		sb.soundBtnTxt = B.Blanks(2, "soundBtn");
		sb.musicBtnTxt = B.Blanks(2, "musicBtn");
		sb.soundButton = B.Image("SoundButton", go);
		sb.musicButton = B.Image("MusicButton", go);
		sb.UISoundObject = uiSound;
		sb.exhibitionMusic = exhibitionMusic;
		sb.quitButton = quitButton;
		return go;
	}

	/// <summary>Root "MusicManager": MusicManager cross-fading four track children.</summary>
	public static GameObject MusicManager()
	{
		GameObject go = B.Obj("MusicManager");
		MusicManager mm = B.Add<MusicManager>(go);
		mm.track = new GameObject[4];
		for (int i = 0; i < mm.track.Length; i++)
		{
			mm.track[i] = B.Obj("Track" + i, go);
			B.Audio(mm.track[i]);
		}
		mm.fadeDelay = 1f;
		return go;
	}

	/// <summary>
	/// Root "Camera" (tagged MainCamera) at a height over the origin: Camera, CameraManager,
	/// DragManager and SpawnPrefab, which spawns its prefab at once in an exhibition.
	/// </summary>
	public static GameObject Camera(float height, bool exhibition)
	{
		GameObject go = B.Obj("Camera", null, new Vector3(0, height, 0));
		go.tag = "MainCamera";
		go.AddComponent<Camera>().orthographicSize = 5f;
		CameraManager cm = B.Add<CameraManager>(go);
		cm.panSpeedMultiplier = 2f;
		cm.panFrictionMultiplier = 1f;
		cm.minPanSpeed = 2f;
		cm.resoCheckDelay = 1f;
		cm.zoomAdjustRatio = 0.5f;
		DragManager dm = B.Add<DragManager>(go);
		dm.dragAmplifierHoriz = 0.02f;
		dm.dragAmplifierVerti = 0.02f;
		dm.dragLerpSpeed = 20f;
		dm.dragLimitHoriz = 5f;
		dm.dragLimitVerti = 3f;
		SpawnPrefab sp = B.Add<SpawnPrefab>(go);
		sp.isExhibition = exhibition;
		sp.stuffIsSpawned = !exhibition;
		sp.rinkinfo = new RinkInfo();
		return go;
	}
}
