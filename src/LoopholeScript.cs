using UnityEngine;

public class LoopholeScript : MonoBehaviour {

	public GameObject otherExit;
	/* END ATTRIBUTES DEFINITION */
}
