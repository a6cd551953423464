/*
 * Exercises the wiki menu through clicks, drags and waits, checking which panels are on screen by
 * their anchored y, the labels and sprites shown, the scene loaded for an entry and the URLs
 * opened. Panels rest at fixed heights: MainUI at 0 or -1570, SectionUI at 0 or -1776, ItemUI at
 * 0, -1480 or -1920, and waits of 0.5 to 1 second let them arrive.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {
	[Fact]
	public void StartShowsTheMenuWithPanelsOutOfView () {
		// Start prints the sign-in attempt and hides the store badge while keeping its note text.
		string output = Host.Start();

		Assert.Contains("sign-in tried", output);
		Assert.False(Host.Object("AppStoreBadge").activeSelf);
		Assert.Equal("(also on the AppStore)", Host.Get<Text>("AlsoOnText").text);
		Assert.Equal(-1776, Host.Y("SectionUI"));
		Assert.Equal(-1920, Host.Y("ItemUI"));
		Assert.Equal(0, Host.Y("MainUI"));
		Assert.Equal(Color.black, Host.Get<Image>("BlackScreen").color);
	}

	[Fact]
	public void EachSectionListsItsEntries () {
		Host.Start();
		string[] sections = { "CharactersButton", "PlanetsButton", "ObjectsButton" };
		WikiItem[][] items = { WikiItems.characters, WikiItems.planets, WikiItems.objects };
		string[] titles = { "CHARACTERS", "PLANETS", "OBJECTS" };

		// Sections are clicked in turn without restarting, so switching straight from one open
		// section to another must rebuild the list.
		for (int s = 0; s < sections.Length; s++) {
			Host.Run("click " + sections[s], "wait 0.5");

			Transform container = Host.Object("SectionButtons").transform;
			Assert.Equal(items[s].Length, container.childCount);
			for (int i = 0; i < container.childCount; i++) {
				// Child buttons are named by item id and labelled with the full name, in table
				// order.
				Assert.Equal(items[s][i].id.ToString(), container.GetChild(i).name);
				Assert.Equal(items[s][i].fullName, container.GetChild(i).GetComponentInChildren<Text>().text);
			}
			Assert.Equal(titles[s], Host.Get<Text>("SectionTitle").text);
			Assert.Equal(-1570, Host.Y("MainUI"));
			Assert.Equal(0, Host.Y("SectionUI"));
		}
	}

	[Fact]
	public void PressingTheSectionAgainBringsTheEntryBack () {
		Host.Start();
		// Child buttons are named by item id, so click 2 opens that entry; pressing the section
		// button then returns to the list and drops the entry out of view.
		Host.Run("click CharactersButton", "click 2", "wait 1", "click CharactersButton", "wait 0.5");
		Assert.Equal(0, Host.Y("SectionUI"));
		Assert.Equal(-1920, Host.Y("ItemUI"));

		// A further press brings back the entry opened before, Tremodillos, with its details
		// closed.
		Host.Run("click CharactersButton", "wait 0.5");

		Assert.Equal(-1776, Host.Y("SectionUI"));
		Assert.Equal(-1480, Host.Y("ItemUI"));
		Assert.Equal("MoreDetails", Host.Get<Image>("ItemToggleButton").sprite.name);
		Assert.Equal("Tremodillos", Host.Get<Text>("ItemTitle").text);
	}

	[Fact]
	public void InfoSwapsTheIntroScreenAndBringsTheMenuBack () {
		Host.Start();
		Host.Run("click PlanetsButton", "wait 0.5", "click InfoButton", "wait 0.5");

		Assert.True(Host.Object("InfoScreen").activeSelf);
		Assert.False(Host.Object("IntroScreen").activeSelf);
		Assert.Equal(0, Host.Y("MainUI"));
		Assert.Equal(-1776, Host.Y("SectionUI"));
	}

	[Fact]
	public void OpeningAnEntryLoadsItsSceneOnce () {
		Host.Start();
		GameObject mainRoot = GameObject.Find("SceneRoot");
		Host.Run("click CharactersButton", "click 3", "wait 1");

		Assert.Equal("Jeevils", Host.Get<Text>("ItemTitle").text);
		Assert.Equal(WikiItems.characters[3].description, Host.Get<Text>("ItemDescription").text);
		Assert.Equal(-1776, Host.Y("SectionUI"));
		Assert.Equal(-1480, Host.Y("ItemUI"));
		// Unity's overloaded == reports destroyed objects as null, which Assert.Null would not
		// see, so this checks that the menu scene root is destroyed once the entry loads.
		Assert.True(mainRoot == null);
		GameObject loaded = GameObject.Find("LatestSceneRoot");
		Assert.NotNull(loaded.GetComponentInChildren<HexagonPlatform>());
		Assert.Equal("Materials/Skyboxes/SpaceSkybox", RenderSettings.skybox.name);
		Assert.Equal((Color)new Color32(88, 89, 94, 255), RenderSettings.ambientLight);
		Assert.Equal(0f, Host.Get<Image>("BlackScreen").color.a);

		// Opening the same entry again must keep the loaded root and not add a second one.
		Host.Run("click CharactersButton", "click 3", "wait 1");

		Assert.True(loaded != null);
		Assert.Single(Engine.All(), go => go.name == "LatestSceneRoot");
		Assert.Equal(0f, Host.Get<Image>("BlackScreen").color.a);
	}

	[Fact]
	public void DetailsToggleOpensAndLowersTheEntry () {
		Host.Start();
		Host.Run("click ObjectsButton", "click 0", "wait 1", "click ItemToggleButton", "wait 0.5");
		Assert.Equal(0, Host.Y("ItemUI"));
		Assert.Equal("Close", Host.Get<Image>("ItemToggleButton").sprite.name);

		Host.Run("click ItemToggleButton", "wait 0.5");
		Assert.Equal(-1480, Host.Y("ItemUI"));
		Assert.Equal("MoreDetails", Host.Get<Image>("ItemToggleButton").sprite.name);
	}

	[Fact]
	public void SocialButtonsOpenTheirUrls () {
		Host.Start();
		string output = Host.Run(Scenes.socialNetworks.Select(name => "click " + name).ToArray());

		// Each network must open its own URL, since duplicate lines would lower the distinct
		// count.
		string[] urls = output.Split('\n').Where(line => line.StartsWith("OpenURL: http://")).ToArray();
		Assert.Equal(Scenes.socialNetworks.Length, urls.Distinct().Count());
		Assert.Contains("OpenURL: http://facebook.studio.example", output);
	}

	[Fact]
	public void DragTurnsTheCameraWhichThenTurnsByItselfUpToItsMaximum () {
		Host.Start();
		Transform pivot = Host.Object("CameraPivot").transform;

		Host.Run("drag 30");
		float dragged = pivot.localEulerAngles.y;
		// A 30-unit drag turns the pivot 5 degrees, six units per degree.
		Assert.Equal(5f, dragged, 2);

		// For 3.5 seconds after the drag the camera stays still; then it turns by itself, slowly
		// at first and about 4 degrees per second once at full speed.
		Host.Run("wait 3.5");
		Assert.Equal(dragged, pivot.localEulerAngles.y, 3);

		Host.Run("wait 2");
		float early = pivot.localEulerAngles.y;
		Host.Run("wait 1");
		float slow = pivot.localEulerAngles.y - early;
		Host.Run("wait 6");
		float before = pivot.localEulerAngles.y;
		Host.Run("wait 1");
		float fast = pivot.localEulerAngles.y - before;

		Assert.True(slow > 0 && slow < fast);
		Assert.Equal(4f, fast, 1);
	}
}
