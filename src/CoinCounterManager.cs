/*
 * Counts a displayed coin total upward by tickQuantity every tickDelay seconds once started,
 * stopping at SeasonManager.playerGold and playing a coin sound through the player map object on
 * each tick.
 */
using UnityEngine;

public class CoinCounterManager : MonoBehaviour {

	public int currentCoin;
	public float tickDelay;
	public int tickQuantity;
	private float tickTimer;

	private bool ticking;

	void Start () {

	}
	
	void Update () {
		if(ticking) {
			tickTimer += Time.deltaTime;
			if(tickTimer > tickDelay) {
				tickTimer = 0f;
				currentCoin += tickQuantity;
				// With current 90, quantity 25 and gold 100, the count clamps to 100 and ticking
				// stops; that last tick still shows and sounds.
				if(currentCoin > BigData._seasonManager.GetComponent<SeasonManager>().playerGold) {
					currentCoin = BigData._seasonManager.GetComponent<SeasonManager>().playerGold;
					ticking = false;
				}
				GetComponent<UnityEngine.UI.Text>().text = currentCoin.ToString("d");
				BigData._mapManager.GetComponent<MapManager>().playerMapObject.SendMessage("OnPlayCoinsSound");
			}
		}
	}

	void OnStartCounter () {
		ticking = true;
	}

	/// <summary>
	/// Sets the shown total directly and halts any counting in progress.
	/// </summary>
	void OnSet (int coins) {
		currentCoin = coins;
		GetComponent<UnityEngine.UI.Text>().text = currentCoin.ToString("d");
		ticking = false;
	}

}
