/*
 * Builds a ranked list of player rows under a container object, either for every team or for one
 * team, using roster data from TeamManager and season stats from SeasonManager. Each On- handler
 * first destroys the rows of the previous build, then calls PopulatePlayerList. That method
 * gathers PlayerStats, sorts them in descending order by points or by knockouts, and instantiates
 * one UIPanelItem per player. The team shown last is kept in currentTeamId so the sort handlers
 * can rebuild the same list in a different order, and childrenPanels holds the rows the next
 * rebuild destroys.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIPanelPlayerComponent : MonoBehaviour {

	public GameObject UIPanelItem;
	public GameObject UIDropZone;
	
	/// <summary>
	/// Rows created by the latest build. The array is replaced on every build, so
	/// DestroyChildrenPanels must run first or the old rows stay under the container with nothing
	/// left referencing them.
	/// </summary>
	private GameObject[] childrenPanels;

	/// <summary>
	/// Team index shown by the last build, or 999 for all teams. OnSortByPoints and OnSortByKOs
	/// reuse it.
	/// </summary>
	private int currentTeamId;

	private void Start()
	{

	}

	private void Update()
	{

	}

	/// <summary>
	/// Fills the list for teamId, where 999 means every team. Players are sorted by knockouts when
	/// byStat is exactly "KO", and by goals plus assists for any other value, including the empty
	/// string. The position text is the 1-based rank after sorting.
	/// </summary>
	private void PopulatePlayerList(int teamId, string byStat)
	{
		currentTeamId = teamId;

		int numberOfPlayers;
		int numberPerTeam;
		PlayerStats[] ps;
		int[] pointsOfPlayers;
		int[] koOfPlayers;
		int i = 0;
		GameObject item;
		float percentage;
		int k;

		// The value 999 selects the league-wide list: players are laid out team by team in one
		// flat array of size team count times players per team.
		if(teamId == 999)
		{
			numberOfPlayers = BigData._teamManager.GetComponent<TeamManager>().team.Length * BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam;
			numberPerTeam = BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam;
			ps = new PlayerStats[numberOfPlayers];
			pointsOfPlayers = new int[numberOfPlayers];
			koOfPlayers = new int[numberOfPlayers];
			
			childrenPanels = new GameObject[numberOfPlayers];
			
			for(int j=0; j < numberOfPlayers; j++)
			{
				ps[j] = new PlayerStats();
				
				// Entry j belongs to team floor(j / numberPerTeam), and i is its roster slot
				// within that team. With 5 players per team, j = 7 gives team 1, slot 2.
				ps[j].name = BigData._teamManager.GetComponent<TeamManager>().team[Mathf.FloorToInt((float)j/(float)numberPerTeam)].roster[i].position + " " + BigData._teamManager.GetComponent<TeamManager>().team[Mathf.FloorToInt((float)j/(float)numberPerTeam)].roster[i].name;
				ps[j].uniform = BigData._teamManager.GetComponent<TeamManager>().team[Mathf.FloorToInt((float)j/(float)numberPerTeam)].uniform;
				
				ps[j].goals = BigData._seasonManager.GetComponent<SeasonManager>().teamStats[Mathf.FloorToInt((float)j/(float)numberPerTeam)].playerStats[i].goals;
				ps[j].assists = BigData._seasonManager.GetComponent<SeasonManager>().teamStats[Mathf.FloorToInt((float)j/(float)numberPerTeam)].playerStats[i].assists;
				ps[j].hits = BigData._seasonManager.GetComponent<SeasonManager>().teamStats[Mathf.FloorToInt((float)j/(float)numberPerTeam)].playerStats[i].hits;
				ps[j].knockouts = BigData._seasonManager.GetComponent<SeasonManager>().teamStats[Mathf.FloorToInt((float)j/(float)numberPerTeam)].playerStats[i].knockouts;

				ps[j].team = Mathf.FloorToInt((float)j/(float)numberPerTeam);
				ps[j].id = i;

				pointsOfPlayers[j] = ps[j].goals + ps[j].assists;
				koOfPlayers[j] = ps[j].knockouts;

				// i restarts at 0 each time a team's block of numberPerTeam entries ends, which
				// keeps it in step with j.
				i++;
				if(i >= numberPerTeam)
				{
					i = 0;
				}
			}

			// Array.Sort orders ps ascending by the matching key array, and reversing ps then puts
			// the highest value at rank 1. The sort is not stable, so players with equal keys can
			// come out in any order.
			if(byStat == "KO")
			{
				Array.Sort(koOfPlayers, ps);
				Array.Reverse(pointsOfPlayers);
				Array.Reverse(ps);
			}else{
				Array.Sort(pointsOfPlayers, ps);
				Array.Reverse(pointsOfPlayers);
				Array.Reverse(ps);
			}

			for(k=0; k < numberOfPlayers; k++)
			{
				// SetParent with worldPositionStays false keeps the prefab's local position,
				// rotation and scale relative to the container.
				item = Instantiate(UIPanelItem, Vector3.zero, Quaternion.identity) as GameObject;
				item.transform.SetParent(UIDropZone.transform, false);
				
				item.GetComponent<UIListItemComponentPlayer>().textPosition.GetComponent<Text>().text = (k+1).ToString("d");
				item.GetComponent<UIListItemComponentPlayer>().teamUniform.GetComponent<Image>().sprite = ps[k].uniform;
				item.GetComponent<UIListItemComponentPlayer>().textName.GetComponent<Text>().text = ps[k].name;
				item.GetComponent<UIListItemComponentPlayer>().textGoal.GetComponent<Text>().text = "G\n" + ps[k].goals.ToString("d");
				item.GetComponent<UIListItemComponentPlayer>().textAssist.GetComponent<Text>().text = "A\n" + ps[k].assists.ToString("d");
				item.GetComponent<UIListItemComponentPlayer>().textHit.GetComponent<Text>().text = "Hit\n" + ps[k].hits.ToString("d");
				item.GetComponent<UIListItemComponentPlayer>().textKO.GetComponent<Text>().text = "KO\n" + ps[k].knockouts.ToString("d");
				item.GetComponent<UIListItemComponentPlayer>().textPts.GetComponent<Text>().text = "Pts\n" + (ps[k].goals + ps[k].assists).ToString("d");
				item.GetComponent<UIListItemComponentPlayer>().team = ps[k].team;
				item.GetComponent<UIListItemComponentPlayer>().id = ps[k].id;

				// At full health the bar background is hidden. Otherwise the meter's right anchor
				// is set to the health fraction, floored at 0.1 so a nearly empty bar stays
				// visible: 3 of 40 health gives 0.075, which is shown as 0.1.
				if(BigData._teamManager.GetComponent<TeamManager>().team[ps[k].team].roster[ps[k].id].statHealth == BigData._teamManager.GetComponent<TeamManager>().team[ps[k].team].roster[ps[k].id].statMaxHealth)
				{
					item.GetComponent<UIListItemComponentPlayer>().hpBarBg.SetActive(false);
				}else{
					percentage = (float)BigData._teamManager.GetComponent<TeamManager>().team[ps[k].team].roster[ps[k].id].statHealth/(float)BigData._teamManager.GetComponent<TeamManager>().team[ps[k].team].roster[ps[k].id].statMaxHealth;
					if(percentage < 0.1f){
						percentage = 0.1f;					
					}
					item.GetComponent<UIListItemComponentPlayer>().hpBarMeter.GetComponent<RectTransform>().anchorMax = new Vector2(percentage, 1);
				}

				childrenPanels[k] = item;
			}
		}else{
			numberPerTeam = BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam;
			ps = new PlayerStats[numberPerTeam];
			pointsOfPlayers = new int[numberPerTeam];
			koOfPlayers = new int[numberPerTeam];
			
			childrenPanels = new GameObject[numberPerTeam];
			
			for(int j=0; j < numberPerTeam; j++)
			{
				ps[j] = new PlayerStats();
				
				ps[j].name = BigData._teamManager.GetComponent<TeamManager>().team[teamId].roster[j].position + " " + BigData._teamManager.GetComponent<TeamManager>().team[teamId].roster[j].name;
				ps[j].uniform = BigData._teamManager.GetComponent<TeamManager>().team[teamId].uniform;

				ps[j].goals = BigData._seasonManager.GetComponent<SeasonManager>().teamStats[teamId].playerStats[j].goals;
				ps[j].assists = BigData._seasonManager.GetComponent<SeasonManager>().teamStats[teamId].playerStats[j].assists;
				ps[j].hits = BigData._seasonManager.GetComponent<SeasonManager>().teamStats[teamId].playerStats[j].hits;
				ps[j].knockouts = BigData._seasonManager.GetComponent<SeasonManager>().teamStats[teamId].playerStats[j].knockouts;

				ps[j].team = teamId;
				ps[j].id = j;

				pointsOfPlayers[j] = ps[j].goals + ps[j].assists;
				koOfPlayers[j] = ps[j].knockouts;
			}

			if(byStat == "KO")
			{
				Array.Sort(koOfPlayers, ps);
				Array.Reverse(pointsOfPlayers);
				Array.Reverse(ps);
			}else{
				Array.Sort(pointsOfPlayers, ps);
				Array.Reverse(pointsOfPlayers);
				Array.Reverse(ps);
			}

			for(k=0; k < numberPerTeam; k++)
			{
				item = Instantiate(UIPanelItem, Vector3.zero, Quaternion.identity) as GameObject;
				item.transform.SetParent(UIDropZone.transform, false);
				
				item.GetComponent<UIListItemComponentPlayer>().textPosition.GetComponent<Text>().text = (k+1).ToString("d");
				item.GetComponent<UIListItemComponentPlayer>().teamUniform.GetComponent<Image>().sprite = ps[k].uniform;
				item.GetComponent<UIListItemComponentPlayer>().textName.GetComponent<Text>().text = ps[k].name;
				item.GetComponent<UIListItemComponentPlayer>().textGoal.GetComponent<Text>().text = "G\n" + ps[k].goals.ToString("d");
				item.GetComponent<UIListItemComponentPlayer>().textAssist.GetComponent<Text>().text = "A\n" + ps[k].assists.ToString("d");
				item.GetComponent<UIListItemComponentPlayer>().textHit.GetComponent<Text>().text = "Hit\n" + ps[k].hits.ToString("d");
				item.GetComponent<UIListItemComponentPlayer>().textKO.GetComponent<Text>().text = "KO\n" + ps[k].knockouts.ToString("d");
				item.GetComponent<UIListItemComponentPlayer>().textPts.GetComponent<Text>().text = "Pts\n" + (ps[k].goals + ps[k].assists).ToString("d");
				item.GetComponent<UIListItemComponentPlayer>().team = ps[k].team;
				item.GetComponent<UIListItemComponentPlayer>().id = ps[k].id;
				
				childrenPanels[k] = item;

				if(BigData._teamManager.GetComponent<TeamManager>().team[ps[k].team].roster[ps[k].id].statHealth == BigData._teamManager.GetComponent<TeamManager>().team[ps[k].team].roster[ps[k].id].statMaxHealth)
				{
					item.GetComponent<UIListItemComponentPlayer>().hpBarBg.SetActive(false);
				}else{
					percentage = (float)BigData._teamManager.GetComponent<TeamManager>().team[ps[k].team].roster[ps[k].id].statHealth/(float)BigData._teamManager.GetComponent<TeamManager>().team[ps[k].team].roster[ps[k].id].statMaxHealth;
					if(percentage < 0.1f){
						percentage = 0.1f;					
					}
					item.GetComponent<UIListItemComponentPlayer>().hpBarMeter.GetComponent<RectTransform>().anchorMax = new Vector2(percentage, 1);
					// The meter colour is set here only in the single-team list; in the all-teams
					// list the meter keeps the prefab's colour.
					item.GetComponent<UIListItemComponentPlayer>().hpBarMeter.GetComponent<Image>().color = Color.green;
				}
			}
		}	
	}

	/// <summary>
	/// Rebuilds the league-wide list; the empty byStat falls through to points order.
	/// </summary>
	private void OnPopulateDefault()
	{
		DestroyChildrenPanels();
		PopulatePlayerList(999, string.Empty);
	}

	/// <summary>
	/// Rebuilds the list for the team index held in SeasonManager.playerTeam.
	/// </summary>
	private void OnPopulatePlayer()
	{
		DestroyChildrenPanels();
		PopulatePlayerList(BigData._seasonManager.GetComponent<SeasonManager>().playerTeam, string.Empty);
	}
	
	/// <summary>
	/// Destroy is deferred to the end of the frame, so the old rows briefly exist alongside the new
	/// ones built in the same call. This does nothing before the first build, while childrenPanels
	/// is still null.
	/// </summary>
	private void DestroyChildrenPanels()
	{
		if(childrenPanels != null)
		{
			for(int i=0; i < childrenPanels.Length; i++)
			{
				Destroy(childrenPanels[i].gameObject);
			}
		}
	}

	/// <summary>
	/// Both sort handlers reuse currentTeamId, so they rebuild whichever list was shown last,
	/// whether all teams or one team.
	/// </summary>
	private void OnSortByPoints()
	{
		DestroyChildrenPanels();
		PopulatePlayerList(currentTeamId, "points");
	}

	private void OnSortByKOs()
	{
		DestroyChildrenPanels();
		PopulatePlayerList(currentTeamId, "KO");
	}

}
