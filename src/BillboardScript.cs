/*
 * Keeps the object facing the first camera, using axis as up.
 */
using UnityEngine;

public class BillboardScript : MonoBehaviour {
	public Vector3 axis;

	void Update () {
        transform.LookAt(Camera.allCameras[0].transform, axis);
	}
} 
