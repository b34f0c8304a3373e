/*
 * Animates a UI element through three modes, each started by a message. Swipe moves it with
 * growing speed and destroys it after 3 seconds. Recenter shrinks its offsets toward zero each
 * frame. Fade-out divides its alpha each frame and deactivates it after 1 second. Swipe and fade
 * share destroyTimer, which OnEnable resets together with the cached offsets.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuickUISwipe : MonoBehaviour {
	public Vector2 acceleration;
	public float recenterMultiplier;
	public bool fadingOut;

	private Vector2 currentSpeed;
    private Vector2[] currentPos;
	private bool swiping;
	private bool recenter;
	private Color currentColor;

	private float destroyTimer;

	void OnEnable () {
		currentPos = new Vector2[2];
		currentPos[0] = GetComponent<RectTransform>().offsetMin;
		currentPos[1] = GetComponent<RectTransform>().offsetMax;
		currentColor = Color.black;
		fadingOut = false;
		destroyTimer = 0;
	}
	
	void Update () {
		 if (swiping) {
		 	currentPos[0] += currentSpeed;
		 	currentPos[1] += currentSpeed;
			GetComponent<RectTransform>().offsetMin = currentPos[0];
			GetComponent<RectTransform>().offsetMax = currentPos[1];
		 	// The speed is added to the position once per frame, unscaled, while acceleration is
		 	// scaled by frame time.
		 	currentSpeed += acceleration * Time.deltaTime;
		 	destroyTimer += Time.deltaTime;
		 	if (destroyTimer > 3) { Object.Destroy(gameObject); }
		 }

		if (recenter) {
			// Dividing by recenterMultiplier each frame converges on zero offsets. For example,
			// with 2, an offset of 100 goes 50, 25, 12.5 and so on.
			currentPos[0] /= recenterMultiplier;
			currentPos[1] /= recenterMultiplier;
			GetComponent<RectTransform>().offsetMin = currentPos[0];
			GetComponent<RectTransform>().offsetMax = currentPos[1];
		}

		if (fadingOut) {
			// Alpha shrinks geometrically by the same multiplier, starting from opaque black.
			currentColor.a /= recenterMultiplier;
			GetComponent<Image>().color = currentColor;
			destroyTimer += Time.deltaTime;
			if (destroyTimer > 1) { gameObject.SetActive(false); }
		}
	}

	void OnStartSwipe() {
		swiping = true;
	}

	void OnStartRecenter() {
		recenter = true;
	}

	void OnStartFadeOut() {
		fadingOut = true;
	}
}
