/*
 * Pans the camera toward a target with a speed that starts in proportion to the distance and then
 * decays, and at a fixed interval samples the screen size to rescale the orthographic zoom from
 * its starting value. Pan targets arrive as messages, and Start must run first so the base zoom
 * and screen size are captured.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {

	public Vector2 centerBias;		//manual camera adjustment as determined by this object class
	public float panSpeedMultiplier;
	public float panFrictionMultiplier;
	public float minPanSpeed;
	private float panSpeedCurrent;
	private float panFrictionCurrent;
	private Vector3 panTarget;
	private bool onTarget;

	private Vector2 screenSize;
	private Vector2 oldScreenSize;
	public float resoCheckDelay;
	private float resoCheckTimer;
	public bool resoHasChanged;

	private float originalCameraZoom;
	public float zoomAdjustRatio;

	void Start () {
		originalCameraZoom = GetComponent<Camera>().orthographicSize;
		onTarget = true;
		panTarget = transform.position;
		screenSize.x = Screen.width; screenSize.y = Screen.height;
		oldScreenSize.x = Screen.width; oldScreenSize.y = Screen.height;
	}

	void LateUpdate () {
		///pan
		if(!onTarget) {
			// MoveTowards never overshoots, so the position lands exactly on panTarget and the
			// equality check below can end the pan.
			transform.position = Vector3.MoveTowards (transform.position, panTarget, panSpeedCurrent * Time.deltaTime);
			// With distance 10 and multipliers 2 and 1, the pan starts at 20 units per second and
			// loses 10 per second until minPanSpeed holds it up so the pan still arrives.
			panSpeedCurrent -= panFrictionCurrent * Time.deltaTime;
			if(panSpeedCurrent < minPanSpeed) {
				panSpeedCurrent = minPanSpeed;
			}
			if(transform.position == panTarget) {
				onTarget = true;
			}
			SendMessage("ClampCamera");		//this clamps camera to area being looking at
		}

		///check for screen res changes
		resoCheckTimer += Time.deltaTime;
		if(resoCheckTimer > resoCheckDelay) {
			resoCheckTimer = 0f;
			screenSize.x = Screen.width; screenSize.y = Screen.height;
			// resoHasChanged stays true only until the next sample, because the old size is
			// overwritten at every check.
			if(screenSize.x != oldScreenSize.x || screenSize.y != oldScreenSize.y) {
				resoHasChanged = true;
			} else {
				resoHasChanged = false;
			}
			oldScreenSize.x = Screen.width; oldScreenSize.y = Screen.height;
			AdjustCameraZoom();
		}
	}

	void OnUpdatePanTarget(Vector3 targetObject) {
		// The camera keeps its own height, and centerBias.y offsets world z rather than y.
		panTarget = new Vector3(targetObject.x + centerBias.x, transform.position.y, targetObject.z + centerBias.y);
		onTarget = false;
		float panDistance = Vector3.Distance(transform.position, panTarget);
		panSpeedCurrent = panDistance * panSpeedMultiplier;
		panFrictionCurrent = panDistance * panFrictionMultiplier;
	}

	void OnCancelPan() {
		onTarget = true;
	}

	void AdjustCameraZoom() {
		float scaleModifier = screenSize.x / screenSize.y;
		scaleModifier *= zoomAdjustRatio;
		// For 1920x1080 and zoomAdjustRatio 1, the modifier is about 1.78 and the size becomes the
		// original divided by 1.78. With ratio 0.5 it is 0.89, which is raised to 1 so the
		// original size is kept.
		if(scaleModifier < 1f) {
			scaleModifier = 1f;
		}
		GetComponent<Camera>().orthographicSize = originalCameraZoom * (1f / scaleModifier);		///zoom out when smaller on horiz axis
	}

}
