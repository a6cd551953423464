/*
 * Shows or hides the renderer and all child renderers, can fade them in, and hides itself a set
 * time after ResetCounter.
 */
using UnityEngine;

public class SelfHidingObjectScript : MonoBehaviour {
	private float startTime;
	private float life;
	private bool autoHide;
	
	private float fadeCounter;
	private bool fadeIn;
	private float fadeInTime;
	/* END ATTRIBUTES DEFINITION */

	public void ResetCounter(float initLife)
	{
		life = initLife;
		// Adds half a second, e.g. ResetCounter(2) at time 10 hides the object at time 12.5.
		startTime = Time.time + 0.5f;
		
		autoHide = true;
		
		SetVisibility(true);
	}
	
	public void SetVisibility(bool flag, bool fade = false)
	{
		fadeIn = fade;
		
		if (fadeIn) {
			fadeCounter = 0f;
			fadeInTime = Time.time;
		}
		else
			fadeCounter = 1;
		
		SetAlpha(flag, fadeCounter);
	}
	
	void SetAlpha(bool visibility, float alphaValue)
	{
		
		Color materialColor;
		if (renderer != null) {
			renderer.enabled = visibility;
			materialColor = renderer.material.color;
			// The alpha written is the fadeCounter field, not alphaValue.
			materialColor.a = fadeCounter;
			renderer.material.color = materialColor;
		}
		foreach (Renderer childRenderer in gameObject.transform.GetComponentsInChildren<Renderer>()) {
			childRenderer.enabled = visibility;
			materialColor = childRenderer.material.color;
			materialColor.a = fadeCounter;
			childRenderer.material.color = materialColor;
		}
	}

	// Update is called once per frame
	void Update () {
		if (autoHide && Time.time >= startTime + life) {
			autoHide = false;
			SetVisibility(false);
		}
		
		if (Time.time > fadeInTime) {
			if (fadeIn) {
				if (fadeCounter < 1) {
					// Alpha rises by 2 per second, so a fade-in takes about half a second.
					fadeCounter += (2.0f * Time.deltaTime);
					SetAlpha(true, fadeCounter);
				} else
					fadeIn = false;
			}
		}
	}
}
