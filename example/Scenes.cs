/*
 * Builds each scene as a plain object tree carrying the needed components, for the host and for
 * level loading. Register maps every planet's scene name, Characters and Objects to builders in
 * Engine.scenes, which the engine runs on the frame after a load is requested; the host calls
 * MainMenu directly. Each builder keeps its root or manager inactive while it assigns the scripts'
 * fields, so their Awake and OnEnable see complete references on activation. Small helpers make
 * named children, inactive groups and buttons bound to StateManager handlers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's scene files are not in the repository, so each scene is built here in code, in its
/// plainest form: just what the scripts look up or bind. A scene is built inactive, its inspector
/// fields set, then activated.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Each name becomes a button under MainUI whose click passes that same name to
	/// OnSocialNetworkButtonPressed.
	/// </summary>
	public static readonly string[] socialNetworks = { "GooglePlus", "Facebook", "Twitter", "TwitterDeveloper", "YouTube", "Greenlight", "Bandcamp", "GetOnGooglePlay", "GetOnAppStore", "LogoTiny" };

	// The scenes StateManager loads, by name.
	public static void Register () {
		foreach (WikiItem planet in WikiItems.planets) {
			string level = planet.sceneName;
			// Builders are keyed by each planet's sceneName, so two planets sharing a scene name
			// leave only the last builder. The builder captures level, a fresh local on each pass.
			Engine.scenes[level] = () => Planet(level);
		}
		Engine.scenes["Characters"] = Characters;
		Engine.scenes["Objects"] = Objects;
	}

	public static void MainMenu () {
		GameObject canvas = new GameObject("Canvas");
		GameObject mainUI = Panel(canvas, "MainUI");
		GameObject sectionUI = Panel(canvas, "SectionUI");
		GameObject itemUI = Panel(canvas, "ItemUI");
		// Only MainUI starts visible.
		sectionUI.SetActive(false);
		itemUI.SetActive(false);

		GameObject holder = Child(canvas, "Templates");
		// The holder is inactive, so the SectionButton template under it never wakes, updates or
		// shows; it only serves as sectionBtnPrefab.
		holder.SetActive(false);
		GameObject template = Child(holder, "SectionButton");
		template.AddComponent<Image>();
		template.AddComponent<Button>();
		Child(template, "Text").AddComponent<Text>();

		new GameObject("SceneRoot");
		new GameObject("AppStoreBadge");
		GameObject pivot = new GameObject("CameraPivot");
		Child(pivot, "Camera").AddComponent<Camera>();
		pivot.AddComponent<CameraPivot>();

		GameObject managerObject = new GameObject("StateManager");
		// The manager stays inactive while its fields are wired; the SetActive(true) at the end
		// wakes it with every reference set.
		managerObject.SetActive(false);
		StateManager manager = managerObject.AddComponent<StateManager>();
		manager.mainUI = mainUI;
		manager.sectionUI = sectionUI;
		manager.itemUI = itemUI;
		manager.introScreen = Child(mainUI, "IntroScreen");
		manager.infoScreen = Child(mainUI, "InfoScreen");
		manager.infoScreen.SetActive(false);
		manager.alsoOnText = Child(mainUI, "AlsoOnText").AddComponent<Text>();
		manager.sectionTitle = Child(sectionUI, "SectionTitle").AddComponent<Text>();
		manager.sectionButtonsContainer = Child(sectionUI, "SectionButtons");
		manager.itemTitle = Child(itemUI, "ItemTitle").AddComponent<Text>();
		manager.itemDescription = Child(itemUI, "ItemDescription").AddComponent<Text>();
		manager.itemToggleButton = Child(itemUI, "ItemToggleButton").AddComponent<Image>();
		manager.blackScreen = Child(canvas, "BlackScreen").AddComponent<Image>();
		manager.sectionBtnPrefab = template;
		manager.moreDetailsTex = new Sprite { name = "MoreDetails" };
		manager.closeTex = new Sprite { name = "Close" };

		// The buttons, wired as in the real menu.
		string[] sections = { "CharactersButton", "PlanetsButton", "ObjectsButton", "InfoButton" };
		for (int i = 0; i < sections.Length; i++) {
			// Each pass gets its own copy; otherwise the lambdas would share i and all pass 4, its
			// value after the loop. CharactersButton gets 0 and InfoButton gets 3.
			int section = i;
			Button(mainUI, sections[i], () => manager.OnNavButtonPressed(section));
		}
		// ItemToggleButton already holds its Image, and Button adds the Button to that same
		// object.
		Button(itemUI, "ItemToggleButton", manager.OnItemDescriptionPressed);
		foreach (string socialName in socialNetworks)
			Button(mainUI, socialName, () => manager.OnSocialNetworkButtonPressed(socialName));

		managerObject.SetActive(true);
	}

	// SceneRoot holding UFHO, a BoardManager for the level and the area listeners.
	static void Planet (string level) {
		GameObject root = Root();
		Child(root, "UFHO");
		// levelName is set while SceneRoot is still inactive, so the BoardManager sees it when
		// activation wakes it.
		Child(root, "BoardManager").AddComponent<BoardManager>().levelName = level;
		for (int i = 0; i < 7; i++)
			Child(root, "AreaListener" + i).AddComponent<RotationCropScript>();
		root.SetActive(true);
	}

	static void Characters () {
		GameObject root = Root();
		GameObject platformObject = Child(root, "HexagonPlatform");
		HexagonPlatform platform = platformObject.AddComponent<HexagonPlatform>();
		// Each race group goes to its field on the platform and stays inactive, as Races leaves
		// it.
		platform.commanders = Races(platformObject, "Commanders", Character.COMMANDER);
		platform.cortexes = Races(platformObject, "Cortexes", Character.CORTEX);
		platform.critters = Races(platformObject, "Critters", Character.CRITTER);
		platform.gishes = Races(platformObject, "Gishes", Character.GISH);
		platform.gooos = Races(platformObject, "Gooos", Character.GOOO);
		platform.gooys = Races(platformObject, "Gooys", Character.GOOY);
		platform.hexabots = Races(platformObject, "Hexabots", Character.HEXABOT);
		platform.jeevils = Races(platformObject, "Jeevils", Character.JEEVIL);
		platform.renegooys = Races(platformObject, "Renegooys", Character.RENEGOOY);
		platform.tremodillos = Races(platformObject, "Tremodillos", Character.TREMODILLO);
		root.SetActive(true);
	}

	// An inactive group of the race's actors, variations 0 to 4 (4 is the hologram).
	static GameObject Races (GameObject parent, string groupName, string race) {
		GameObject group = Child(parent, groupName);
		group.SetActive(false);
		for (int variation = 0; variation < 5; variation++) {
			GameObject actor = Child(group, race);
			// The actors in a group all share the race's name and stand 2 units apart on x:
			// variation 3 sits at x = 6.
			actor.transform.localPosition = new Vector3(variation * 2f, 0, 0);

			Animation animation = actor.AddComponent<Animation>();
			// A Gish gets each idle in three suffixed forms, nine 2-second clips; every other race
			// gets three, named race + Idle1 to Idle3.
			string[] suffixes = race == Character.GISH ? new[] { Character.STANDARD, Character.LIQUID, Character.SOLID } : new[] { "" };
			for (int i = 1; i <= 3; i++)
				foreach (string suffix in suffixes)
					animation.AddClip(new AnimationClip { name = race + "Idle" + i + suffix, length = 2f }, race + "Idle" + i + suffix);

			GameObject mesh = Child(Child(actor, "Model"), "Mesh");
			mesh.AddComponent<SkinnedMeshRenderer>().materials = new Material[] { new Material { name = race + "Body" }, new Material { name = race + "Detail" } };
			// Only a Gooo gets the body parts under its mesh: two eyes with lashes, leaves and
			// pins.
			if (race == Character.GOOO) {
				GameObject body = Child(mesh, "Body");
				Child(Child(body, "Eye_L"), "Eyelash");
				Child(Child(body, "Eye_R"), "Eyelash");
				Child(body, "GoooLeaves");
				Child(body, "GoooPins");
			}
			Child(actor, "CapHolder").AddComponent<CapHolderScript>();

			ActorCharacterScript script = actor.AddComponent<ActorCharacterScript>();
			script.variation = variation;
			script.generateJellyDrops = true;
			if (race == Character.CRITTER) {
				script.flames = Child(actor, "Flames");
				// A Critter's flames exist but don't start playing when the actor wakes.
				script.flames.AddComponent<ParticleSystem>().playOnAwake = false;
			}
		}
		return group;
	}

	static void Objects () {
		GameObject root = Root();
		GameObject platformObject = Child(root, "HexagonPlatformObjects");
		HexagonPlatformObjects platform = platformObject.AddComponent<HexagonPlatformObjects>();
		platform.gem = Group(platformObject, "Gem");
		platform.gooyUFHO = Group(platformObject, "UFHOGooy");
		platform.hexabotUFHO = Group(platformObject, "UFHOHexabot");
		platform.jeevilUFHO = Group(platformObject, "UFHOJeevil");
		platform.commanderUFHO = Group(platformObject, "UFHOCommander");
		platform.rooms = Group(platformObject, "Rooms");
		platform.red = Group(platformObject, "Red");
		platform.green = Group(platformObject, "Green");
		platform.purple = Group(platformObject, "Purple");
		platform.blue = Group(platformObject, "Blue");
		platform.teleport = Group(platformObject, "Teleport");
		Child(root, "NormalCamera").AddComponent<Camera>();
		// Only the normal camera is on until a UFHO is shown.
		platform.ufhoCamera = Group(root, "UFHOCamera");
		platform.ufhoCamera.AddComponent<Camera>();
		root.SetActive(true);
	}

	static GameObject Group (GameObject parent, string name) {
		GameObject group = Child(parent, name);
		group.SetActive(false);
		return group;
	}

	static GameObject Root () {
		GameObject root = new GameObject("SceneRoot");
		root.SetActive(false);
		return root;
	}

	static GameObject Child (GameObject parent, string name) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static GameObject Panel (GameObject parent, string name) {
		GameObject panel = Child(parent, name);
		panel.AddComponent<RectTransform>();
		return panel;
	}

	static void Button (GameObject parent, string name, Action onClick) {
		// An existing child of that name is reused, so a button can go on an object made earlier
		// instead of a second one.
		GameObject button = parent.transform.FindChild(name) != null ? parent.transform.FindChild(name).gameObject : Child(parent, name);
		button.AddComponent<Button>().onClick.AddListener(onClick);
	}
}
