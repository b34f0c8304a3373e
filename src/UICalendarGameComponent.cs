/*
 * Holds the background, logo, score and win/loss objects of one calendar game entry.
 */
using UnityEngine;

public class UICalendarGameComponent : MonoBehaviour {
	public GameObject bg;
	public GameObject logo;
	public GameObject score;
	public GameObject winloss;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
