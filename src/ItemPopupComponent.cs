/*
 * Refreshes the item buttons on enable. Owned gear shows its stateOn sprite in white, unowned gear
 * its stateOff sprite tinted disabledColor, and then the item 8 quantity label is updated.
 */
using UnityEngine;

public class ItemPopupComponent : MonoBehaviour 
{
	public GameObject[] itemButtons;
	public Color disabledColor;
	public GameObject potionQty;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnEnable () 
	{
		// itemButtons needs at least as many entries as gearItem, in the same order.
		for (int i = 0; i < BigData._seasonManager.GetComponent<SeasonManager>().gearItem.Length; i++) {
			if (BigData._seasonManager.GetComponent<SeasonManager>().gearItem[i].owned) {
				itemButtons[i].GetComponent<UnityEngine.UI.Image>().sprite = BigData._seasonManager.GetComponent<SeasonManager>().gearItem[i].stateOn;
				itemButtons[i].GetComponent<UnityEngine.UI.Image>().color = Color.white;
			} else {
				itemButtons[i].GetComponent<UnityEngine.UI.Image>().sprite = BigData._seasonManager.GetComponent<SeasonManager>().gearItem[i].stateOff;
				itemButtons[i].GetComponent<UnityEngine.UI.Image>().color = disabledColor;
			}
		}
		OnUpdatePotionButton ();
	}
	
	void OnUpdatePotionButton ()
	{
    potionQty.GetComponent<UnityEngine.UI.Text>().text = BigData._seasonManager.GetComponent<SeasonManager>().gearItem[8].quantity.ToString("d");
    // This runs after the ownership pass, so a quantity of 0 greys button 8 even when the item is
    // owned.
    if (BigData._seasonManager.GetComponent<SeasonManager>().gearItem[8].quantity == 0) {
      itemButtons[8].GetComponent<UnityEngine.UI.Image>().sprite = BigData._seasonManager.GetComponent<SeasonManager>().gearItem[8].stateOff;
			itemButtons[8].GetComponent<UnityEngine.UI.Image>().color = disabledColor;
    }
	}
}
