/*
 * Drives an on-screen pointer toward the map position of the player's next rink. OnTeamUpdate
 * colours the pointer with the opponent's team and finds the rink map object hosting that game. It
 * stores that object's map coordinates in mapSeekPos, picks the nearest tile with
 * OnFindAttachedTile, and places the pointer. While no rink or store is open, each Update
 * re-places the pointer over the tracked tile, recomputes the distance readout and pulses the logo
 * colour. MapPopupComponent also reads mapSeekPos to place its cross marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapPointerManager : MonoBehaviour {

	public GameObject main;
	public GameObject trim;
	public GameObject logo;
	
	public GameObject distanceCounter;

	/// <summary>
	/// Map coordinates (x, y) of the target rink. The array is allocated in Awake and holds zeros
	/// until OnTeamUpdate finds a rink.
	/// </summary>
	public int[] mapSeekPos;
	public float scanDelay;
	bool hasScanned;
	float scanTimer;

	public GameObject trackedTile;
	
	Vector2 viewPos;
	Quaternion viewRot;
	Quaternion logoRot;

	public float distanceRatio;
	float distanceToRink;

	public float blinkDelay;
	public Color blinkShade;
	float blinkTimer;
	bool blinkState;
	float blinkRatio;
	Color blinkShadeCurrent;

	// Use this for initialization
	void Awake () {
		
		mapSeekPos = new int[2];

	}

	// Update is called once per frame
	void Update () {
		
		if (!BigData._mapManager.GetComponent<MapManager>().inGame) {
		
			// The timer sets hasScanned after scanDelay seconds. A resolution change reported by
			// CameraManager clears the flag, which starts the count again.
			if (!hasScanned) {
				
				scanTimer += Time.deltaTime;
				
				if (scanTimer > scanDelay) {
					hasScanned = true;
					scanTimer = 0;
				}

			
			}
			
			if (BigData._camera.GetComponent<CameraManager>().resoHasChanged) {
				hasScanned = false;
			}

			if (trackedTile != null) { OnUpdatePointerUIPos (); }
		
			// Grid distance (sum of x and y differences) scaled by distanceRatio. mapPos (10, 4),
			// a target at (13, 8) and a ratio of 2 give 2 × (3 + 4) = 14, shown as "14 km".
			distanceToRink = distanceRatio * (Mathf.Abs(BigData._mapManager.GetComponent<MapManager>().mapPos[0] - mapSeekPos[0]) + Mathf.Abs(BigData._mapManager.GetComponent<MapManager>().mapPos[1] - mapSeekPos[1]));
			

			
			// blinkTimer rises while blinkState is true and falls while it is false. The state
			// flips once the timer passes blinkDelay or drops below zero, so the timer sweeps
			// between about 0 and blinkDelay.
			if (blinkState) {
				blinkTimer += Time.deltaTime;
			}
			else {
				blinkTimer -= Time.deltaTime;
			}

			if (blinkTimer > blinkDelay && blinkState || blinkTimer < 0 && !blinkState) { blinkState = !blinkState; }	

			// Each channel is 1 − ratio × shade. With a shade red of 0.4, ratio 0 gives 1 and
			// ratio 1 gives 0.6, so the logo fades toward 1 − blinkShade and back.
			blinkRatio = blinkTimer / blinkDelay;
			blinkShadeCurrent = new Color(1 - blinkRatio * blinkShade.r, 1 - blinkRatio * blinkShade.g, 1 - blinkRatio * blinkShade.b, 1.0f);

			logo.GetComponent<Image>().color = blinkShadeCurrent;		
			
		}

	}
	
	void OnTeamUpdate (int nextGame) {
		
		GameInfo thisGame = new GameInfo();
	
		// seasonCalendar is indexed directly, so nextGame must be a valid index.
		thisGame = BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[nextGame];

		// The pointer shows the opponent: the visitor team, unless the player is the visitor, in
		// which case the home team.
		if (thisGame.visitorTeam != BigData._seasonManager.GetComponent<SeasonManager>().playerTeam) {
			main.GetComponent<Image>().color = BigData._teamManager.GetComponent<TeamManager>().team[thisGame.visitorTeam].colorMain;
			trim.GetComponent<Image>().color = BigData._teamManager.GetComponent<TeamManager>().team[thisGame.visitorTeam].colorTrim;
			logo.GetComponent<Image>().sprite = BigData._teamManager.GetComponent<TeamManager>().team[thisGame.visitorTeam].logo;
		}
		else {
			main.GetComponent<Image>().color = BigData._teamManager.GetComponent<TeamManager>().team[thisGame.homeTeam].colorMain;
			trim.GetComponent<Image>().color = BigData._teamManager.GetComponent<TeamManager>().team[thisGame.homeTeam].colorTrim;
			logo.GetComponent<Image>().sprite = BigData._teamManager.GetComponent<TeamManager>().team[thisGame.homeTeam].logo;
		}
		
		for (int i = 0; i < BigData._mapManager.GetComponent<MapManager>().mapObject.Length; i++) {
			
			// A collected chest's entry is null and is passed over; every other entry needs a
			// prefab carrying MapObjectComponent here.
			if (BigData._mapManager.GetComponent<MapManager>().mapObject[i].mapObject != null && BigData._mapManager.GetComponent<MapManager>().mapObject[i].mapObject.GetComponent<MapObjectComponent>().rinkinfo.homeTeam == BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[nextGame].homeTeam) {
				mapSeekPos[0] = BigData._mapManager.GetComponent<MapManager>().mapObject[i].mapPos[0];
				mapSeekPos[1] = BigData._mapManager.GetComponent<MapManager>().mapObject[i].mapPos[1];
				// Pushing i past the array ends the loop, so the first rink whose home team
				// matches wins. If none matches, mapSeekPos keeps its previous value.
				i = 9999;
			}
		}
					
		OnFindAttachedTile ();
		OnUpdatePointerUIPos ();

	}
	
	/// <summary>
	/// The smallest x and y offsets are found separately, and a tile must match both. When several
	/// tiles match, the last one wins. If no tile matches both, trackedTile stays null, and Update
	/// checks for that before placing the pointer.
	/// </summary>
	void OnFindAttachedTile () {
		
		int smallestOffsetX = 9999;
		int smallestOffsetY = 9999;
		
		trackedTile = null;
		
		for (int i = 0; i < BigData._mapManager.GetComponent<MapManager>().mapTiles.Length; i++ ) {
			int tempOffsetX = Mathf.Abs(BigData._mapManager.GetComponent<MapManager>().mapTiles[i].GetComponent<MapTileManager>().tilePos[0] - mapSeekPos[0]);
			int tempOffsetY = Mathf.Abs(BigData._mapManager.GetComponent<MapManager>().mapTiles[i].GetComponent<MapTileManager>().tilePos[1] - mapSeekPos[1]);
				
			if (tempOffsetX < smallestOffsetX) { smallestOffsetX = tempOffsetX; }
			if (tempOffsetY < smallestOffsetY) { smallestOffsetY = tempOffsetY; }
		}

		for (int i = 0; i < BigData._mapManager.GetComponent<MapManager>().mapTiles.Length; i++ ) {
			
			if (Mathf.Abs(BigData._mapManager.GetComponent<MapManager>().mapTiles[i].GetComponent<MapTileManager>().tilePos[0] - mapSeekPos[0]) == smallestOffsetX && Mathf.Abs(BigData._mapManager.GetComponent<MapManager>().mapTiles[i].GetComponent<MapTileManager>().tilePos[1] - mapSeekPos[1]) == smallestOffsetY) { 
				trackedTile = BigData._mapManager.GetComponent<MapManager>().mapTiles[i];
			}

		}
		
	}
	
	void OnUpdatePointerUIPos () {
		
		// Viewport coordinates run 0–1 across the screen. An off-screen target is clamped to the
		// edge and the pointer turned toward it: 0° right, 180° left, 90° top, 270° bottom. The y
		// checks run after the x checks, so they win at corners.
		viewPos = Camera.main.WorldToViewportPoint(trackedTile.transform.position);
		
		if (viewPos.x > 1.0f) { viewPos.x = 1.0f; viewRot.eulerAngles = new Vector3 (0, 0, 0); }
		if (viewPos.x < 0 ) { viewPos.x = 0; viewRot.eulerAngles = new Vector3 (0, 0, 180); }
		if (viewPos.y > 1.0f) { viewPos.y = 1.0f; viewRot.eulerAngles = new Vector3 (0, 0, 90); }
		if (viewPos.y < 0 ) { viewPos.y = 0; viewRot.eulerAngles = new Vector3 (0, 0, 270); }
		
		this.GetComponent<RectTransform>().anchorMin = viewPos;
		this.GetComponent<RectTransform>().anchorMax = viewPos;
		
		// In the corner zones, outside 0.15–0.85 on both axes, the rotation is replaced by a fixed
		// value for each corner.
		if (viewPos.x > 0.85f && viewPos.y > 0.85f) { viewRot.eulerAngles = new Vector3 (0,0,0); }
		if (viewPos.x < 0.15f && viewPos.y > 0.85f) { viewRot.eulerAngles = new Vector3 (0,0,90); }
		if (viewPos.x < 0.15f && viewPos.y < 0.15f) { viewRot.eulerAngles = new Vector3 (0,0,180); }
		if (viewPos.x > 0.85f && viewPos.y < 0.15f) { viewRot.eulerAngles = new Vector3 (0,0,270); }
		
		// The logo and distance text get an identity rotation, so they stay upright while the
		// pointer body turns.
		logoRot.eulerAngles = new Vector3 (0,0,0);
		this.GetComponent<RectTransform>().rotation = viewRot;
		logo.GetComponent<RectTransform>().rotation = logoRot;
		distanceCounter.GetComponent<RectTransform>().rotation = logoRot;

		distanceCounter.GetComponent<Text>().text = Mathf.RoundToInt(distanceToRink).ToString() + " km";

		// Strictly inside the 0.15–0.85 box on both axes the target is on screen, so main, trim
		// and logo are hidden. The distance text is not toggled here.
		if (viewPos.x < 0.85f && viewPos.x > 0.15f && viewPos.y < 0.85f && viewPos.y > 0.15f) {
			main.SetActive(false);
			trim.SetActive(false);
			logo.SetActive(false);
		}
		else { 
			main.SetActive(true);
			trim.SetActive(true);
			logo.SetActive(true);
		}

	}

}
