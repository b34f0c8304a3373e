/*
 * Holds the info popup's image, text, health bar and use button objects. OnCancelCreate deletes
 * the active slot's team key, for example "S2playerTeam" for slot 2.
 */
using UnityEngine;

public class InfoPopupComponent : MonoBehaviour 
{
	public GameObject infoPopupImage;
	public GameObject infoPopupLore;
	public GameObject infoPopupDesc;
	public GameObject infoPopupHpBarBg;
	public GameObject infoPopupHpBarMeter;
	public GameObject infoPopupHpBarAmount;
	public GameObject infoPopupUseButton;
	
	void OnCancelCreate () 
	{
		int slot = PlayerPrefs.GetInt("ActiveSlot");
		PlayerPrefs.DeleteKey("S" + slot.ToString("d") + "playerTeam");
	}
}
