/*
 * Fills the shared info popup with the name, lore, sprite and description of gear item itemId when
 * OnOpenInfoPopup runs.
 */
using UnityEngine;

public class ItemInfoButton : MonoBehaviour 
{
	public int itemId;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnOpenInfoPopup ()
	{
		// The popup is activated before its fields are written. The lore text stacks the name and
		// the lore with blank lines between them.
		BigData._infoPopup.SetActive(true);
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupLore.GetComponent<UnityEngine.UI.Text>().text = "\n" + BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].name;
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupLore.GetComponent<UnityEngine.UI.Text>().text += "\n\n" + BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].lore;
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupImage.GetComponent<UnityEngine.UI.Image>().sprite = BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].stateOn;
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupDesc.GetComponent<UnityEngine.UI.Text>().text = "\n" + BigData._seasonManager.GetComponent<SeasonManager>().gearItem[itemId].desc;
		// The health bar is hidden whenever an item is shown.
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupHpBarBg.SetActive(false);
		// Only item 8, whose quantity ItemPopupComponent shows, gets the use button.
		if (itemId == 8) {
			BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupUseButton.SetActive(true);
		} else {
			BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupUseButton.SetActive(false);
		}
	}
}
