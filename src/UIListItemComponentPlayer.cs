/*
 * Backs one row of the player list, identified by team and roster index, and destroys itself when
 * disabled. Clicking it fills the shared info popup with the player's name, number and position,
 * season stats from SeasonManager and the team uniform sprite. It also shows ratings scaled
 * against the best team modifiers and a health bar, and hides the use button.
 */
using UnityEngine;

public class UIListItemComponentPlayer : MonoBehaviour {
	public GameObject textPosition;
	public GameObject textName;
	public GameObject teamUniform;
	public GameObject textGoal;
	public GameObject textAssist;
	public GameObject textPts;
	public GameObject textHit;
	public GameObject textKO;
	public GameObject hpBarBg;
	public GameObject hpBarMeter;

	/// <summary>
	/// Index into both TeamManager.team and SeasonManager.teamStats.
	/// </summary>
	public int team;
	/// <summary>
	/// Index into that team's roster and its playerStats.
	/// </summary>
	public int id;

	void Start () {
	
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Destroyed on disable like team rows, so the list is rebuilt each time it is shown.
	/// </summary>
	void OnDisable(){
		Destroy(gameObject);
	}

	void OnOpenInfoPopup(){
		BigData._UISound.SendMessage("OnPlayButtonClick");
		BigData._infoPopup.SetActive(true);

		// The lore text is replaced here, then extended line by line below.
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupLore.GetComponent<UnityEngine.UI.Text>().text = 
			"\n" + BigData._teamManager.GetComponent<TeamManager>().team[team].roster[id].name;
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupLore.GetComponent<UnityEngine.UI.Text>().text += 
			"\n#" + BigData._teamManager.GetComponent<TeamManager>().team[team].roster[id].number.ToString("d");
		// Position letters set by TeamManager map to full names; any other letter adds nothing.
		switch(BigData._teamManager.GetComponent<TeamManager>().team[team].roster[id].position){
			case "B":
				BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupLore.GetComponent<UnityEngine.UI.Text>().text += " - Blocker";
				break;
			case "P":
				BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupLore.GetComponent<UnityEngine.UI.Text>().text += " - Passer";
				break;
			case "R":
				BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupLore.GetComponent<UnityEngine.UI.Text>().text += " - Runner";
				break;
		}
		// Games played counts the team's win, loss and tie totals, not the player's own
		// appearances.
		int gamesPlayed = BigData._seasonManager.GetComponent<SeasonManager>().teamStats[team].win + BigData._seasonManager.GetComponent<SeasonManager>().teamStats[team].loss + BigData._seasonManager.GetComponent<SeasonManager>().teamStats[team].tie;
		int pointsTotal = BigData._seasonManager.GetComponent<SeasonManager>().teamStats[team].playerStats[id].goals + BigData._seasonManager.GetComponent<SeasonManager>().teamStats[team].playerStats[id].assists;
		// A team with no games shows 0 PPG instead of dividing by zero; 6 points over 4 games
		// gives 1.50.
		float ppg = gamesPlayed > 0 ? (float)pointsTotal / (float)gamesPlayed : 0f;
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupLore.GetComponent<UnityEngine.UI.Text>().text += 
			"\n\n" + gamesPlayed.ToString("d") + " Games Played";
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupLore.GetComponent<UnityEngine.UI.Text>().text += 
			"\n" + BigData._seasonManager.GetComponent<SeasonManager>().teamStats[team].playerStats[id].goals.ToString("d") + " Goals";
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupLore.GetComponent<UnityEngine.UI.Text>().text += 
			"\n" + BigData._seasonManager.GetComponent<SeasonManager>().teamStats[team].playerStats[id].assists.ToString("d") + " Assists";
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupLore.GetComponent<UnityEngine.UI.Text>().text += 
			"\n" + pointsTotal.ToString("d") + " Points";
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupLore.GetComponent<UnityEngine.UI.Text>().text += 
			"\n" + BigData._seasonManager.GetComponent<SeasonManager>().teamStats[team].playerStats[id].hits.ToString("d") + " Hits";
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupLore.GetComponent<UnityEngine.UI.Text>().text += 
			"\n" + BigData._seasonManager.GetComponent<SeasonManager>().teamStats[team].playerStats[id].knockouts.ToString("d") + " Knockouts";
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupLore.GetComponent<UnityEngine.UI.Text>().text += 
			"\n" + ppg.ToString("f2") + " PPG";

		// The popup image reuses this row's uniform sprite.
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupImage.GetComponent<UnityEngine.UI.Image>().sprite = 
			teamUniform.GetComponent<UnityEngine.UI.Image>().sprite;

		// The highest goal and assist modifiers across all teams set the top of the rating scale.
		float potencyGoalMax = 0.0f;
		float potencyAssistMax = 0.0f;
		for(int i = 0; i < BigData._teamManager.GetComponent<TeamManager>().team.Length; i++){
			if(BigData._teamManager.GetComponent<TeamManager>().team[i].teamModifier.potencyGoal > potencyGoalMax){
				potencyGoalMax = BigData._teamManager.GetComponent<TeamManager>().team[i].teamModifier.potencyGoal;
			}
			if(BigData._teamManager.GetComponent<TeamManager>().team[i].teamModifier.potencyAssist > potencyAssistMax){
				potencyAssistMax = BigData._teamManager.GetComponent<TeamManager>().team[i].teamModifier.potencyAssist;
			}
		}
		// Potency was rolled as random times maxGoals times the team modifier, so this maps it to
		// 0–100 against the best possible team: with maxGoals 10, a top modifier of 1.5 and a
		// potency of 9, the rating is 60.
		float evasiveness = BigData._teamManager.GetComponent<TeamManager>().team[team].roster[id].potencyGoal / (BigData._teamManager.GetComponent<TeamManager>().maxGoals*potencyGoalMax) * 100;
		float passAccuracy = BigData._teamManager.GetComponent<TeamManager>().team[team].roster[id].potencyAssist / (BigData._teamManager.GetComponent<TeamManager>().maxAssists*potencyAssistMax) * 100;
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupDesc.GetComponent<UnityEngine.UI.Text>().text = "\nEvasiveness: " + evasiveness.ToString("f0");
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupDesc.GetComponent<UnityEngine.UI.Text>().text += 
			"\nPassing accuracy: " + passAccuracy.ToString("f0") + "\n";

		// The health bar, which team rows hide, is shown for players.
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupHpBarBg.SetActive(true);
		// The health fraction sets the meter's right anchor, so 45 out of 90 fills half the bar's
		// width.
		float hpRatio = (float)BigData._teamManager.GetComponent<TeamManager>().team[team].roster[id].statHealth / 
			(float)BigData._teamManager.GetComponent<TeamManager>().team[team].roster[id].statMaxHealth;
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupHpBarMeter.GetComponent<RectTransform>().anchorMax = new Vector2(hpRatio,1);
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupHpBarAmount.GetComponent<UnityEngine.UI.Text>().text = "Health: ";
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupHpBarAmount.GetComponent<UnityEngine.UI.Text>().text += 
			BigData._teamManager.GetComponent<TeamManager>().team[team].roster[id].statHealth.ToString("d");
		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupHpBarAmount.GetComponent<UnityEngine.UI.Text>().text += 
			" / " + BigData._teamManager.GetComponent<TeamManager>().team[team].roster[id].statMaxHealth.ToString("d");

		BigData._infoPopup.GetComponent<InfoPopupComponent>().infoPopupUseButton.SetActive(false);
		
	}
}
