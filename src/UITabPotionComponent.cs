/*
 * Shows the quantity of gear item 8 from SeasonManager. The text is refreshed once on the first
 * frame, and again on the frame after each OnSetQtyUpdated call.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITabPotionComponent : MonoBehaviour {

	public GameObject qty;
	private bool qtyUpdated = false;

	private void Start()
	{

	}

	private void Update()
	{
		if(!qtyUpdated)
		{
			qtyUpdated = true;
			OnUpdatePotionQty();
		}
	}

	private void OnUpdatePotionQty()
	{
		qty.GetComponent<Text>().text = BigData._seasonManager.GetComponent<SeasonManager>().gearItem[8].quantity.ToString("d");
	}

	private void OnSetQtyUpdated()
	{
		qtyUpdated = false;
	}
}
