using UnityEngine;

public class JellyDropsScript : MonoBehaviour {

	/* END ATTRIBUTES DEFINITION */
	
	// Update is called once per frame
	void Update () {
		if (GetComponent<ParticleSystem>().time >= GetComponent<ParticleSystem>().duration) {
			Destroy(gameObject);
		}
	}
}
