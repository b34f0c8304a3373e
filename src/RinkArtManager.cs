/*
 * Skins the rink with the home team's art. UpdateRinkArt reads the home team index from the rink's
 * RinkInfo, gives that team's end-zone sprite to both end zones, and gives its logo to the centre.
 */
using UnityEngine;

public class RinkArtManager : MonoBehaviour {
	public GameObject endZone0;
	public GameObject endZone1;
	public GameObject centerLogo;
	
	void Start () {
	}
	
	void Update () {
	}

	void UpdateRinkArt() {
		endZone0.GetComponent<SpriteRenderer>().sprite = BigData._teamManager.GetComponent<TeamManager>().team[BigData._rink.GetComponent<RinkManager>().rinkinfo.homeTeam].endZoneArt;
		endZone1.GetComponent<SpriteRenderer>().sprite = BigData._teamManager.GetComponent<TeamManager>().team[BigData._rink.GetComponent<RinkManager>().rinkinfo.homeTeam].endZoneArt;
		centerLogo.GetComponent<SpriteRenderer>().sprite = BigData._teamManager.GetComponent<TeamManager>().team[BigData._rink.GetComponent<RinkManager>().rinkinfo.homeTeam].logo;
	}
}
