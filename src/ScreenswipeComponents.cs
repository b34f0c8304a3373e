/*
 * Drives the match intro and post-match screen. Start fills team logos and names from the team
 * manager, and after a game also both scores. It sets the animator's afterGame or monsterMode flag
 * and shows the quit button only after a game. OnSpawnRink and OnSelfDestroy are message handlers.
 * Before a game OnSpawnRink instantiates the rink and, outside monster mode, the ball; after a
 * game it tells the existing rink to destroy everything. OnSelfDestroy restores the map UI after a
 * game and always removes this screen. rinkinfo must be assigned before Start runs, since every
 * branch reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenswipeComponents : MonoBehaviour {
	
	//DATA
	public RinkInfo rinkinfo;
	
	//PREFABS
	public GameObject rinkPrefab;
	public GameObject ballPrefab;
	
	//PREFAB CHILD OBJECTS FOR VS SCREEN
	//Intro
	public GameObject homeLogo;
	public GameObject visitorLogo;
	public GameObject homeName;
	public GameObject visitorName;

	public GameObject txtVs;
	public GameObject txtTapToStart;
	public GameObject txtTapToClose;
	
	//Post
	public GameObject homeScore;
	public GameObject visitorScore;
	public GameObject txtFinalScore;
	
	//Monsters
	public GameObject monstersIcon;
	public GameObject monstersText;

	/// <summary>
	/// Picks between the pre-game and post-game branches in Start, OnSpawnRink and OnSelfDestroy.
	/// </summary>
	public bool afterGame;

    public GameObject animatorChild;

	void Start () {

		if(!rinkinfo.monsterMode){
			if(!afterGame){

				animatorChild.GetComponent<Animator>().SetBool("afterGame",false);

			
				//PLAYER MAP
				if(BigData._mapManager!=null)BigData._mapManager.GetComponent<MapManager>().inGame = true;
			
				//MATCH INFO
				homeLogo.GetComponent<Image>().sprite = BigData._teamManager.GetComponent<TeamManager>().team[rinkinfo.homeTeam].logo;
				homeName.GetComponent<Text>().text = BigData._teamManager.GetComponent<TeamManager>().team[rinkinfo.homeTeam].name;
		
				visitorLogo.GetComponent<Image>().sprite = BigData._teamManager.GetComponent<TeamManager>().team[rinkinfo.visitorTeam].logo;
				visitorName.GetComponent<Text>().text = BigData._teamManager.GetComponent<TeamManager>().team[rinkinfo.visitorTeam].name;
		
				//MUSIC
				if(BigData._musicManager!=null)BigData._musicManager.SendMessage("OnSetTune",2);
			
			}else{

					animatorChild.GetComponent<Animator>().SetBool("afterGame",true);

					//PLAYER MAP
				
				BigData._mapManager.GetComponent<MapManager>().inGame = false;
				
				//MATCH INFO
				homeLogo.GetComponent<Image>().sprite = BigData._teamManager.GetComponent<TeamManager>().team[rinkinfo.homeTeam].logo;
				homeName.GetComponent<Text>().text = BigData._teamManager.GetComponent<TeamManager>().team[rinkinfo.homeTeam].name;
				// Scores are copied as text from the rink's live score labels, so the rink must
				// still exist here; it is only told to destroy everything later, in OnSpawnRink.
				homeScore.GetComponent<Text>().text = BigData._rink.GetComponent<RinkManager>().hostTeamScore.GetComponent<Text>().text;
				
				visitorLogo.GetComponent<Image>().sprite = BigData._teamManager.GetComponent<TeamManager>().team[rinkinfo.visitorTeam].logo;
				visitorName.GetComponent<Text>().text = BigData._teamManager.GetComponent<TeamManager>().team[rinkinfo.visitorTeam].name;
				visitorScore.GetComponent<Text>().text = BigData._rink.GetComponent<RinkManager>().visitorTeamScore.GetComponent<Text>().text;
				
				
				
			}
		}else{
			
			//MUSIC
			if(!afterGame)BigData._musicManager.SendMessage("OnSetTune",2);
			
			// Monster mode fills in no team logos, names or scores; besides the pre-game music it
			// only raises this animator flag.
			animatorChild.GetComponent<Animator>().SetBool("monsterMode",true);
			
		}
		
		if(afterGame)BigData._quitButton.SetActive(true);
		else BigData._quitButton.SetActive(false);
		
		
	}
	
	void OnSpawnRink(){
	

		if(!afterGame){

			GameObject rn = Instantiate(rinkPrefab,rinkPrefab.transform.position,rinkPrefab.transform.rotation) as GameObject;
		
			if(!rinkinfo.monsterMode){
				Instantiate(ballPrefab,ballPrefab.transform.position,ballPrefab.transform.rotation);
			}
			// Set right after Instantiate, before the rink's Start runs, so the new rink starts
			// with this match's settings.
			rn.GetComponent<RinkManager>().rinkinfo = rinkinfo;
			
		}else{
			
			BigData._rink.SendMessage("DestroyEverything");
			
		}
		
	}
	
	void OnSelfDestroy(){
		
		if(afterGame){
			
			BigData._mapManager.GetComponent<MapManager>().UIMapPointer.SetActive(true);
			BigData._mapManager.GetComponent<MapManager>().UIGroup.SetActive(true);
			BigData._mapManager.GetComponent<MapManager>().UITabs.SetActive(true);
			BigData._mapManager.GetComponent<MapManager>().UICoinCounter.SendMessage("OnStartCounter");
			BigData._mapManager.GetComponent<MapManager>().playerMapObject.SendMessage("OnUpdateHPBar");
			BigData._mapManager.GetComponent<MapManager>().inGame = false;
		
		}

        Destroy(gameObject);
		
	}
	
}
