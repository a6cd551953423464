/*
 * Shows the platform object that matches the item last pressed, defaulting to Gem, and for the
 * four UFHO items swaps the NormalCamera object for ufhoCamera.
 */
using UnityEngine;
using System.Collections.Generic;

public class HexagonPlatformObjects : MonoBehaviour {
	public GameObject gem;
	public GameObject gooyUFHO;
	public GameObject hexabotUFHO;
	public GameObject jeevilUFHO;
	public GameObject commanderUFHO;
	public GameObject rooms;
	public GameObject red;
	public GameObject green;
	public GameObject purple;
	public GameObject blue;
	public GameObject teleport;
	public GameObject ufhoCamera;

	private Dictionary<string, GameObject> objectGroups;
	/* END ATTRIBUTES DEFINITION */
	
	void Awake () {
		string itemName = Singleton<StateManager>.Instance.lastItemPressed;
		if(string.IsNullOrEmpty(itemName)) {
			itemName = "Gem";
		}

		objectGroups = new Dictionary<string, GameObject>()
		{
			{ "Gem", gem},
			{ "UFHOGooy", gooyUFHO},
			{ "UFHOJeevil", jeevilUFHO},
			{ "UFHOHexabot", hexabotUFHO},
			{ "UFHOCommander", commanderUFHO},
			{ "Rooms", rooms},
			{ "Red", red},
			{ "Green", green},
			{ "Purple", purple},
			{ "Blue", blue},
			{ "Teleport", teleport}
		};

		switch(itemName) {
		case "UFHOGooy":
		case "UFHOJeevil":
		case "UFHOHexabot":
		case "UFHOCommander":
			ufhoCamera.SetActive(true);
			// GameObject.Find only finds active objects, so NormalCamera must still be active here
			// or the call returns null.
			GameObject.Find("NormalCamera").SetActive(false);
			break;
		}

		// Throws KeyNotFoundException for a name that is not one of the eleven keys.
		objectGroups[itemName].SetActive(true);
	}
}
