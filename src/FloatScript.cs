/*
 * Bobs the object up and down around its starting height, easing toward a target above or below it
 * and switching target when within 0.3 units.
 */
using UnityEngine;

public class FloatScript : MonoBehaviour {
	private float initialY;
	private float targetY;
	private float amount;

	private bool goingUp;
	/* END ATTRIBUTES DEFINITION */

	// Use this for initialization
	void Start () {
		amount = Random.Range(0.7f, 1.0f);
		initialY = transform.position.y;
		targetY = initialY + (amount / 2);
		goingUp = true;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 myPosition = transform.position;	
		myPosition.y = Mathf.Lerp(myPosition.y, targetY, Time.deltaTime);
		transform.position = myPosition;

		if (goingUp) {
			// E.g. amount 0.8 puts targets 0.4 above and below start, so the turn comes 0.1 past
			// start; Lerp only approaches, so the margin lets it turn.
			if (myPosition.y >= (targetY-0.3f)) {
				targetY = initialY - (amount/2);
				goingUp = false;
			}
		} else {
			if (myPosition.y <= (targetY+0.3f)) {
				targetY = initialY + (amount/2);
				goingUp = true;
			}
		}
	}
}
