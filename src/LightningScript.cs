using UnityEngine;
using System.Collections.Generic;

public class LightningScript : MonoBehaviour {

	private List<Texture2D> frames;
	private int frameToLoad;
	private int framesNumber = 2;
	/* END ATTRIBUTES DEFINITION */
	
	// Use this for initialization
	void Start () {
		// Create the frames list
		frames = new List<Texture2D>();
		
		// Populate the frames list
		for (int index = 0; index < framesNumber; index++)
			frames.Add(Resources.Load("Textures/Common/Lightning" + index) as Texture2D);
	}
	
	// Update is called once per frame
	void Update () {
		// Calculate which texture to use
		frameToLoad = Time.frameCount % framesNumber;
		// Set the indicated texture
		renderer.material.mainTexture = frames[frameToLoad];
	}
}
