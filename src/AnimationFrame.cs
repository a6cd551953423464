/*
 * Freezes the object on one frame of a clip, read at 25 frames per second, so frame 50 is 2
 * seconds.
 */
using UnityEngine;

public class AnimationFrame : MonoBehaviour {
	public AnimationClip clipToPlay;
	public float frame;
	
	void Start () {
        GetComponent<Animation>().Play(clipToPlay.name);
        GetComponent<Animation>()[clipToPlay.name].time = frame / 25.0f;
        GetComponent<Animation>().Sample();
        GetComponent<Animation>().Stop();
	}
} 

// End of script
