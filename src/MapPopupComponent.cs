/*
 * Full-map popup marking the target rink with a cross and the player with an arrow, both blinking
 * together. Enabling it sets MapManager.inGame, which pauses the MapPointerManager and
 * MonsterRoamer updates, and disabling it clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;
	
public class MapPopupComponent : MonoBehaviour {

	public GameObject mapMarkerArrow;
	public GameObject mapMarkerCross;
	public float blinkRate;
	float blinkTimer;
  
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
		blinkTimer += Time.deltaTime;
		
		// Both markers follow the arrow's state, so they blink in step every blinkRate seconds.
		if (blinkTimer > blinkRate) {
			
			blinkTimer = 0;
		
			if (mapMarkerArrow.activeSelf) {
				mapMarkerArrow.SetActive(false);
				mapMarkerCross.SetActive(false);
			}
			else {	
				mapMarkerArrow.SetActive(true);
				mapMarkerCross.SetActive(true);
			}		
		}
	}

	void OnEnable () {
		
		BigData._mapManager.GetComponent<MapManager>().inGame = true;

		float XPosTemp = BigData._mapManager.GetComponent<MapManager>().UIMapPointer.GetComponent<MapPointerManager>().mapSeekPos[0] / (float)BigData._mapManager.GetComponent<MapManager>().mapTexture.width;
		float YPosTemp = BigData._mapManager.GetComponent<MapManager>().UIMapPointer.GetComponent<MapPointerManager>().mapSeekPos[1] / (float)BigData._mapManager.GetComponent<MapManager>().mapTexture.height;

		// The fraction of the map texture becomes an anchor via × 1.25 − 0.125: 0 becomes −0.125,
		// 0.5 stays 0.5 and 1 becomes 1.125. For example, seek x 64 on a 128-wide texture gives
		// 0.5.
		XPosTemp *= 1.25f;
		XPosTemp -= 0.125f;
		YPosTemp *= 1.25f;
		YPosTemp -= 0.125f;
		
		mapMarkerCross.GetComponent<RectTransform>().anchorMax = new Vector2(XPosTemp, YPosTemp);
		mapMarkerCross.GetComponent<RectTransform>().anchorMin = new Vector2(XPosTemp, YPosTemp);


		XPosTemp = BigData._mapManager.GetComponent<MapManager>().mapPos[0] / (float)BigData._mapManager.GetComponent<MapManager>().mapTexture.width;
		YPosTemp = BigData._mapManager.GetComponent<MapManager>().mapPos[1] / (float)BigData._mapManager.GetComponent<MapManager>().mapTexture.height;

		XPosTemp *= 1.25f;
		XPosTemp -= 0.125f;
		YPosTemp *= 1.25f;
		YPosTemp -= 0.125f;

		mapMarkerArrow.GetComponent<RectTransform>().anchorMax = new Vector2(XPosTemp, YPosTemp);
		mapMarkerArrow.GetComponent<RectTransform>().anchorMin = new Vector2(XPosTemp, YPosTemp);

		// The arrow uses the player team's uniform sprite.
		mapMarkerArrow.GetComponent<Image>().sprite = BigData._teamManager.GetComponent<TeamManager>().team[BigData._seasonManager.GetComponent<SeasonManager>().playerTeam].uniform;

	}
	
	void OnDisable () {
		
		BigData._mapManager.GetComponent<MapManager>().inGame = false;
		
	}
	
}
