/*
 * Builds the season calendar for the player's team each time the object is enabled and tears it
 * down when it is disabled. InitCalendar walks SeasonManager.seasonCalendar and spawns one
 * gamePrefab for each game the player's team plays. Each entry gets a colour, the opponent's logo,
 * a result and a score, and is laid into the row objects. The spawned objects are kept in
 * gameChildren for OnDisable to destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalendarManager : MonoBehaviour {

	public GameObject[] row;
	public GameObject gamePrefab;
	public Color[] homeAway;

	GameObject[] gameChildren;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnEnable()
	{
		InitCalendar();
	}

	void InitCalendar()
	{
		// Sized to nbrGames, so the player's team must not appear in more than nbrGames calendar
		// entries.
		gameChildren = new GameObject[BigData._seasonManager.GetComponent<SeasonManager>().nbrGames];

		int gameChildrenCounter = 0;
		int rowChildrenCounter = 0;
		int rowSectionCounter = 0;

		int playerTeam = BigData._seasonManager.GetComponent<SeasonManager>().playerTeam;

		for (int i=0;i<BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar.Length;i++)
		{
			if (BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].visitorTeam == playerTeam || BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].homeTeam == playerTeam)
			{
				GameObject tmpGame = Instantiate(gamePrefab, gamePrefab.transform.position, gamePrefab.transform.rotation) as GameObject;

				tmpGame.transform.parent = row[rowChildrenCounter].transform;

				if (BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].visitorTeam == playerTeam)
				{
					// homeAway[1] marks away games and homeAway[0] home games; the logo is always
					// the opponent's.
					tmpGame.GetComponent<UICalendarGameComponent>().bg.GetComponent<Image>().color = homeAway[1];
					tmpGame.GetComponent<UICalendarGameComponent>().logo.GetComponent<Image>().sprite = BigData._teamManager.GetComponent<TeamManager>().team[BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].homeTeam].logoSmall;
				}
				else
				{
					tmpGame.GetComponent<UICalendarGameComponent>().bg.GetComponent<Image>().color = homeAway[0];
					tmpGame.GetComponent<UICalendarGameComponent>().logo.GetComponent<Image>().sprite = BigData._teamManager.GetComponent<TeamManager>().team[BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].visitorTeam].logoSmall;
				}

				if (BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].complete == true)
				{
					bool playerIsHome = false;
					if (BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].homeTeam == playerTeam)
					{
						playerIsHome = true;
					}

					int homeResult = BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].homeScore;
					int visitorResult = BigData._seasonManager.GetComponent<SeasonManager>().seasonCalendar[i].visitorScore;

					if (homeResult == visitorResult)
					{
						tmpGame.GetComponent<UICalendarGameComponent>() .winloss.GetComponent<Text>().text = "TIE";	
					}
					else if ((playerIsHome && homeResult > visitorResult) || (!playerIsHome && homeResult < visitorResult))
					{
						tmpGame.GetComponent<UICalendarGameComponent>() .winloss.GetComponent<Text>().text = "WIN";	
					}
					else
					{
						tmpGame.GetComponent<UICalendarGameComponent>() .winloss.GetComponent<Text>().text = "LOSS";						
					}

					// Shown visitor first, so "2-4" means visitors 2, home 4.
					string scoreDisplay = visitorResult.ToString("d") + "-" + homeResult.ToString("d");

					tmpGame.GetComponent<UICalendarGameComponent>() .score.GetComponent<Text>().text = scoreDisplay;

				}
				else
				{
					tmpGame.GetComponent<UICalendarGameComponent>().winloss.GetComponent<Text>().text = string.Empty;
					tmpGame.GetComponent<UICalendarGameComponent>().score.GetComponent<Text>().text = string.Empty;
				}

				rowSectionCounter += 1;
				// Six games fill a row. The counter reaches 6 on a row's sixth game and resets,
				// and the next game goes to the next row, so games 7 to 12 land in row[1].
				if(rowSectionCounter > 5)
				{
					rowSectionCounter = 0;
					rowChildrenCounter += 1;
				}

				gameChildren[gameChildrenCounter] = tmpGame;
				gameChildrenCounter += 1;
			}
		}
	}

	void OnDisable()
	{
		// Destroying the spawned games here and rebuilding them in OnEnable refreshes the view
		// each time it is shown.
		for (int i=0;i<gameChildren.Length;i++)
		{
			Destroy(gameChildren[i].gameObject);
		}
	}
}
