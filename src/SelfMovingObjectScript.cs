/*
 * Eases the local position toward the MoveTo target, covering 10 times deltaTime of the remaining
 * distance each frame, and snaps to it once within 0.1 units.
 */
using UnityEngine;

public class SelfMovingObjectScript : MonoBehaviour {

	private bool isMovingInSpace;
	private Vector3 target;
    /* END ATTRIBUTES DEFINITION */
	
	// Update is called once per frame
	void Update () {
		if (isMovingInSpace) {
			transform.localPosition = Vector3.Lerp(transform.localPosition, target, 10 * Time.deltaTime);
            if (Vector3.Distance(transform.localPosition, target) < 0.1f) {
                transform.localPosition = target;
				isMovingInSpace = false;
			}
		}
	}

    void MoveTo(Vector3 destination) {
        target = destination;
        isMovingInSpace = true;
    }
}
