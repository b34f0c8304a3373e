/*
 * Builds the end-of-season podium from the saved results. For each team slot, it reads wins and
 * ties from the active save slot and scores them, then sorts by points. It shows the top three
 * sprites and styles the winner's name, logo and message in its colors. It then writes 999 as the
 * stored player team.
 */
using UnityEngine;
using UnityEngine.UI;

public class PodiumComponent : MonoBehaviour {
	public GameObject[] UIposition;

	public GameObject UImessage;
	public GameObject UIteamName;
	public GameObject UIteamLogo;

	public Sprite[] teamSprite;
	public Sprite[] teamLogo;
	public Color[] teamColorMain;
	public Color[] teamColorTrim;
	public string[] teamNames;

	private int saveSlot;

	void Start () {
		InitPodium();
	}
	
	void Update () {
	
	}

	void InitPodium () {
		saveSlot = PlayerPrefs.GetInt("ActiveSlot");
		int[] myPointArray = new int[teamSprite.Length];
		int[] myTeamArray = new int[teamSprite.Length];
		for (int i=0; i < teamSprite.Length; i++) {
			// Keys have the form "S", then slot, then "T", then index, then "win", "tie" or "id".
			// For example, slot 1 with team 3 reads "S1T3win".
			int wins = PlayerPrefs.GetInt("S" + saveSlot.ToString("d") + "T" + i.ToString("d") + "win");
			// A win is worth 2 points and a tie is worth 1, so 3 wins and 1 tie give 7.
			wins = wins*2;
			int ties = PlayerPrefs.GetInt("S" + saveSlot.ToString("d") + "T" + i.ToString("d") + "tie");
			myPointArray[i] = wins+ties;

			myTeamArray[i] = PlayerPrefs.GetInt("S" + saveSlot.ToString("d") + "T" + i.ToString("d") + "id");
			Debug.Log(teamNames[myTeamArray[i]] + " have " + myPointArray[i] + " points");
		}
		// Sorting by points carries the team ids along, and reversing both arrays puts them in
		// descending order. For example, points {4,7,2} with ids {0,1,2} become {7,4,2} with
		// {1,0,2}.
		System.Array.Sort(myPointArray, myTeamArray);
		System.Array.Reverse(myPointArray);
		System.Array.Reverse(myTeamArray);

		// Exactly three podium slots are filled, so UIposition and the team count need at least
		// three entries.
		for (int i=0; i<3; i++) {
			UIposition[i].GetComponent<Image>().sprite = teamSprite[myTeamArray[i]];
		}
		UImessage.GetComponent<Text>().color = teamColorMain[myTeamArray[0]];
		UImessage.GetComponent<Outline>().effectColor = teamColorTrim[myTeamArray[0]];
		UIteamName.GetComponent<Text>().color = teamColorMain[myTeamArray[0]];
		UIteamName.GetComponent<Outline>().effectColor = teamColorTrim[myTeamArray[0]];
		UIteamName.GetComponent<Text>().text = teamNames[myTeamArray[0]];
		UIteamLogo.GetComponent<Image>().sprite = teamLogo[myTeamArray[0]];
		PlayerPrefs.SetInt("S" + saveSlot.ToString("d") + "playerTeam", 999);
	}

	void OnToSplash() {
		Application.LoadLevel("splash");
	}
}
