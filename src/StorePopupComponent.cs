/*
 * Handles a store purchase of gear item itemId. With enough gold it charges the cost, marks
 * one-time gear owned or adds one to a usable item's quantity, saves the items and the profile,
 * and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class StorePopupComponent : MonoBehaviour {
	
	public GameObject storeName;
	public GameObject itemIcon;
	public GameObject itemLore;
	public GameObject itemDesc;
	public GameObject buyButton;
	
	public int itemId;

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnBuyItem(){
		
		// With too little gold nothing happens and the popup stays open.
		if(BigData._seasonManager.GetComponent<SeasonManager>().playerGold>=BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].cost){
			
			BigData._seasonManager.GetComponent<SeasonManager>().playerGold-=BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].cost;
			BigData._mapManager.GetComponent<MapManager>().UICoinCounter.SendMessage("OnStartCounter");
		
			BigData._mapManager.GetComponent<MapManager>().playerMapObject.SendMessage("OnPlayStoreSound");
		
			if(!BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].usable){
				BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].owned = true;
				// Once item 1 is owned, the map also recomputes tile move speeds.
				if(itemId==1)BigData._mapManager.SendMessage("OnUpdateTileMoveSpeeds");
			}else{
				BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].quantity++;
			}
		
			BigData._bigData.SendMessage("OnSaveItems");
			BigData._bigData.SendMessage("OnSavePlayerProfile");
		
			BigData._mapManager.SendMessage("OnSetInGameFalse");
			
			BigData._storePopup.SetActive(false);
			
		}
		
	}
	
}
