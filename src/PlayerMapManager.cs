/*
 * Drives the player's map avatar. It plays one-shot sounds on request, shows a team health bar,
 * and starts a monster encounter on touching a roaming monster. The bar is first drawn on the
 * first Update from the summed current and maximum health of the season's player team, and it is
 * hidden while the team is at full health.
 */
using UnityEngine;

public class PlayerMapManager : MonoBehaviour {
	public int playerTeam;
	public GameInfo nextGame;
	public GameObject spriteObject;


	public AudioClip audioStoreSound;
	public AudioClip audioPotionSound;
	public AudioClip audioCoinsSound;

	public GameObject hpBarBg;
	public GameObject hpBarBar;
	private bool hpBarUpdated;

	void Start () {	}

	void Update () {
		// This runs only once, because the flag is never cleared; later refreshes need an
		// OnUpdateHPBar message.
		if(!hpBarUpdated) {
			hpBarUpdated = true;
			OnUpdateHPBar();
		}
	}

	void OnPlayStoreSound() {
		GetComponent<AudioSource>().PlayOneShot(audioStoreSound);
	}

	void OnPlayPotionSound() {
		GetComponent<AudioSource>().PlayOneShot(audioPotionSound);
	}

	void OnPlayCoinsSound() {
		// Halves the source volume for the coins clip, then doubles it back afterwards.
		GetComponent<AudioSource>().volume /= 2;
		GetComponent<AudioSource>().PlayOneShot(audioCoinsSound);
		GetComponent<AudioSource>().volume *= 2;
	}

	void OnUpdateHPBar() {
		int[] HP = new int[2];
		HP = GetTotalTeamHealth();
		// HP[0] holds summed current health and HP[1] holds summed maximum health. For 30 of 40,
		// the bar is shown and both values go to the bar object.
		if (HP[0] == HP[1]) {
			hpBarBg.SetActive(false);
		} else {
			hpBarBg.SetActive(true);
			hpBarBar.SendMessage("OnUpdateHPBar", HP);
		}
	}

	int[] GetTotalTeamHealth() {
		int playerTeam = BigData._seasonManager.GetComponent<SeasonManager>().playerTeam;
		int[] myHPArray = new int[2];
		// Only the first nbrPlayersPerTeam roster entries are counted.
		for (int i=0; i < BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam; i++) {
			myHPArray[0] += BigData._teamManager.GetComponent<TeamManager>().team[playerTeam].roster[i].statHealth;
			myHPArray[1] += BigData._teamManager.GetComponent<TeamManager>().team[playerTeam].roster[i].statMaxHealth;
		}
		return myHPArray;
	}

	void OnTriggerEnter(Collider mapObject) {
		// An encounter starts only when the map is not already in a game, so repeated touches
		// during an encounter are ignored.
		if (mapObject.gameObject.tag == "monsterRoamer" && !BigData._mapManager.GetComponent<MapManager>().inGame) {
			BigData._mapManager.SendMessage("OnStartMonsterEncounter");
		}
	}
}
