/*
 * Sits on an object spawned on a map tile and reacts when something enters its trigger. objectType
 * picks the reaction: 1 starts a game at a rink, 2 opens the store popup for an unowned gear item,
 * 3 opens it for the potion vendor, and 4 collects a treasure. Start first sets the rink's visitor
 * team from the player's next game, so the rink test on entry passes only at the rink hosting that
 * game. Setting MapManager.inGame pauses the map pointer and the roamers, because both check it
 * before updating.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapObjectComponent : MonoBehaviour {

	public int objectType;
	public RinkInfo rinkinfo;
	public int teamId;
	public int itemId;
	/// <summary>
	/// Index into MapManager.mapObject. MapTileManager.FindMapObject sets it only on treasure
	/// chests, and type 4 depends on it.
	/// </summary>
	public int treasureId;

	// Use this for initialization
	void Start () {

		OnGetVisitorTeam();

	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider playerMapObject) {

		// Roamers never trigger anything. For rinks, any other collider must carry
		// PlayerMapManager, because its nextGame is read directly.
		if (playerMapObject.gameObject.tag != "monsterRoamer") {
								
			// Both teams must match the player's next game. A rink whose visitor was set to 9999
			// by OnGetVisitorTeam fails here.
			if (objectType == 1 && playerMapObject.GetComponent<PlayerMapManager>().nextGame.homeTeam == rinkinfo.homeTeam && playerMapObject.GetComponent<PlayerMapManager>().nextGame.visitorTeam == rinkinfo.visitorTeam) {
				
				BigData._mapManager.GetComponent<MapManager>().inGame = true;
				
				BigData._camera.GetComponent<SpawnPrefab>().rinkinfo = rinkinfo;
				BigData._camera.GetComponent<SpawnPrefab>().rinkinfo.visitorTeam = playerMapObject.GetComponent<PlayerMapManager>().nextGame.visitorTeam;
				BigData._camera.GetComponent<SpawnPrefab>().rinkinfo.homeTeam = playerMapObject.GetComponent<PlayerMapManager>().nextGame.homeTeam;
				
				// playersTeam is "visitor" when the season's player team is this rink's visitor
				// team, and "home" otherwise.
				if (BigData._seasonManager.GetComponent<SeasonManager>().playerTeam == rinkinfo.visitorTeam) {
					BigData._camera.GetComponent<SpawnPrefab>().rinkinfo.playersTeam = "visitor";
				}
				else {
					BigData._camera.GetComponent<SpawnPrefab>().rinkinfo.playersTeam = "home";
				}
				
				// Resets SpawnPrefab's stuffIsSpawned flag. DeactivateRoamers goes through
				// SendMessage, which calls a method of that name on any component of the map
				// manager.
				BigData._camera.GetComponent<SpawnPrefab>().stuffIsSpawned = false;
				BigData._mapManager.SendMessage("DeactivateRoamers");
			}
			
			// Nothing happens for owned gear, so a merchant opens only while its item is still
			// unowned.
			if (objectType == 2 && !BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].owned) {
				
				BigData._mapManager.GetComponent<MapManager>().inGame = true;
				
				BigData._storePopup.SetActive(true);
				BigData._storePopup.GetComponent<StorePopupComponent>().itemId = itemId;
				
				// The title is team[teamId].name plus " Merchant". The buy button shows the cost
				// with BUY on a second line; a cost of 120 reads "120 GOLD\nBUY".
				BigData._storePopup.GetComponent<StorePopupComponent>().storeName.GetComponent<Text>().text = BigData._teamManager.GetComponent<TeamManager>().team[teamId].name + " Merchant";
				BigData._storePopup.GetComponent<StorePopupComponent>().itemIcon.GetComponent<Image>().sprite = BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].stateOn;
				BigData._storePopup.GetComponent<StorePopupComponent>().itemLore.GetComponent<Text>().text = "FOR SALE\n" + BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].name;
				BigData._storePopup.GetComponent<StorePopupComponent>().itemLore.GetComponent<Text>().text += "\n\n" +  BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].lore;
				BigData._storePopup.GetComponent<StorePopupComponent>().itemDesc.GetComponent<Text>().text = "\n" + BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].desc;
				BigData._storePopup.GetComponent<StorePopupComponent>().buyButton.GetComponent<Text>().text = BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].cost.ToString() + " GOLD" + "\nBUY";
			}
			
			// Unlike gear there is no ownership test, so the vendor opens on every entry.
			if (objectType == 3) {
				
				BigData._mapManager.GetComponent<MapManager>().inGame = true;
				
				BigData._storePopup.SetActive(true);
				BigData._storePopup.GetComponent<StorePopupComponent>().itemId = itemId;
				
				BigData._storePopup.GetComponent<StorePopupComponent>().storeName.GetComponent<Text>().text = "Potion Vendor";
				BigData._storePopup.GetComponent<StorePopupComponent>().itemIcon.GetComponent<Image>().sprite = BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].stateOn;
				BigData._storePopup.GetComponent<StorePopupComponent>().itemLore.GetComponent<Text>().text = "FOR SALE\n" + BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].name;
				BigData._storePopup.GetComponent<StorePopupComponent>().itemLore.GetComponent<Text>().text += "\n\n" +  BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].lore;
				BigData._storePopup.GetComponent<StorePopupComponent>().itemDesc.GetComponent<Text>().text = "\n" + BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].desc;
				BigData._storePopup.GetComponent<StorePopupComponent>().buyButton.GetComponent<Text>().text = BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].cost.ToString() + " GOLD" + "\nBUY";
			}
			
			if (objectType == 4) {
			
				// Clearing the prefab slot stops MapTileManager.FindMapObject from spawning the
				// chest again, and makes MapPointerManager skip this entry. Destroy removes the
				// instance at the end of the frame.
				BigData._mapManager.GetComponent<MapManager>().mapObject[treasureId].mapObject = null;
				BigData._mapManager.SendMessage("OnFindTreasure");
				Destroy(gameObject);
			}

		}
		
	}
	
	/// <summary>
	/// Only rinks are changed. If this rink's home team hosts the player's next game, its visitor
	/// becomes that game's visitor. Otherwise the visitor becomes 9999, so the rink test in
	/// OnTriggerEnter passes only if the next game's visitor is also 9999.
	/// </summary>
	void OnGetVisitorTeam () {
		
		if (objectType == 1) {
			if (BigData._mapManager.GetComponent<MapManager>().playerMapObject.GetComponent<PlayerMapManager>().nextGame.homeTeam == rinkinfo.homeTeam) {
				rinkinfo.visitorTeam = BigData._mapManager.GetComponent<MapManager>().playerMapObject.GetComponent<PlayerMapManager>().nextGame.visitorTeam;
			}
			else {
				rinkinfo.visitorTeam = 9999;
			}
		}
		
	}
	
}
