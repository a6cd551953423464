/*
 * Drives one character model. Start loads the drop particle prefab, poses or angers certain races,
 * and picks a random start offset, which the first PlayAnimation call uses up. PlayAnimation
 * builds clip names from race and base name, and for the race Gish it also appends the status
 * string, so RotateGishStatus changes which clips play later. ColorVariation and SetAnger swap
 * textures, colors or hologram materials on the child SkinnedMeshRenderer according to race and
 * variation. GenerateJellyDrops spawns tinted particle bursts beside the character, and LoadCap
 * attaches a cap prefab under the CapHolderScript child; MoveTo only records movement state in
 * protected fields and moves nothing here.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CharacterScript : MonoBehaviour {
	protected bool isMovingInSpace;
	protected Vector3 movementVector;
	protected float movementSpeed;
	protected float translationAmount;

	/// <summary>
	/// Set to true by PlayAnimation for the ShortMove and LongMove clips; nothing in this class
	/// clears it.
	/// </summary>
	public bool isBusy;
	public string race;
	public int variation;
	public Color color;
	/// <summary>
	/// For Gish, appended to every clip name and cycled by RotateGishStatus; a value other than
	/// Standard, Liquid or Solid becomes Standard on the next rotation.
	/// </summary>
	public string status;
	public bool drillUsed;
	public GameObject flames;
	public GameObject nextGoooNode;
	public bool angry;
	public int playerId;

	public string lastAnimationPlayed;
	/// <summary>
	/// Base name plus idle variant number, such as Idle2, kept so the next idle pick can avoid
	/// repeating variant 2 or 3.
	/// </summary>
	public string lastAnimationBaseName;
	
	public GameObject dropsLessPrefab;
	/// <summary>
	/// Start time for the first clip, random between 0 and 0.5 seconds so copies spawned together
	/// start out of step; PlayAnimation zeroes it after one use.
	/// </summary>
	private float offset;

	protected virtual void Start() {
		dropsLessPrefab = Resources.Load("Prefabs/Characters/DropsLess") as GameObject;

		// Special cases...
		if (race == "Hexabot") {
			// Samples the first frame of the first Hexabot idle clip and then stops, leaving the
			// mesh posed in that frame until a clip is played.
			animation["HexabotIdle1"].enabled = true;
			animation["HexabotIdle1"].weight = 1.0f;
			animation["HexabotIdle1"].normalizedTime = 0f;
			animation.Sample();
			animation.Stop();
		}

		// A Critter whose angry flag is already set gets its angry texture and flames at startup;
		// other races keep the flag with no visual change here.
		if (race == "Critter" && angry) SetAnger(true);

		offset = UnityEngine.Random.Range(0f, 0.5f);
	}

	public virtual void PlayAnimation(string clipBaseName) {
		// Empty for every race but Gish, e.g. race Gish, base Idle, variant 2, status Liquid gives
		// the clip GishIdle2Liquid.
		string suffix = string.Empty;

		if (race == "Gish") suffix = status;

		string newClipBaseName = clipBaseName;

		if (clipBaseName == "Idle") {
			int sampledNumber;
			// An angry Gooo always plays its first idle variant.
			if (race == "Gooo" && angry) {
				sampledNumber = 1;
				newClipBaseName = clipBaseName + sampledNumber;
			}
			else {
				// Integer Random.Range excludes its upper bound, so draws 1 to 9 give variant 1
				// five times in nine and variants 2 and 3 two times in nine each. The inner loop
				// redraws when variant 2 or 3 would repeat the last idle, and the outer loop
				// redraws until a state with the full clip name exists.
				do {
					do {
						sampledNumber = UnityEngine.Random.Range(1, 10);
						if (sampledNumber < 6) sampledNumber = 1;
						else if (sampledNumber < 8) sampledNumber = 2;
						else sampledNumber = 3;

						newClipBaseName = clipBaseName + sampledNumber;
					} while (sampledNumber != 1 && lastAnimationBaseName == newClipBaseName);
				} while (!animation[race + newClipBaseName + suffix]);
			}
		}

		// Move clips mark the character busy; clearing the flag is left to callers.
		if (clipBaseName == "ShortMove" || clipBaseName == "LongMove") isBusy = true;

		// Stops every playing state so only the new clip runs.
		animation.Stop();

		lastAnimationBaseName = newClipBaseName;
		lastAnimationPlayed = race + newClipBaseName + suffix;
		// Only the first call after Start uses the random offset; later clips start at their
		// beginning.
		animation[lastAnimationPlayed].time = offset;
		animation.Play(lastAnimationPlayed);
		offset = 0;
	}

	/// <summary>
	/// Resets translationAmount so progress is counted afresh for each request; direction is stored
	/// as given, not normalized.
	/// </summary>
	public void MoveTo(Vector3 direction, float speed) {
		movementSpeed = speed;
		movementVector = direction;
		isMovingInSpace = true;
		translationAmount = 0f;
	}

	public void SetAnger(bool initAngry) {
		angry = initAngry;

		if (angry) {
			// Texture name is the prefix plus variation, e.g. variation 2 loads CritterAngry2; the
			// material property gives this renderer its own material instance.
			Texture2D critterTexture = Resources.Load("Textures/Characters/CritterAngry" + variation, typeof(Texture2D)) as Texture2D;
			gameObject.GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_MainTex", critterTexture);
			// Requires flames to be assigned and to carry a ParticleSystem.
			flames.GetComponent<ParticleSystem>().Play();
		} else {
			Texture2D critterTexture = Resources.Load("Textures/Characters/Critter" + variation, typeof(Texture2D)) as Texture2D;
			gameObject.GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_MainTex", critterTexture);
			flames.GetComponent<ParticleSystem>().Stop();
		}
	}

	public void GenerateJellyDrops(bool endless = false) {
		GameObject drops = null;
		List<GameObject> allDrops = new List<GameObject>();

		// Every case except Commander variation 0 gets one burst in the character's color;
		// Commander variation 0 gets five bursts, one per palette color.
		if (race != "Commander" || (race == "Commander" && variation != 0)) {
			// Spawned 0.1 above the character and tilted -90 degrees about local x, then given a
			// random world yaw of 0 to 359 degrees.
			drops = Instantiate(dropsLessPrefab, transform.position + new Vector3(0.0f, 0.1f), Quaternion.identity) as GameObject;
			drops.GetComponent<ParticleSystem>().startColor = color;
			drops.transform.Rotate(Vector3.right, -90, Space.Self);
			drops.transform.Rotate(Vector3.up, UnityEngine.Random.Range(0, 360), Space.World);
			// Parented to the character's parent, not to the character, so the drops stay where
			// they were spawned in that hierarchy.
			drops.transform.parent = transform.parent;
			allDrops.Add(drops);
		} else {
			Color[] commanderColors = {
				new Color(246 / 255f, 215 / 255f, 0 / 255f),
				new Color(252 / 255f, 165 / 255f, 49 / 255f),
				new Color(58 / 255f, 166 / 255f, 169 / 255f),
				new Color(57 / 255f, 54 / 255f, 123 / 255f),
				new Color(220 / 255f, 106 / 255f, 165 / 255f)
			};
			for(int i=0; i<5; i++) {
				// AngleAxis(270, right) gives the same tilt as the -90 degree rotation in the
				// single-burst branch.
				drops = Instantiate(dropsLessPrefab, transform.position + new Vector3(0.0f, 0.1f), Quaternion.AngleAxis(270, Vector3.right)) as GameObject;
				drops.GetComponent<ParticleSystem>().startColor = commanderColors[i];
				drops.transform.Rotate(Vector3.up, UnityEngine.Random.Range(0, 360), Space.World);
				drops.transform.parent = transform.parent;
				allDrops.Add(drops);
			}
		}

		// Endless drops loop at a very low emission rate, and removing JellyDropsScript stops it
		// from destroying them when the particle duration ends.
		if (endless) {
			foreach (GameObject endlessDrops in allDrops) {
				endlessDrops.GetComponent<ParticleSystem>().loop = true;
				endlessDrops.GetComponent<ParticleSystem>().emissionRate = 0.1f;
				Destroy(endlessDrops.GetComponent<JellyDropsScript>());
			}
		}
	}

	/// <summary>
	/// Cycles status Standard to Liquid to Solid to Standard; null or any other value becomes
	/// Standard. Each state sets rim alpha and rim power on the second material, and Gish clips
	/// played afterwards use the new suffix, while the current clip is not restarted.
	/// </summary>
	public void RotateGishStatus() {
		Color c = this.color;
		float rimPower = 0;
		
		switch (status) {
		case "Standard": status = "Liquid"; 	c.a = 1; 		rimPower = 5; 	break;
		case "Liquid": 	status = "Solid"; 		c.a = 0.02f; 	rimPower = -1; 	break;
		case "Solid":
		// These Standard values, alpha 0.1 and rim power 2, match what ColorVariation sets for
		// Gish.
		default: 		status = "Standard"; 	c.a = 0.1f; 	rimPower = 2; 	break;
		}
		// Works on a copy, so the color field keeps its own alpha.
		gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetColor("_RimColor", c);
		gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetFloat("_RimPower", rimPower);
	}

	protected void PlaySparks() {
		// Expects a direct child named Sparks with a particle system.
		transform.FindChild("Sparks").particleSystem.Play();
	}

	/// <summary>
	/// Variation 4 replaces the materials with the orange hologram; any other variation loads race
	/// textures named race plus variation and sets colors or rim values. Races not listed are left
	/// untouched in both branches.
	/// </summary>
	public void ColorVariation() {
		if (variation != 4) {
			switch (race) {
			case "Gooy":
				Texture2D bodyTexture = Resources.Load("Textures/Characters/Gooy" + variation, typeof(Texture2D)) as Texture2D;
				gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].SetTexture("_MainTex", bodyTexture);
				// Gooy, Renegooy, Commander and Cortex write alpha into the color field itself, so
				// later uses of color, such as the drop tint in GenerateJellyDrops, carry that
				// alpha.
				color.a = 0.8f;
				gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetColor("_Color", color);
				break;
			case "Jeevil":
				Texture2D eyesTexture = Resources.Load("Textures/Characters/Jeevil" + variation, typeof(Texture2D)) as Texture2D;
				gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetTexture("_MainTex", eyesTexture);
				break;
			case "Renegooy":
				color.a = 0.85f;
				gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].SetColor("_Color", color);
				break;
			case "Tremodillo":
				Texture2D ringTexture = Resources.Load("Textures/Characters/Tremodillo" + variation, typeof(Texture2D)) as Texture2D;
				gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetTexture("_MainTex", ringTexture);
				break;
			case "Commander":
				Texture2D jellyTexture = Resources.Load("Textures/Characters/Commander" + variation, typeof(Texture2D)) as Texture2D;
				gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].SetTexture("_MainTex", jellyTexture);
				color.a = 0.8f;
				gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetColor("_RimColor", color);
				break;
			case "Cortex":
				color.a = 0.4f;
				// Cortex variation 3 becomes fully opaque with a stronger rim.
				if (variation == 3) {
					color.a = 1.0f;
					gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetFloat("_RimPower", 5.0f);
				}
				gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetColor("_Color", color);
				break;
			case "Critter":
				Texture2D critterTexture = Resources.Load("Textures/Characters/Critter" + variation, typeof(Texture2D)) as Texture2D;
				gameObject.GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_MainTex", critterTexture);
				break;
			case "Hexabot":
				Texture2D hexabotTexture = Resources.Load("Textures/Characters/Hexabot" + variation, typeof(Texture2D)) as Texture2D;
				gameObject.GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_MainTex", hexabotTexture);
				break;
			case "Gooo":
				Texture2D goooTexture = Resources.Load("Textures/Characters/Gooo" + variation, typeof(Texture2D)) as Texture2D;
				gameObject.GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_MainTex", goooTexture);

				Transform bodyTransform =  gameObject.GetComponentInChildren<SkinnedMeshRenderer>().transform.FindChild("Body");
				// All optional Gooo parts are switched off first. Variation 1 then shows eyelashes
				// and leaves, variation 3 shows pins, and the others show none.
				bodyTransform.FindChild("Eye_L").FindChild("Eyelash").gameObject.SetActive(false);
				bodyTransform.FindChild("Eye_R").FindChild("Eyelash").gameObject.SetActive(false);
				bodyTransform.FindChild("GoooLeaves").gameObject.SetActive(false);
				bodyTransform.FindChild("GoooPins").gameObject.SetActive(false);
				switch (variation) {
				case 1:
					bodyTransform.FindChild("Eye_L").FindChild("Eyelash").gameObject.SetActive(true);
					bodyTransform.FindChild("Eye_R").FindChild("Eyelash").gameObject.SetActive(true);
					bodyTransform.FindChild("GoooLeaves").gameObject.SetActive(true);
					break;
				case 3:
					bodyTransform.FindChild("GoooPins").gameObject.SetActive(true);
					break;
				}
				break;
			case "Gish":
				gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].SetColor("_Color", color);
				Texture2D gishTexture = Resources.Load("Textures/Characters/Gish" + variation, typeof(Texture2D)) as Texture2D;
				gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetTexture("_MainTex", gishTexture);
				Color c = color;
				c.a = 0.1f;
				gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetColor("_RimColor", c);
				gameObject.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].SetFloat("_RimPower", 2.0f);
				break;
			}
		} else {
			Material	hologramMaterial = Resources.Load("Materials/Characters/HologramOrange", typeof(Material)) as Material;
			switch(race) {
			case "Gooy":
			case "Jeevil":
			case "Renegooy":
			case "Tremodillo":
			case "Commander":
			case "Gish":
			case "Cortex":
				// Both slots get the same hologram material, set on the renderer of the first
				// child's first child rather than one found by search.
				Material[] materialsList = new Material[2] { hologramMaterial, hologramMaterial };
				gameObject.transform.GetChild(0).GetChild(0).renderer.materials = materialsList;
				break;
			case "Gooo":
			case "Critter":
			case "Hexabot":
				// These races use a single material slot.
				gameObject.GetComponentInChildren<SkinnedMeshRenderer>().material = hologramMaterial;
				break;
			}
		}
	}

	public void LoadCap(string capType) {
		// Requires a CapHolderScript somewhere in the children; the cap prefab is looked up by
		// name under Prefabs/Characters.
		Transform capHolderTransform = GetComponentInChildren<CapHolderScript>().transform;
		GameObject capGo = (GameObject)Instantiate(Resources.Load("Prefabs/Characters/" + capType, typeof(GameObject)));
		capGo.transform.parent = capHolderTransform;
		// Local transform is reset after parenting so the cap sits exactly on the holder, whatever
		// transform the prefab had.
		capGo.transform.localPosition = Vector3.zero;
		capGo.transform.localRotation = Quaternion.identity;
		capGo.transform.localScale = Vector3.one;
	}
}
