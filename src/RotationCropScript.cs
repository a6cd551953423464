/*
 * Turns the object about its up axis at 2 degrees per second while rotation is on, with the sign
 * of sense choosing the direction.
 */
using UnityEngine;

public class RotationCropScript : MonoBehaviour {

	private const float SPEED = 2f;
	
	private bool isRotating;
	private int sense = 1;
	/* END ATTRIBUTES DEFINITION */

	// Rotation started
	void RotationStarted(int initSense) {
		sense = initSense;
		isRotating = true;
	}
	
	// Rotation stopped
	void RotationStopped() {
		isRotating = false;
	}
	
	void Update () {
		if(isRotating) {
			transform.Rotate(Vector3.up, -1 * sense * SPEED * Time.deltaTime);
		}
	}
}
