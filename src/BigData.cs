/*
 * Publishes scene objects through static fields, so any script reaches them as BigData._name
 * without holding its own reference. Awake copies the inspector fields into the statics. _rink,
 * _grid and _ball are not set in this class; BallManager.Start assigns _ball.
 */
using UnityEngine;

public class BigData : MonoBehaviour 
{
	public GameObject bigDataObject;
	public GameObject teamManagerObject;
	public GameObject cameraObject;
	public GameObject mapManagerObject;
	public GameObject seasonManagerObject;
	public GameObject infoPopup;
	public GameObject storePopup;
	public GameObject musicManager;
	public GameObject quitButton;
	public GameObject UISoundObject;

	public static GameObject _bigData;
	public static GameObject _teamManager;
	public static GameObject _mapManager;
	public static GameObject _camera;
	public static GameObject _rink;
	public static GameObject _grid;
	public static GameObject _ball;
	public static GameObject _seasonManager;
	public static GameObject _infoPopup;
	public static GameObject _storePopup;
	public static GameObject _musicManager;
	public static GameObject _quitButton;
	public static GameObject _UISound;

	// Use this for initialization
	void Awake () 
	{
		// Filled in Awake, so these are in place for other scripts' Start, but another object's
		// Awake may run before this one.
		_bigData = bigDataObject;
		_teamManager = teamManagerObject;
		_mapManager = mapManagerObject;
		_camera = cameraObject;
		_seasonManager = seasonManagerObject;
		_infoPopup = infoPopup;
		_storePopup = storePopup;
		_musicManager = musicManager;
		_quitButton = quitButton;
		_UISound = UISoundObject;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void Start()
	{
	}
}
