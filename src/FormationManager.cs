/*
 * Holds inspector-editable formations, each a name plus rows of string tiles; the components
 * themselves do nothing at runtime.
 */
using UnityEngine;
using System;

[System.Serializable]
public class FormationRow {
	public string[] tile;
}

[System.Serializable]
public class FormationType {
	public string name;
	public FormationRow[] row;
}

public class FormationManager : MonoBehaviour {

	public FormationType[] formationType;

	void Start () {

	}
	
	void Update () {
	
	}

}
