/*
 * Builds a league standings table with one row per team in TeamManager, filled from SeasonManager
 * records and ranked by standings points. PopulateTeamList stores the rows in childrenPanels, and
 * OnPopulateDefault destroys the previous rows before building new ones.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIPanelTeamComponent : MonoBehaviour {

	public GameObject UIPanelItem;
	public GameObject UIDropZone;

	private GameObject[] childrenPanels;

	private void Start()
	{

	}

	private void Update()
	{

	}

	/// <summary>
	/// Team i in TeamManager is paired with teamStats[i] in SeasonManager, so the two arrays must
	/// be in the same order, and teamStats must be at least as long as team.
	/// </summary>
	private void PopulateTeamList()
	{
		int numberOfTeams = BigData._teamManager.GetComponent<TeamManager>().team.Length;

		TeamStats[] ts = new TeamStats[numberOfTeams];
		int[] pointsOfTeams = new int[numberOfTeams];

		childrenPanels = new GameObject[numberOfTeams];		
		
		for(int i=0; i < numberOfTeams; i++)
		{
			ts[i] = new TeamStats();
			
			ts[i].name = BigData._teamManager.GetComponent<TeamManager>().team[i].abbreviation;
			ts[i].id = BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].id;
			ts[i].win = BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].win;
			ts[i].loss = BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].loss;
			ts[i].tie = BigData._seasonManager.GetComponent<SeasonManager>().teamStats[i].tie;
			
			// Two points per win, one per tie and none per loss: 3 wins, 2 losses and 1 tie give
			// 7.
			pointsOfTeams[i] = ts[i].win*2 + ts[i].tie;
		}

		// Sorting ascending and then reversing both arrays keeps each score beside its team with
		// the top score first. Equal scores have no guaranteed order.
		Array.Sort(pointsOfTeams, ts);
		Array.Reverse(pointsOfTeams);
		Array.Reverse(ts);

		for(int j=0; j < numberOfTeams; j++)
		{
			GameObject item = Instantiate(UIPanelItem, Vector3.zero, Quaternion.identity) as GameObject;
			item.transform.SetParent(UIDropZone.transform, false);

			// Games played is derived as wins plus losses plus ties.
			int played = ts[j].win + ts[j].loss + ts[j].tie;

			item.GetComponent<UIListItemComponent>().textPosition.GetComponent<Text>().text = (j+1).ToString("d");
			// The logo is looked up by the stat record's id, not by row position, because the sort
			// has reordered the rows.
			item.GetComponent<UIListItemComponent>().teamLogo.GetComponent<Image>().sprite = BigData._teamManager.GetComponent<TeamManager>().team[ts[j].id].logo;
			item.GetComponent<UIListItemComponent>().textName.GetComponent<Text>().text = ts[j].name;
			item.GetComponent<UIListItemComponent>().textGames.GetComponent<Text>().text = "GP\n" + played.ToString("d");
			item.GetComponent<UIListItemComponent>().textWin.GetComponent<Text>().text = "W\n" + ts[j].win.ToString("d");
			item.GetComponent<UIListItemComponent>().textLoss.GetComponent<Text>().text = "L\n" + ts[j].loss.ToString("d");
			item.GetComponent<UIListItemComponent>().textTie.GetComponent<Text>().text = "T\n" + ts[j].tie.ToString("d");
			item.GetComponent<UIListItemComponent>().textPts.GetComponent<Text>().text = "Pts\n" + pointsOfTeams[j].ToString("d");

			childrenPanels[j] = item;
		}
	}

	private void OnPopulateDefault()
	{
		DestroyChildrenPanels();
		PopulateTeamList();
	}
	
	/// <summary>
	/// Skips when nothing has been built yet. The array itself is kept and is replaced on the next
	/// build.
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

}
