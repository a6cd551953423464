using UnityEngine;

public class RoomScript : MonoBehaviour {

	private const float SPEED = 300f;
	
	public int roomId;
	public int areaId;
	public bool isBusy;
	public bool isRotating;
	public GameObject contents;

	private float rotationTarget;
	/* END ATTRIBUTES DEFINITION */

	public bool isActive = true;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(isRotating) {
			FrameRotation();
		}
	}

	public bool Rotate(int sense, int degrees) {
		// Only rotate if the room is not rotating and it is a right move
		if(!isRotating && !isBusy) {
			isRotating = true;
			isBusy = true;
			collider.enabled = false; // Avoid further rotations (could happen if you're dragging)
			if(sense == 1) {
				rotationTarget = (transform.localEulerAngles.y + degrees)%360;
			}
			else {
				rotationTarget = (transform.localEulerAngles.y - degrees)%360;
				if(rotationTarget < 0) {
					rotationTarget = 360 + rotationTarget;
				}
			}
			return true;
		}
		return false;
	}

	public string GetContentsTag() {
		if(contents != null) {
			return contents.tag;
		}
		return string.Empty;
	}

	private void FrameRotation() {
		float currentRotation = Mathf.MoveTowardsAngle(transform.localEulerAngles.y, rotationTarget, SPEED*Time.deltaTime);
		transform.localEulerAngles = new Vector3(0, currentRotation, 0);
		if(Mathf.Abs(transform.localEulerAngles.y - rotationTarget)%360 <= 0.02f) {
			isRotating = false;
			isBusy = false;
			collider.enabled = true; // Done - can rotate again
			if(Mathf.RoundToInt(rotationTarget) == 360) { // Avoid 360ª rotations
				transform.localEulerAngles = new Vector3(0, 0, 0); // Reset angle to zero
			}
			else {
				transform.localEulerAngles = new Vector3(0, rotationTarget, 0); // Interpolation would have left the angle value slightly altered
			}
		}
	}
}
