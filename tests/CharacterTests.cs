/*
 * Opens character pages through Host's scripted clicks and checks the actors shown: their race,
 * colour variations, materials, idle animations and jelly-drop particles, plus the special
 * behaviours of Gish, Critter and caps. Actors are gathered from Engine.All by the race's scene
 * name, keeping only objects active in the hierarchy, so a test sees just the group the page
 * switched on. Script calls go through Host.Run with an object name, a component type, a method
 * and its arguments. A last test does the same for the objects page and its two cameras.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CharacterTests {
	/// <summary>
	/// Each call restarts the host, clicks the characters button and the entry for the id, and
	/// waits half a second; WikiItems.characters is indexed by the id, so list position and id must
	/// agree.
	/// </summary>
	static ActorCharacterScript[] OpenCharacter (int id) {
		Host.Start();
		Host.Run("click CharactersButton", "click " + id, "wait 0.5");
		string race = WikiItems.characters[id].sceneName;
		return Engine.All().Where(go => go.name == race && go.activeInHierarchy).Select(go => go.GetComponent<ActorCharacterScript>()).ToArray();
	}

	static Material[] Materials (ActorCharacterScript actor) {
		// The search takes the actor first and then its active children, so the first
		// SkinnedMeshRenderer found is the one whose materials are read.
		return actor.GetComponentInChildren<SkinnedMeshRenderer>().materials;
	}

	[Fact]
	public void EachCharacterShowsItsRaceInItsColours () {
		foreach (WikiItem item in WikiItems.characters) {
			ActorCharacterScript[] actors = OpenCharacter(item.id);

			// Every race shows five actors, and exactly one child group of HexagonPlatform is
			// active at a time.
			Assert.Equal(5, actors.Length);
			Transform groups = Host.Object("HexagonPlatform").transform;
			Assert.Single(Enumerable.Range(0, groups.childCount), i => groups.GetChild(i).gameObject.activeSelf);
			foreach (ActorCharacterScript actor in actors) {
				Assert.Equal(item.sceneName, actor.race);
				Color expected = Character.GetColor(item.sceneName, actor.variation);
				// Only red, green and blue are compared, so the actor's alpha may differ from the
				// race colour.
				Assert.Equal(new Vector3(expected.r, expected.g, expected.b), new Vector3(actor.color.r, actor.color.g, actor.color.b));
				// The actor with variation 4, and only that one, wears the orange hologram
				// material in its first slot.
				Assert.Equal(actor.variation == 4, Materials(actor)[0].name == "Materials/Characters/HologramOrange");
				// The idle clip's name starts with the race name and Idle, and it is still playing
				// after the half-second wait.
				Assert.StartsWith(item.sceneName + "Idle", actor.lastAnimationPlayed);
				Assert.True(actor.animation.isPlaying);
			}
		}
	}

	[Fact]
	public void ColourVariationsFollowTheRace () {
		// Actors are picked by their place in the found array; slot 0 carries the variation's
		// texture, and slot 1 the alpha and rim settings that differ by race.
		ActorCharacterScript gooy = OpenCharacter(0)[2];
		Assert.Equal("Textures/Characters/Gooy2", Materials(gooy)[0].mainTexture.name);
		Assert.Equal(0.8f, Materials(gooy)[1].color.a);

		ActorCharacterScript cortex = OpenCharacter(4)[3];
		Assert.Equal(5f, Materials(cortex)[1].GetFloat("_RimPower"));
		Assert.Equal(1f, Materials(cortex)[1].color.a);

		ActorCharacterScript[] gooos = OpenCharacter(7);
		// Gooo variations switch decorations under the Body child of the mesh object: one shows
		// leaves without pins, another shows pins and hides the eyelash under Eye_L.
		Transform body = gooos[1].GetComponentInChildren<SkinnedMeshRenderer>().transform.FindChild("Body");
		Assert.True(body.FindChild("GoooLeaves").gameObject.activeSelf);
		Assert.False(body.FindChild("GoooPins").gameObject.activeSelf);
		body = gooos[3].GetComponentInChildren<SkinnedMeshRenderer>().transform.FindChild("Body");
		Assert.True(body.FindChild("GoooPins").gameObject.activeSelf);
		Assert.False(body.FindChild("Eye_L").FindChild("Eyelash").gameObject.activeSelf);
	}

	[Fact]
	public void IdleClipsFollowEachOther () {
		ActorCharacterScript hexabot = OpenCharacter(8)[0];
		Assert.True(hexabot.animation.isPlaying);

		// When a clip ends, another starts from its beginning.
		bool restarted = false;
		// The loop steps the host 75 times with an empty command and reads the time of whichever
		// clip played last; any drop in that time shows a clip starting over from its beginning.
		float last = hexabot.animation[hexabot.lastAnimationPlayed].time;
		for (int frame = 0; frame < 75; frame++) {
			Host.Run("");
			float time = hexabot.animation[hexabot.lastAnimationPlayed].time;
			restarted |= time < last;
			last = time;
		}
		Assert.True(restarted);

		// Called directly, OnAnimationEnded stops the animation and leaves the last clip at time
		// 0.
		hexabot.OnAnimationEnded();
		Assert.False(hexabot.animation.isPlaying);
		Assert.Equal(0f, hexabot.animation[hexabot.lastAnimationPlayed].time);
	}

	[Fact]
	public void DrippingRacesGetEndlessJellyDrops () {
		ActorCharacterScript[] gooys = OpenCharacter(0);
		// Searched from the group above the actor, over active objects only: the Gooy group has
		// five drop systems, all looping and playing with no JellyDropsScript, and one takes the
		// colour of actor 3.
		ParticleSystem[] drops = gooys[0].transform.parent.GetComponentsInChildren<ParticleSystem>();
		Assert.Equal(5, drops.Length);
		Assert.All(drops, d => Assert.True(d.loop && d.isPlaying && d.GetComponent<JellyDropsScript>() == null));
		Assert.Contains(drops, d => d.startColor.Equals(gooys[3].color));

		// Hexabots have no drop systems at all.
		Assert.Empty(OpenCharacter(8)[0].transform.parent.GetComponentsInChildren<ParticleSystem>());

		ActorCharacterScript commander = OpenCharacter(9)[0];
		Transform group = commander.transform.parent;
		// The Commander group has nine systems; five seconds later it still has nine and no
		// JellyDropsScript has appeared, so the count holds over time.
		Assert.Equal(9, group.GetComponentsInChildren<ParticleSystem>().Length);

		Host.Run("wait 5");

		Assert.Equal(9, group.GetComponentsInChildren<ParticleSystem>().Length);
		Assert.Empty(group.GetComponentsInChildren<JellyDropsScript>());
	}

	[Fact]
	public void GishStatusCycles () {
		ActorCharacterScript gish = OpenCharacter(6)[0];
		Assert.Equal("Standard", gish.status);
		Assert.EndsWith("Standard", gish.lastAnimationPlayed);

		Host.Run("call Gish ActorCharacterScript RotateGishStatus");
		// The rim material is fetched once, after the first call, so the checks after the third
		// call need the script to change that same material instance.
		Material rim = Materials(gish)[1];
		Assert.Equal("Liquid", gish.status);
		Assert.Equal(5f, rim.GetFloat("_RimPower"));
		Assert.Equal(1f, rim.GetColor("_RimColor").a);

		// The status cycles Standard, Liquid, Solid and back to Standard, and there the rim power
		// returns to 2.
		Host.Run("call Gish ActorCharacterScript RotateGishStatus");
		Assert.Equal("Solid", gish.status);
		Host.Run("call Gish ActorCharacterScript RotateGishStatus");
		Assert.Equal("Standard", gish.status);
		Assert.Equal(2f, rim.GetFloat("_RimPower"));
	}

	[Fact]
	public void CrittersGetAngryAndCalmDown () {
		ActorCharacterScript critter = OpenCharacter(5)[0];
		ParticleSystem flames = critter.flames.GetComponent<ParticleSystem>();
		Assert.False(flames.isPlaying);

		// The call names CharacterScript rather than ActorCharacterScript; anger swaps the body
		// texture for the angry one and starts the flames, and calming down swaps it back and
		// stops them.
		Host.Run("call Critter CharacterScript SetAnger true");
		Assert.Equal("Textures/Characters/CritterAngry0", Materials(critter)[0].mainTexture.name);
		Assert.True(flames.isPlaying);

		Host.Run("call Critter CharacterScript SetAnger false");
		Assert.Equal("Textures/Characters/Critter0", Materials(critter)[0].mainTexture.name);
		Assert.False(flames.isPlaying);
	}

	[Fact]
	public void CapsGoOnTheCapHolder () {
		ActorCharacterScript gooy = OpenCharacter(0)[0];
		// The instance takes the prefab's name, Prefabs/Characters/Beret, plus (Clone), as
		// Instantiate names copies; it becomes the holder's first child at the holder's exact
		// world position.
		Host.Run("call Gooy ActorCharacterScript LoadCap Beret");

		Transform holder = gooy.GetComponentInChildren<CapHolderScript>().transform;
		Assert.Equal("Prefabs/Characters/Beret(Clone)", holder.GetChild(0).name);
		Assert.Equal(holder.position, holder.GetChild(0).position);
	}

	[Fact]
	public void ObjectsShowTheirGroupAndUFHOsTheirCamera () {
		Host.Start();
		// Item 8 shows the UFHO group with the UFHO camera, and item 0 the Gem with the normal
		// camera; the second visit follows the first without a restart, so switching back is
		// checked too.
		Host.Run("click ObjectsButton", "click 8", "wait 1");

		Assert.True(Host.Object("UFHOJeevil").activeSelf);
		Assert.False(Host.Object("Gem").activeSelf);
		Assert.True(Host.Object("UFHOCamera").activeSelf);
		Assert.False(Host.Object("NormalCamera").activeSelf);

		Host.Run("click ObjectsButton", "click 0", "wait 1");

		Assert.True(Host.Object("Gem").activeSelf);
		Assert.True(Host.Object("NormalCamera").activeSelf);
	}
}
