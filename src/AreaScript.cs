/*
 * Turns one ring of seven rooms around its y axis in 60-degree steps. Rotate locks the ring by
 * switching the gear collider off and marking every room busy. It then shifts the first six
 * entries of graphicRooms and their roomId values to match the new positions, sets a target angle
 * and tells an optional listener. Update then calls FrameRotation each frame until the target is
 * reached, which releases the lock and tells the listener again. The seventh room never moves in
 * the array.
 */
using UnityEngine;

public class AreaScript : MonoBehaviour {
	private const float SPEED = 200;
	
	public GameObject gear;
	public int areaId;
	public bool isRotating = false;
	public bool isActive = true;
	public GameObject[] graphicRooms = new GameObject[7];
	private GameObject areaListener;
	
	private float rotationTarget;
	
	void Start () {
		gear = transform.FindChild("Gear").gameObject;
		// Looked up by name, so areaId 3 finds AreaListener3; it may be absent, which is why every
		// send is guarded.
		areaListener = GameObject.Find ("AreaListener" + areaId);
	}
	
	void Update () {
		if (isRotating)
			FrameRotation();
	}
	
	/// <summary>
	/// Returns false and changes nothing while a turn is in progress; sense 1 adds degrees to the
	/// angle and any other value subtracts them.
	/// </summary>
	public bool Rotate(int sense, int degrees) {
		if (!isRotating) {
			isRotating = true;
			gear.collider.enabled = false;
			
			for (int i = 0; i < 7; i++) {
				GetRoomScript(i).isBusy = true;
			}

			// One array shift per 60 degrees, so 120 gives two shifts.
			int numSteps = degrees / 60;

			GameObject temporary;
			int j;
			for (int i = 0; i < numSteps; i++) {
				if (sense == 1) {
					rotationTarget = (transform.localEulerAngles.y + degrees) % 360.0f;
				
					//reorder rooms
					for (j = 0; j < 6; ++j)
						GetRoomScript(j).roomId = (j+1) % 6;

					temporary = graphicRooms[5];
					for (j = 5; j > 0; --j) {
						graphicRooms[j] = graphicRooms[j-1];
					}
				
					graphicRooms[0] = temporary;
				
				} else {
					rotationTarget = (transform.localEulerAngles.y - degrees) % 360.0f;
				
					// Wraps a negative result into 0 to 360: turning back by 120 from 60 gives
					// -60, stored as 300.
					if (rotationTarget < 0)
						rotationTarget = 360.0f + rotationTarget;
				
					//reorder rooms
					for (j = 0; j < 6; ++j)
						GetRoomScript(j).roomId = (j+5) % 6;

					temporary = graphicRooms[0];
					for (j = 0; j < 5; ++j) {
						graphicRooms[j] = graphicRooms[j+1];
					}
				
					graphicRooms[5] = temporary;
				}
			}

			if (areaListener != null)
				areaListener.SendMessage("RotationStarted", sense, SendMessageOptions.DontRequireReceiver);

			return true;
		}
		
		return false;
	}
	
	public RoomScript GetRoomScript(int roomIndex) {
		return graphicRooms[roomIndex].GetComponent("RoomScript") as RoomScript;
	}
	
	public bool IsAnyChildBusy() {
		for (int i = 0; i < 7; i++) {
			if (GetRoomScript(i).isBusy)
				return true;
		}
		return false;
	}
	
	private void FrameRotation() {
		// Moves at most 200 degrees per second, along the shorter way round.
		float yAngle = Mathf.MoveTowardsAngle (transform.localEulerAngles.y, rotationTarget, SPEED * Time.deltaTime);
		transform.localEulerAngles = new Vector3 (0, yAngle, 0);

		// The modulo treats 0 and 360 as equal, so a target of 360 ends when the angle reads 0.
		if (Mathf.Abs (transform.localEulerAngles.y - rotationTarget) % 360.0f <= 0.02f) {
			isRotating = false;
			gear.collider.enabled = true;

			for (int i = 0; i < 7; i++) {
				GetRoomScript(i).isBusy = false;
			}

			// Snaps to the exact target to drop the leftover error; a target that rounds to 360 is
			// written as 0.
			if (Mathf.RoundToInt(rotationTarget) == 360) {
				transform.localEulerAngles = new Vector3(0, 0, 0);
			} else {
				transform.localEulerAngles = new Vector3(0, rotationTarget, 0);
			}

			if (areaListener != null)
				areaListener.SendMessage("RotationStopped", SendMessageOptions.DontRequireReceiver);
		}
		
	}
} 

// End of script
