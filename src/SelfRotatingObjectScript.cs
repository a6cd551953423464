using UnityEngine;

public class SelfRotatingObjectScript : MonoBehaviour {
	public float ROTATION_SPEED;
	public Vector3 axis;

	/* END ATTRIBUTES DEFINITION */

	// Update is called once per frame
	void Update () {
		transform.Rotate(axis, ROTATION_SPEED * Time.deltaTime);
	}
}
