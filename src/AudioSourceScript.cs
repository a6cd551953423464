using UnityEngine;

public class AudioSourceScript : MonoBehaviour {
	void Update () {
		if (audio.isPlaying) {
			print ("ciao");
		}
	}
} 

// End of script
