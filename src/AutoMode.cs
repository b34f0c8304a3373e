/*
 * Toggles auto play from a UI button. Switching on stores "auto" as the rink's playersTeam, swaps
 * the button sprite and deselects any selected player; switching off restores the cached team.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoMode : MonoBehaviour 
{
	public Sprite[] autoSprites;
	public GameObject autoButton;

	bool autoMode;
	string playerTeam;

	void Start () 
	{
		autoMode = false;
		// The team is cached once here, so turning auto off hands control back to this side.
		playerTeam = BigData._rink.GetComponent<RinkManager>().rinkinfo.playersTeam;
	}
	

	void OnToggleAuto()
	{
		if (autoMode)
		{
			BigData._rink.GetComponent<RinkManager>().rinkinfo.playersTeam = playerTeam;
			autoButton.GetComponent<Image>().sprite = autoSprites[0];
			autoMode = false;
		}
		else
		{
			BigData._rink.GetComponent<RinkManager>().rinkinfo.playersTeam = "auto";
			autoButton.GetComponent<Image>().sprite = autoSprites[1];
			if (BigData._grid.GetComponent<GridManager>().selectedPlayer != null)
			{
				BigData._grid.GetComponent<GridManager>().selectedPlayer.SendMessage("OnDeselect", true);
			}
			autoMode = true;
		}
		BigData._UISound.SendMessage("OnPlayButtonClick");


	}
}
