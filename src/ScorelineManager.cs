/*
 * Detects a ball carried into an end zone, credits the goal, announces scorer and assisters, and
 * resets play. With homeTeam set, an instance scores only when the carrier belongs to the rink's
 * home team; otherwise it scores only for the visitor team. A goal updates the score text, reports
 * the first pointsQueue entry as scorer and later non-null entries as assisters, then respawns the
 * ball, rebuilds teams, stops the clock, recenters the camera and blows the whistle.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScorelineManager : MonoBehaviour {
	
	public GameObject ballPrefab;
	public bool homeTeam;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerStay (Collider triggerObject) {
		// Only a ball parented to an object counts. That parent must have a PlayerManager, whose
		// team is compared below.
		if (triggerObject.gameObject.tag=="ball"
			&& triggerObject.gameObject.transform.parent!=null) {
			if ((triggerObject.gameObject.transform.parent.GetComponent<PlayerManager>().team==BigData._rink.GetComponent<RinkManager>().rinkinfo.homeTeam && homeTeam)
				|| (triggerObject.gameObject.transform.parent.GetComponent<PlayerManager>().team==BigData._rink.GetComponent<RinkManager>().rinkinfo.visitorTeam && !homeTeam)) {
				// ADD GOAL
				int homeScore;
				int visitorScore;
				if (homeTeam) {
					// The score lives only in the Text. TryParse yields 0 when the text is not a
					// number, so "2" becomes "3" but a blank label becomes "1".
					int.TryParse (BigData._rink.GetComponent<RinkManager>().hostTeamScore.GetComponent<Text>().text,out homeScore);	
					homeScore++;
					BigData._rink.GetComponent<RinkManager>().hostTeamScore.GetComponent<Text>().text=homeScore.ToString("d");
				} else {
					int.TryParse (BigData._rink.GetComponent<RinkManager>().visitorTeamScore.GetComponent<Text>().text,out visitorScore);
					visitorScore++;
					BigData._rink.GetComponent<RinkManager>().visitorTeamScore.GetComponent<Text>().text=visitorScore.ToString("d");
				}
				
				string marquiseText;
				marquiseText="TOUCHDOWN !!!\n"+triggerObject.GetComponent<BallManager>().pointsQueue[0].GetComponent<PlayerManager>().playerInfo.name;
				if (homeTeam) {
					BigData._rink.SendMessage("OnAddGoalHome",triggerObject.GetComponent<BallManager>().pointsQueue[0].GetComponent<PlayerManager>().playerId);
					BigData._rink.SendMessage("OnPlayCrowdCheer");
					BigData._rink.SendMessage("OnPlayHorn");
				} else {
					BigData._rink.SendMessage("OnAddGoalVisitor",triggerObject.GetComponent<BallManager>().pointsQueue[0].GetComponent<PlayerManager>().playerId);
					BigData._rink.SendMessage("OnPlayCrowdBoo");
				}
				// The heading depends only on slot 1, which requires pointsQueue to have at least
				// two entries. The loop below then lists every non-null slot from 1 on.
				if (triggerObject.GetComponent<BallManager>().pointsQueue[1]!=null)
				{
					marquiseText+="\n\nassisted by";
				}
				for (int i=1;i<triggerObject.GetComponent<BallManager>().pointsQueue.Length;i++) {
					if (triggerObject.GetComponent<BallManager>().pointsQueue[i]!=null) {
						marquiseText=marquiseText+"\n"+triggerObject.GetComponent<BallManager>().pointsQueue[i].GetComponent<PlayerManager>().playerInfo.name;
						if (homeTeam) {
							BigData._rink.SendMessage("OnAddAssistHome",triggerObject.GetComponent<BallManager>().pointsQueue[i].GetComponent<PlayerManager>().playerId);
						} else {
							BigData._rink.SendMessage("OnAddAssistVisitor",triggerObject.GetComponent<BallManager>().pointsQueue[i].GetComponent<PlayerManager>().playerId);
						}
					}
				}
				
				BigData._rink.GetComponent<RinkManager>().scoreboard.SendMessage("OnDisplayMarquise",marquiseText);
				
				// The ball is removed and respawned from the prefab position. Teams are then
				// rebuilt via the parent's handlers for a fresh faceoff.
				//DESTROY BALL INSTANCE
				Destroy (BigData._ball);
				// The new ball uses the prefab's own position and rotation, not the scoring
				// location.
				BigData._ball=Instantiate (ballPrefab,ballPrefab.transform.position,ballPrefab.transform.rotation) as GameObject;
				transform.parent.SendMessage ("OnDestroyTeams");
				transform.parent.SendMessage ("OnSpawnTeams");
				
				//STOP CLOCK
				BigData._rink.GetComponent<RinkManager>().clockActive=false;
				//PLACE CAMERA TARGET IN CENTER
				BigData._camera.SendMessage ("OnUpdatePanTarget",Vector3.zero);
				//PLAY WHISTLE
				BigData._rink.SendMessage("OnWhistleBlow");
			}
		}
	}
	
}
