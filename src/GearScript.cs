using UnityEngine;

public class GearScript : MonoBehaviour {

	private float rotationTimer;

	public bool isBlocked;
	/* END ATTRIBUTES DEFINITION */

	// Use this for initialization
	void Start () {
		Spin(Random.Range(0.5f, 3));
	}

	private void Spin(float spinningTime) {
		rotationTimer = spinningTime;
	}
	
	// Update is called once per frame
	void Update () {
		if (rotationTimer > 0) {
			gameObject.transform.Rotate(Vector3.back, 90.0f*Time.deltaTime * rotationTimer, Space.Self);
			rotationTimer -= Time.deltaTime;
		}
	}
}
