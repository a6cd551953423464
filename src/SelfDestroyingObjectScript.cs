using UnityEngine;

public class SelfDestroyingObjectScript : MonoBehaviour {
	private float bornTime;

	public float life = 3f;
	/* END ATTRIBUTES DEFINITION */
	
	// Use this for initialization
	void Start () {
		bornTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time > bornTime + life) {
			Destroy(gameObject);
		}
	}
}
