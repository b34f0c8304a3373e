/*
 * A player panel slides between its starting offsets and a position shifted down by openOffset.
 * OnSummon fills the panel from a PlayerpanelContent, including logos, stripe colors, texts and a
 * health bar, and starts an open slide. OnHide starts a closing slide. Start must record the rest
 * position before any slide runs, because Update moves toward points derived from it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Data that OnSummon copies onto the panel. color tints the health meter, while colorMain and
/// colorTrim tint the side stripes.
/// </summary>
public class PlayerpanelContent {
	public Sprite logo;
	public Color colorMain;
	public Color colorTrim;

	public string number;
	public string name;
	public string position;
	public int health;
	public int maxHealth;
	public Color color;
}

public class PlayerpanelManager : MonoBehaviour {
	public GameObject logoL;
	public GameObject logoR;
	public GameObject colorMainStripeL;
	public GameObject colorTrimStripeL;
	public GameObject colorMainStripeR;
	public GameObject colorTrimStripeR;
	public GameObject jerseyNumber;
	public GameObject nameTag;
	public GameObject positionTag;
	public float openOffset;
	public bool isOpen;
	public bool isSliding;
	public float moveSpeed;
	/// <summary>
	/// Holds offsetMin and offsetMax as they were at Start; this is the closed position.
	/// </summary>
	private Vector2[] originalPos;

	public GameObject hpbar_meter;
	public GameObject hpbar_numerals;

	void Start () {
		originalPos = new Vector2[2];
		originalPos[0] = GetComponent<RectTransform>().offsetMin;
		originalPos[1] = GetComponent<RectTransform>().offsetMax;
	}
	
	void Update () {
		// isOpen chooses the direction of travel: true moves down by openOffset, and false moves
		// back to the rest offsets.
		if (isSliding) {
			if (isOpen) {
				GetComponent<RectTransform>().offsetMin = Vector2.MoveTowards(GetComponent<RectTransform>().offsetMin, new Vector2(originalPos[0].x, originalPos[0].y - openOffset), moveSpeed * Time.deltaTime);
				GetComponent<RectTransform>().offsetMax = Vector2.MoveTowards(GetComponent<RectTransform>().offsetMax, new Vector2(originalPos[1].x, originalPos[1].y - openOffset), moveSpeed * Time.deltaTime);
				// MoveTowards returns the target exactly once it is within a step, so this
				// equality ends the slide.
				if (GetComponent<RectTransform>().offsetMin == new Vector2(originalPos[0].x, originalPos[0].y - openOffset)) {
					isSliding = false;
					// The flag is flipped on arrival. After an open slide it reads false, and
					// after a close slide it reads true.
					isOpen = !isOpen;
				}
			} else {
				GetComponent<RectTransform>().offsetMin = Vector2.MoveTowards(GetComponent<RectTransform>().offsetMin, originalPos[0], moveSpeed * Time.deltaTime);
				GetComponent<RectTransform>().offsetMax = Vector2.MoveTowards(GetComponent<RectTransform>().offsetMax, originalPos[1], moveSpeed * Time.deltaTime);
				if (GetComponent<RectTransform>().offsetMin == originalPos[0]) {
					isSliding = false;
					isOpen = !isOpen;
				}
			}
		}
	}

	/// <summary>
	/// Filling the panel and starting the slide happen together, so the panel moves in already
	/// showing the new player.
	/// </summary>
	void OnSummon(PlayerpanelContent param) {
		isOpen = true;
		isSliding = true;
		logoL.GetComponent<Image>().sprite = param.logo;
		logoR.GetComponent<Image>().sprite = param.logo;
		colorMainStripeL.GetComponent<Image>().color = param.colorMain;
		colorTrimStripeL.GetComponent<Image>().color = param.colorTrim;
		colorMainStripeR.GetComponent<Image>().color = param.colorMain;
		colorTrimStripeR.GetComponent<Image>().color = param.colorTrim;
		jerseyNumber.GetComponent<Text>().text = param.number;
		nameTag.GetComponent<Text>().text = param.name;
		positionTag.GetComponent<Text>().text = param.position;
		hpbar_numerals.GetComponent<Text>().text = param.health.ToString("d") + " / " + param.maxHealth.ToString("d");
		// The meter's right anchor is health over maxHealth. For example, 30/40 = 0.75, so the bar
		// spans three quarters of its parent.
		float hpbarpercent = (float)param.health / (float)param.maxHealth;
		hpbar_meter.GetComponent<RectTransform>().anchorMax = new Vector2(hpbarpercent, 1);
		hpbar_meter.GetComponent<Image>().color = param.color;
	}

	void OnHide() {
		isOpen = false;
		isSliding = true;
	}
}
