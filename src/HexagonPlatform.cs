/*
 * Shows the character group that matches the item last pressed, read from the StateManager
 * singleton in Awake and defaulting to Gooy.
 */
using UnityEngine;
using System.Collections.Generic;

public class HexagonPlatform : MonoBehaviour {
	public GameObject commanders;
	public GameObject cortexes;
	public GameObject critters;
	public GameObject gishes;
	public GameObject gooos;
	public GameObject gooys;
	public GameObject hexabots;
	public GameObject jeevils;
	public GameObject renegooys;
	public GameObject tremodillos;

	private Dictionary<string, GameObject> objectGroups;
	/* END ATTRIBUTES DEFINITION */
	
	void Awake () {
		string itemName = Singleton<StateManager>.Instance.lastItemPressed;
		if(string.IsNullOrEmpty(itemName)) {
			itemName = "Gooy";
		}
		
		objectGroups = new Dictionary<string, GameObject>()
		{
			{ "Commander", commanders},
			{ "Cortex", cortexes},
			{ "Critter", critters},
			{ "Gish", gishes},
			{ "Gooo", gooos},
			{ "Gooy", gooys},
			{ "Hexabot", hexabots},
			{ "Jeevil", jeevils},
			{ "Renegooy", renegooys},
			{ "Tremodillo", tremodillos}
		};
		// The name must be one of the ten keys, otherwise the indexer throws KeyNotFoundException;
		// only the matching group is activated and the others are not touched.
		objectGroups[itemName].SetActive(true);
	}
}
