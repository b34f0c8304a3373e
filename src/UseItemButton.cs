/*
 * Forwards itemId to the team manager's OnUseItem handler by message name.
 */
using UnityEngine;
using UnityEngine.UI;

public class UseItemButton : MonoBehaviour {

	public int itemId;

	private void Start()
	{

	}

	private void Update()
	{

	}

	private void OnUseItem()
	{
		BigData._teamManager.SendMessage("OnUseItem", itemId);
	}

}
