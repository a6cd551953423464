/*
 * Pulses the renderers of direct children named PositionLight, and their Halo children, in
 * lightsColor.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightsScript : MonoBehaviour {
	public Color lightsColor;
	
	private List<Renderer> lights = new List<Renderer>();
	private List<Renderer> halos = new List<Renderer>();
	/* END ATTRIBUTES DEFINITION */

	// Use this for initialization
	void Start () {
		int childCount = transform.childCount;
		GameObject child;
		
		// Get the list of lights
		for(int i = 0; i < childCount; i++) {
			child = transform.GetChild(i).gameObject;
			if (child.name == "PositionLight") {
				lights.Add (child.renderer);
				// halos stays index-aligned with lights, so each PositionLight needs a Halo child.
				halos.Add (child.transform.FindChild("Halo").renderer);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		float sine = Mathf.Sin (Time.time);
		// Sine squared swings between 0 and 1 with a period of pi seconds, and halo alpha peaks at
		// 1/15, about 0.067; at exactly 0 the colors are left unchanged.
		float light = sine * sine;
		if (light > 0) {
			for (int i = 0; i < lights.Count; i++) {
				lights[i].material.color = new Color(light * lightsColor.r, light * lightsColor.g, light * lightsColor.b);
				halos[i].material.SetColor("_TintColor", new Color(lightsColor.r, lightsColor.g, lightsColor.b, light / 15));
			}
		}
	}
}
