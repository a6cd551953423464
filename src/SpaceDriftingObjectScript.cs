using UnityEngine;

public class SpaceDriftingObjectScript : MonoBehaviour
{
	public float speed;
	/* END ATTRIBUTES DEFINITION */
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.z > -130.0f)
			transform.Translate(0, 0, -speed*Time.deltaTime, Space.World);
		else
			transform.position = new Vector3(transform.position.x, transform.position.y, +130.0f);
	}
}
