/*
 * Serializable name-part arrays grouped under one race label.
 */
using UnityEngine;

[System.Serializable]  
public class RaceNames {     
	public string race;
	public string[] firstNamePre;
	public string[] firstNameSuf;
	public string[] lastNamePre;
	public string[] lastNameSuf;

}
