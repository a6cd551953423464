using UnityEngine;

public class TexturePanningScript : MonoBehaviour {
	
	public Vector2 panSpeed;
	/* END ATTRIBUTES DEFINITION */
	
	// Update is called once per frame
	void Update () {
		Vector2 newTextureOffset = renderer.material.mainTextureOffset + (panSpeed * Time.deltaTime * 0.3f);
		renderer.material.mainTextureOffset = newTextureOffset;
	}
}
