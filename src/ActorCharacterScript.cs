/*
 * Keeps an actor idling: its race comes from the object name, and whenever no clip plays Idle
 * restarts, with jelly drops generated once for the listed races.
 */
using UnityEngine;

public class ActorCharacterScript : CharacterScript {
	public bool generateJellyDrops = false;
	private bool dropsGenerated = false;

	// Use this for initialization
	override protected void Start () {
		race = gameObject.name;
		color = Character.GetColor (race, variation);

		if (race == "Gish") {
			RotateGishStatus();
		}

		ColorVariation ();

		base.Start();
	}
	
	// Update is called once per frame
	void Update () {
		if (!animation.isPlaying) {
			PlayAnimation ("Idle");
			
			if (generateJellyDrops && !dropsGenerated) {
				switch (race) {
				case "Gooy":
				case "Jeevil":
				case "Tremodillo":
				case "Commander":
				case "Renegooy":
				case "Gooo":
				case "Gish":
					dropsGenerated = true;
					GenerateJellyDrops (true);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Rewinds the last clip and samples its first pose before stopping, so Update sees no clip
	/// playing and switches to Idle.
	/// </summary>
	public void OnAnimationEnded() {
		animation [lastAnimationPlayed].time = 0;
		animation.Sample ();
		animation.Stop ();
	}
}
