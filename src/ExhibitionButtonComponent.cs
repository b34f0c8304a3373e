/*
 * Picks two different random teams at start, a CPU home team and a player visitor team, and shows
 * their logos and names. Cycling messages step either team forward, and launching stores both
 * indexes in PlayerPrefs before loading the exhibition scene.
 */
using UnityEngine;

public class ExhibitionButtonComponent : MonoBehaviour {

	public int visitorTeam;
	public int homeTeam;
	public GameObject homeTeamLogo;
	public GameObject homeTeamName;
	public GameObject visitorTeamLogo;
	public GameObject visitorTeamName;
	public GameObject splashTeamInfo;

	void Start () {
		InitTeams();
	}
	
	void Update () {
	
	}

	void OnLaunchGame () {
		PlayerPrefs.SetInt("ExhibitionHomeTeam", homeTeam);
		PlayerPrefs.SetInt("ExhibitionVisitorTeam", visitorTeam);
		Application.LoadLevel("exhibition");
	}

	void InitTeams () {
		//refresh order
		int[] tempTeamOrder = new int[splashTeamInfo.GetComponent<SplashTeamInfo>().teamLogos.Length];
		float[] tempRandom = new float[tempTeamOrder.Length];
		for(int i=0; i<tempTeamOrder.Length; i++) {
			tempTeamOrder[i] = i;
			tempRandom[i] = Random.value;
		}
		// Sorting the indexes by random keys shuffles them, so the first two entries are always
		// different teams.
		System.Array.Sort(tempRandom, tempTeamOrder);
		visitorTeam = tempTeamOrder[0];
		homeTeam = tempTeamOrder[1];
		SetLogoName();
	}

	void SetLogoName () {
		homeTeamLogo.GetComponent<UnityEngine.UI.Image>().sprite = splashTeamInfo.GetComponent<SplashTeamInfo>().teamLogos[homeTeam];
		homeTeamName.GetComponent<UnityEngine.UI.Text>().text = splashTeamInfo.GetComponent<SplashTeamInfo>().teamNames[homeTeam] + "\n(CPU)";
		visitorTeamLogo.GetComponent<UnityEngine.UI.Image>().sprite = splashTeamInfo.GetComponent<SplashTeamInfo>().teamLogos[visitorTeam];
		visitorTeamName.GetComponent<UnityEngine.UI.Text>().text = splashTeamInfo.GetComponent<SplashTeamInfo>().teamNames[visitorTeam] + "\n(Player)";
	}

	void OnCycleHomeTeam () {
		homeTeam++;
		if(homeTeam >= splashTeamInfo.GetComponent<SplashTeamInfo>().teamLogos.Length) {
			homeTeam = 0;
		}
		// With 4 teams, home at 3 and visitor at 0, home wraps to 0, matches the visitor, and
		// steps on to 1. The second wrap check covers the case where that extra step passes the
		// end.
		if(homeTeam == visitorTeam) {
			homeTeam++;
		}
		if(homeTeam >= splashTeamInfo.GetComponent<SplashTeamInfo>().teamLogos.Length) {
			homeTeam = 0;
		}
		SetLogoName();
	}

	void OnCycleVisitorTeam () {
		visitorTeam++;
		if(visitorTeam >= splashTeamInfo.GetComponent<SplashTeamInfo>().teamLogos.Length) {
			visitorTeam = 0;
		}
		if(homeTeam == visitorTeam) {
			visitorTeam++;
		}
		if(visitorTeam >= splashTeamInfo.GetComponent<SplashTeamInfo>().teamLogos.Length) {
			visitorTeam = 0;
		}
		SetLogoName();
	}

}
