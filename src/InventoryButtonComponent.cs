using UnityEngine;

public class InventoryButtonComponent : MonoBehaviour 
{
	public GameObject textContent;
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
		int itemsOwned = 0;
		// Skips the last gear item, the potion; the label's total of 8 assumes 9 gear items.
		for (int i = 0; i < BigData._seasonManager.GetComponent<SeasonManager>().gearItem.Length - 1; i ++) { // don't include the potion as a legit item
			if (BigData._seasonManager.GetComponent<SeasonManager>().gearItem[i].owned) {
				itemsOwned ++;
			}
		}
		textContent.GetComponent<UnityEngine.UI.Text>().text = "Inventory\n" + itemsOwned.ToString("d") + " / 8";
	}
}
