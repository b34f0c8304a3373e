using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One menu tile per save slot. It shows either the saved team's record or "New Season".
/// </summary>
public class SaveSlotManager : MonoBehaviour {
	
	public int saveSlot;
	public GameObject infoPanel;
	public GameObject teamLogo;
	public GameObject saveInfo;
	public GameObject deleteButton;
	private int seasonCreated;
	
	private Text textContainer;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnEnable () {
		// Looked up on the first enable only, while the placeholder text is still active.
		if(textContainer==null)textContainer=GetComponentInChildren<Text>();
		
		// 999, the default, means the slot holds no season: never saved, deleted or finished.
		int pl = PlayerPrefs.GetInt ("S"+saveSlot.ToString ("d")+"playerTeam",999);
		
		if (pl != 999)
		{
			textContainer.gameObject.SetActive(false);
			teamLogo.SetActive(true);
			saveInfo.SetActive(true);
			// pl indexes the SplashTeamInfo arrays directly, so a stored team id must lie within
			// their bounds.
			teamLogo.GetComponent<Image>().sprite=SplashTeamInfo.teamLogo[pl];
			saveInfo.GetComponent<Text>().text=SplashTeamInfo.teamName[pl];
			
			int win = PlayerPrefs.GetInt ("S"+saveSlot.ToString ("d")+"T"+pl.ToString("d")+"win");
			int loss = PlayerPrefs.GetInt ("S"+saveSlot.ToString ("d")+"T"+pl.ToString("d")+"los");
			int tie = PlayerPrefs.GetInt ("S"+saveSlot.ToString ("d")+"T"+pl.ToString("d")+"tie");
			// The games played count is derived from the team's record: 10 W, 5 L, 2 T shows "Game
			// 17 / 42".
			int gamesPlayed = win + loss + tie;
			saveInfo.GetComponent<Text>().text += "\nGame "+gamesPlayed.ToString ("d") + " / 42";
			saveInfo.GetComponent<Text>().text += "\nW "+win.ToString("d")+"  L "+loss.ToString("d")+"  T "+tie.ToString("d");	
			seasonCreated=1;
		} else {
			textContainer.gameObject.SetActive(true);
			teamLogo.SetActive(false);
			saveInfo.SetActive(false);
			textContainer.text="New Season";
			seasonCreated=0;
			// There is nothing to delete in an empty slot. The button is not re-enabled on this
			// path.
			deleteButton.SetActive(false);
		}
		
	}
	
	void OnMouseDown () {
		// Read by SaveManager.Awake after the scene change, so it must be written before
		// LoadLevel.
		PlayerPrefs.SetInt ("ActiveSlot",saveSlot);
		PlayerPrefs.SetInt ("SeasonCreated",seasonCreated);
		// The hidden placeholder text marks an existing save, which loads straight into the game.
		// An empty slot opens the info panel instead.
		if (!textContainer.gameObject.activeSelf)
		{
			Application.LoadLevel ("main");
		} else {
			infoPanel.SetActive (true);
		}
	}
}
