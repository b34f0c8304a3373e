/*
 * Shows a paged help manual. Each HelpManualPage lists component prefabs, each with an optional
 * icon sprite and text, which are instantiated under dropzoneObject while the title and a "page /
 * total" label are set. OnEnable reopens at page 0, OnNextPage and OnPreviousPage step within
 * bounds, and Update scrolls the list back to the top shortly after each page is built.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class HelpManualPage {
	public string title;
	public GameObject[] component;
	public Sprite[] icon;
	public string[] text;
}

public class HelpManual : MonoBehaviour {
	public GameObject titleObject;
	public GameObject pageObject;
	public GameObject dropzoneObject;
	public HelpManualPage[] helpManualPage;
	public int currentPage;
	GameObject[] currentlyDisplayed;
	public ScrollRect scrollingList;
	bool readjustHeight;
	bool skipFrame;
	public bool deleteOnDisable;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The scroll reset happens on the second Update after a page is built: readjustHeight sets
		// skipFrame, then skipFrame sets the position to 1, the top.
		if (skipFrame) {
			skipFrame = false;
			scrollingList.verticalNormalizedPosition = 1;
		}
		if (readjustHeight) {
			readjustHeight = false;
			skipFrame = true;
		}
	}
	
	void OnEnable() {
		currentPage = 0;
		// A one-slot array gives the first DeleteCurrentlyDisplayed something to loop over.
		if (currentlyDisplayed == null) {
			currentlyDisplayed = new GameObject[1];
		}
		SpawnHelpManualPage (currentPage);
	}
	
	void OnDisable() {
		if (deleteOnDisable) {
			Destroy(this.gameObject);
		}
	}
	
	void SpawnHelpManualPage(int page) {
		DeleteCurrentlyDisplayed();
		readjustHeight = true;
		// Content is read from currentPage; page only feeds the label, so page 0 of 3 shows "1 /
		// 3".
		titleObject.GetComponent<Text>().text = helpManualPage[currentPage].title;
		pageObject.GetComponent<Text>().text = (page + 1).ToString("d") + " / " + helpManualPage.Length.ToString("d");
		for (int i = 0; i< helpManualPage[currentPage].component.Length; i++) {
			GameObject dropComponent = Instantiate(helpManualPage[currentPage].component[i], helpManualPage[currentPage].component[i].transform.position, helpManualPage[currentPage].component[i].transform.rotation) as GameObject;
			dropComponent.transform.SetParent(dropzoneObject.transform, false);
			// The icon and text arrays are indexed alongside component, so each needs at least as
			// many entries.
			if (helpManualPage[currentPage].icon[i] != null) {
				dropComponent.GetComponent<HelpManualPageContents>().icon.GetComponent<Image>().sprite = helpManualPage[currentPage].icon[i];
			}
			if (helpManualPage[currentPage].text[i] != string.Empty) {
				dropComponent.GetComponent<HelpManualPageContents>().text.GetComponent<Text>().text = helpManualPage[currentPage].text[i];
			}
			currentlyDisplayed[i] = dropComponent;
		}
	}
	
	void OnNextPage () {
		if (currentPage < helpManualPage.Length - 1) {
			currentPage ++;
			SpawnHelpManualPage (currentPage);
		}
	}
	
	void OnPreviousPage () {
		if (currentPage > 0) {
			currentPage --;
			SpawnHelpManualPage (currentPage);
		}
	}
	
	void DeleteCurrentlyDisplayed() {
		for (int i = 0; i < currentlyDisplayed.Length; i ++) {
			if (currentlyDisplayed[i] != null) {
				Destroy(currentlyDisplayed[i].gameObject);
			}
		}
		// The array is resized to the current page's count, so currentPage must be changed before
		// this runs, as OnNextPage and OnPreviousPage do.
		currentlyDisplayed = new GameObject[helpManualPage[currentPage].component.Length];
	}
}
