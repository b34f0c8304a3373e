using UnityEngine;
using UnityEngine.UI;

public class NamesDB : MonoBehaviour
{

	//This script gets a name from what it has been fed with in the inspector.
	//The RaceNames custom class is needed for this to work.
	//An example is given below:
	
	// firstName = ["Aa", "Bb", "Cc"]; One of the three is selected by chance. e.g. "Cc"
	// lastName = ["Bba", "And", "Da"]; One of these three is selected by chance. e.g. "And"
	//In classes, parameters need to be public in order to be visible to other scripts.
	public RaceNames[] raceNames;
	
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	
	public string GetName (string race)
	{//returns a string containing a full name, string parameter defines the category the name is to come from
		string returnName = string.Empty;
		int raceID = 0;
		// No break, so the last category with a matching race wins; with no match raceID stays 0
		// and the first category is used.
		for (int i=0; i<raceNames.Length; i++) {
			if (raceNames [i].race == race) {
				raceID = i;
				
			}
		}
		// Random.Range stops below Length; an empty list throws.
		int index = Random.Range (0, raceNames [raceID].firstNamePre.Length);
		
		returnName += raceNames [raceID].firstNamePre [index];
		index = Random.Range (0, raceNames [raceID].firstNameSuf.Length);
		returnName = returnName + raceNames [raceID].firstNameSuf [index] + " ";
		index = Random.Range (0, raceNames [raceID].lastNamePre.Length);
		returnName += raceNames [raceID].lastNamePre [index];
		index = Random.Range (0, raceNames [raceID].lastNameSuf.Length);
		returnName += raceNames [raceID].lastNameSuf [index];
		return returnName;
	}
	
	public string[] GetNames (string race, int nbrNames)
	{//returns an array of names of the size of nbrNames from the category of race

		// A negative nbrNames throws here.
		string[] returnArray = new string[nbrNames];
		int raceID = 0;
		for (int i=0; i<raceNames.Length; i++) {
			if (raceNames [i].race == race) {
				raceID = i;
			}
		}
		float[] firstPreKeys = new float[raceNames [raceID].firstNamePre.Length];
		float[] firstSufKeys = new float[raceNames [raceID].firstNameSuf.Length];
		float[] lastPreKeys = new float[raceNames [raceID].lastNamePre.Length];
		float[] lastSufKeys = new float[raceNames [raceID].lastNameSuf.Length];
		for (int j=0; j<firstPreKeys.Length; j++) {
			firstPreKeys [j] = Random.value;
		}
		for (int j=0; j<firstSufKeys.Length; j++) {
			firstSufKeys [j] = Random.value;
		}
		for (int j=0; j<lastPreKeys.Length; j++) {
			lastPreKeys [j] = Random.value;
		}
		for (int j=0; j<lastSufKeys.Length; j++) {
			lastSufKeys [j] = Random.value;
		}

		// Array.Sort with a keys array reorders the part array in step with its random keys,
		// shuffling it in place. This permanently changes the order in the inspector-fed lists, so
		// later calls start from the shuffled order.
		System.Array.Sort (firstPreKeys, raceNames [raceID].firstNamePre);
		System.Array.Sort (firstSufKeys, raceNames [raceID].firstNameSuf);
		System.Array.Sort (lastPreKeys, raceNames [raceID].lastNamePre);
		System.Array.Sort (lastSufKeys, raceNames [raceID].lastNameSuf);

		// Entry i of each shuffled list is used once, so no part repeats in a batch, but nbrNames
		// must not exceed the shortest of the four lists or this throws IndexOutOfRangeException.
		for (int i=0; i<nbrNames; i++) {
			returnArray [i] = raceNames [raceID].firstNamePre [i] + raceNames [raceID].firstNameSuf [i] + " " + raceNames [raceID].lastNamePre [i] + raceNames [raceID].lastNameSuf [i];
		}

		return returnArray;
	}
}
