/*
 * When its info popup is opened, fills the shared info panel with this slot's image, lore and
 * description. It also records the slot's team as the player team for the active save slot in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamSlotManager : MonoBehaviour {
	public int team;
	public string lore;
	public string desc;
	public GameObject infoPanel;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnInitInfoPopup(){
		infoPanel.GetComponent<InfoPopupComponent>().infoPopupImage.GetComponent<Image>().sprite = GetComponent<Image>().sprite;
		infoPanel.GetComponent<InfoPopupComponent>().infoPopupLore.GetComponent<Text>().text = "\n" + lore;
		infoPanel.GetComponent<InfoPopupComponent>().infoPopupDesc.GetComponent<Text>().text = "\n" + desc;
		int slotID = PlayerPrefs.GetInt("ActiveSlot");
		PlayerPrefs.SetInt("S" + slotID.ToString("d") + "playerTeam", team);
	}
	
}
