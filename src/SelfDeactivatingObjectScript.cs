using UnityEngine;

public class SelfDeactivatingObjectScript : MonoBehaviour {
	private float activationTime;

	public float life = 3f;
	/* END ATTRIBUTES DEFINITION */
	
	// Use this for initialization
	void Start () {
		activationTime = Time.time;
	}

	public void Reactivate() {
		gameObject.SetActive(true);
		activationTime = Time.time;
	}

	// Update is called once per frame
	void Update () {
		if (Time.time > activationTime + life) {
			gameObject.SetActive(false);
		}
	}
}
