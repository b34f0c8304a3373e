/*
 * Backs one row of the team list. The row destroys itself when disabled. Clicking it opens the
 * shared info popup with the name, lore, description and small logo of the team whose abbreviation
 * matches the row's name text.
 */
using UnityEngine;

public class UIListItemComponent : MonoBehaviour {
	public GameObject textPosition;
	public GameObject textName;
	public GameObject teamLogo;
	public GameObject textGames;
	public GameObject textWin;
	public GameObject textLoss;
	public GameObject textTie;
	public GameObject textPts;

	void Start () {
	
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Rows are destroyed rather than hidden, so the list has to be rebuilt when it is shown again.
	/// </summary>
	void OnDisable(){
		Destroy(gameObject);
	}

	void OnOpenInfoPopup(){
		BigData._UISound.SendMessage("OnPlayButtonClick");
		BigData._infoPopup.SetActive(true);
		for(int i = 0; i < BigData._teamManager.GetComponent<TeamManager>().team.Length; i++){
			// With no match, the popup opens showing whatever it last displayed; with several
			// matches, the last one wins.
			if(textName.GetComponent<UnityEngine.UI.Text>().text == BigData._teamManager.GetComponent<TeamManager>().team[i].abbreviation){
				BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupLore.GetComponent<UnityEngine.UI.Text>().text = 
					"\n" + BigData._teamManager.GetComponent<TeamManager>().team[i].name + "\n\n" + BigData._teamManager.GetComponent<TeamManager>().team[i].lore;	
				BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupDesc.GetComponent<UnityEngine.UI.Text>().text = 
					"\n" + BigData._teamManager.GetComponent<TeamManager>().team[i].desc;
				BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupImage.GetComponent<UnityEngine.UI.Image>().sprite = BigData._teamManager.GetComponent<TeamManager>().team[i].logoSmall;
				BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupHpBarBg.SetActive(false);
				BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupUseButton.SetActive(false);
			}
		}
	}

}
