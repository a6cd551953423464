/*
 * After FadeOut, lowers material alpha so it reaches zero after the given seconds, then hides the
 * renderer and deactivates the object.
 */
using UnityEngine;

public class SelfFadingObjectScript : MonoBehaviour
{
	private float seconds;
	private bool fade;
	/* END ATTRIBUTES DEFINITION */

	public void FadeOut(float inSeconds)
	{
		seconds = inSeconds;
		fade = true;
	}
	

	// Update is called once per frame
	void Update () {
		if (fade) {
			Vector4 auxColor = renderer.material.color;
			auxColor.w -= (Time.deltaTime / seconds);
			renderer.material.color = auxColor;
		}
		
		// Checked even before FadeOut is called, so a material already at zero alpha deactivates
		// the object on its first frame.
		if (renderer.material.color.a <= 0)
		{
			renderer.enabled = false;
			gameObject.SetActive(false);
		}
	}
}
