/*
 * Grows the object from 0.05 to full size after an optional delay, and when shrinking destroys it
 * on reaching 0.05; Scale picks the direction from the current x scale.
 */
using UnityEngine;

public class SelfScalingObjectScript : MonoBehaviour
{
	public float delay;
	
	float scaleToReach;
	Vector3 tempScale;

	float startingTime;
	bool scaleUpwards;
	bool scaling;
	/* END ATTRIBUTES DEFINITION */
	
	// Use this for initialization
	void Start () {
		gameObject.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
		Scale();
	}
	
	void Scale()
	{
		startingTime = Time.time;
		scaling = true;
		if (transform.localScale.x <= 0.05f) {
			scaleToReach = 1.0f;
			scaleUpwards = true;
		}
		else {
			scaleToReach = 0.05f;
			scaleUpwards = false;
		}
	}
	
	// Update is called once per frame
	void Update() {
		if (scaling) {
			// The delay is counted from the Scale call, and zero skips the wait.
			if (Time.time  > startingTime + delay || delay == 0f) {
				// The step is 3 units per second, capped at 0.12 per frame by limiting deltaTime
				// to 0.04, e.g. about 19 frames at 60 frames per second; it stops only after
				// passing the target, so it may overshoot.
				float scaler = Mathf.Min(Time.deltaTime, 0.04f);
				
				Vector3 deltaScaler = new Vector3(0.2f, 0.2f, 0.2f) * scaler * 15;
				
				if (scaleUpwards) {
					if (transform.localScale.x < scaleToReach) {
						tempScale = gameObject.transform.localScale;
						tempScale += deltaScaler;
						gameObject.transform.localScale = tempScale;
					}
					else
						scaling = false;
				}
				else {
					if (transform.localScale.x > scaleToReach) {
						tempScale = gameObject.transform.localScale;
						tempScale -= deltaScaler;
						gameObject.transform.localScale = tempScale;
					} else {
						scaling = false;
						if (transform.localScale.x <= 0.05f) {
							Destroy (gameObject);
						}
					}
				}
			}
		}
	}
}
