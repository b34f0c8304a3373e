/*
 * Swaps the scoreboard for a blinking marquee when OnDisplayMarquise is called, then swaps back
 * after marquiseBlinkDuration seconds. While the marquee runs, Update toggles every marquee object
 * each time marquiseBlinkRate is exceeded and recolors the first one through marquiseBlinkColors.
 * UISwitch makes the switch back happen once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreboardManager : MonoBehaviour {
	
	public GameObject[] UIGroupScoreboard;
	public GameObject[] UIGroupMarquise;
	public float marquiseBlinkRate;
	public float marquiseBlinkDuration;
	public Color[] marquiseBlinkColors;
	private int marquiseBlinkColorCounter;
	private float marquiseBlinkRateTimer;
	private float marquiseBlinkDurationTimer;
	private bool UISwitch;
	
	void Start () {
		// Starting at the full duration puts Update in its idle branch, so the first frame shows
		// the scoreboard.
		marquiseBlinkDurationTimer=marquiseBlinkDuration;
	}
	
	void Update () {
		if (marquiseBlinkDurationTimer<marquiseBlinkDuration) {
			marquiseBlinkDurationTimer+=Time.deltaTime;
			marquiseBlinkRateTimer+=Time.deltaTime;
			if (marquiseBlinkRateTimer>marquiseBlinkRate) {
				marquiseBlinkRateTimer=0;
				for (int i=0;i<UIGroupMarquise.Length;i++) {
					UIGroupMarquise[i].SetActive(!UIGroupMarquise[i].activeSelf);
				}
				UIGroupMarquise[0].GetComponent<Text>().color=marquiseBlinkColors[marquiseBlinkColorCounter];
				// The color index is not reset per message, so a new marquee continues the cycle
				// where it left off.
				marquiseBlinkColorCounter++;
				if (marquiseBlinkColorCounter>=marquiseBlinkColors.Length) {
					marquiseBlinkColorCounter=0;
				}
			}
		} else {
			if (!UISwitch) {		
				UISwitch=true;
				OnSwitchScoreboardUI(false);
			}
		}
	}
	
	void OnDisplayMarquise (string text) {
		UISwitch=false;
		marquiseBlinkDurationTimer=0;
		marquiseBlinkRateTimer=0;
		OnSwitchScoreboardUI(true);
		UIGroupMarquise[0].GetComponent<Text>().text=text;
	}
	
	void OnSwitchScoreboardUI (bool state) {
		for (int i=0;i<UIGroupScoreboard.Length;i++) {
			UIGroupScoreboard[i].SetActive(!state);
		}
		for (int i=0;i<UIGroupMarquise.Length;i++) {
			UIGroupMarquise[i].SetActive(state);
		}
	}
	
}
