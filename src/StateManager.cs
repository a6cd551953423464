/*
 * Runs the app's menu flow and the loading of the 3D scenes behind it. Navigation buttons call
 * OnNavButtonPressed, which refills the section list with one button per entry of that section's
 * WikiItems array and slides the main, section and item panels with DOTween. Those buttons call
 * OnItemButtonPressed, which shows the item's text and starts LoadScene. Loading swaps between two
 * scene-root slots behind a black overlay that fades out once the additive load ends. The flags
 * mainUIvisible, sectionUIvisible and itemUIstate record where each panel is headed and change as
 * soon as a tween starts, not when it ends.
 */
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StateManager : Singleton<StateManager> {
    public string lastItemPressed;

    public GameObject mainUI;
    public GameObject sectionUI;
    public GameObject itemUI;
    public GameObject introScreen;
    public GameObject infoScreen; // info section
    public GameObject sectionButtonsContainer;

    public Image blackScreen;
    public Image itemToggleButton;
    public Text alsoOnText;
    public Text sectionTitle;
    public Text itemTitle;
    public Text itemDescription;
    public GameObject sectionBtnPrefab;

    public Sprite moreDetailsTex;
    public Sprite closeTex;

    /// <summary>
    /// Two slots, one for the live scene's root and one for the next; currentSceneRoot says which
    /// slot is live and SwapId flips it.
    /// </summary>
    private GameObject[] sceneRoot;
    private GameObject[] sectionBtns;

    private int currentSceneRoot;
    /// <summary>
    /// Indexed by the int value of Section, so Characters 0, Planets 1 and Objects 2 map to these
    /// titles in order.
    /// </summary>
    private string[] sectionNames = new string[] { "CHARACTERS", "PLANETS", "OBJECTS"};

    private bool mainUIvisible = true;
    private bool sectionUIvisible;

    private ItemUIState itemUIstate;

    public Section currentSection;

    public delegate void CameraDragAction(float amount);
    public static event CameraDragAction OnDragCamera;

    /// <summary>
    /// Values are what OnNavButtonPressed receives as sectionId; Intro only marks the starting
    /// state.
    /// </summary>
    public enum Section {
        Intro = -1,
        Characters = 0,
        Planets = 1,
        Objects = 2,
        Info = 3
    }

    /// <summary>
    /// Each value is the panel's anchored y position, so ToggleItemUI casts the state to int and
    /// tweens straight to it; lower values sit further down.
    /// </summary>
    private enum ItemUIState {
        Open = 0,
        Lowered = -1480,
        Hidden = -1920
    }

    /// <summary>
    /// Runs before Start: stores the root already in the hierarchy in slot 0 so the first load has
    /// something to remove, and lowers background loading priority so async loads take less time
    /// from each frame.
    /// </summary>
    private void Awake() {
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        mainUI.gameObject.SetActive(true);
        currentSection = Section.Intro;

        sceneRoot = new GameObject[2];
        sceneRoot[0] = GameObject.Find("SceneRoot");

        currentSceneRoot = 0;
        // GameObject.Find returns only active objects, so the badge must be active in the scene at
        // startup for this to find it.
        GameObject.Find("AppStoreBadge").SetActive(false);
        alsoOnText.text = "(also on the AppStore)";
    }

    void OnPlayerAuthenticated() {
        Debug.Log("Authentication success");
    }

    public void Start() {
        // Activate the Google Play Games platform
        GooglePlayGames.PlayGamesPlatform.Activate();

        // authenticate user:
        Social.localUser.Authenticate((bool success) => {});

        // hide screens
        blackScreen.color = Color.black;

        // The section panel starts at -1776, the same hidden y ToggleSectionUI uses, to match
        // sectionUIvisible starting false.
        Vector2 tempPosition = sectionUI.GetComponent<RectTransform>().anchoredPosition;
        tempPosition.y = -1776;
        sectionUI.GetComponent<RectTransform>().anchoredPosition = tempPosition;
        sectionUI.SetActive(true);

        tempPosition = itemUI.GetComponent<RectTransform>().anchoredPosition;
        tempPosition.y = (int)ItemUIState.Hidden;
        itemUI.GetComponent<RectTransform>().anchoredPosition = tempPosition;
        itemUI.SetActive(true);
    }
    
    /// <summary>
    /// Slides the main panel between y 0 and -1570 over 0.3 seconds; the flag flips at once, so the
    /// next call targets the opposite end even if this tween is still running.
    /// </summary>
    private void ToggleMainUI() {
        float newHeight = 0;

        if (mainUIvisible)
            newHeight = -1570;

        DOTween.ToAxis(() => {
            return mainUI.GetComponent<RectTransform>().anchoredPosition;
        },
            x => {
            mainUI.GetComponent<RectTransform>().anchoredPosition = x;
        },
            newHeight, 0.3f, AxisConstraint.Y);

        mainUIvisible = !mainUIvisible;
    }

    private void ToggleSectionUI(bool on) {
        // Does nothing when the panel is already shown or hidden as requested; otherwise tweens
        // between 0 for shown and -1776 for hidden.
        if (sectionUIvisible == on)
            return;

        float newHeight = 0;

        if (sectionUIvisible)
            newHeight = -1776;

        DOTween.ToAxis(() => {
            return sectionUI.GetComponent<RectTransform>().anchoredPosition;
        },
            x => {
                sectionUI.GetComponent<RectTransform>().anchoredPosition = x;
            },
            newHeight, 0.3f, AxisConstraint.Y);

        sectionUIvisible = !sectionUIvisible;
    }

    private void ToggleItemUI(ItemUIState newPosition) {
        // Skips the tween when the stored state already equals the request; going from Lowered to
        // Open, for example, tweens y from -1480 to 0.
        if (itemUIstate == newPosition)
            return;

        DOTween.ToAxis(() => {
            return itemUI.GetComponent<RectTransform>().anchoredPosition;
        },
            x => {
                itemUI.GetComponent<RectTransform>().anchoredPosition = x;
            },
            (int) newPosition, 0.3f, AxisConstraint.Y);

        itemUIstate = newPosition;
    }

    public void OnNavButtonPressed(int sectionId) {
        // Reports full progress on an achievement on every navigation press; the result callback
        // does nothing.
        Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100.0f, (bool success) => {
        });
        // For example, sectionId 1 becomes Section.Planets.
        Section nextSection = (Section) sectionId;

        // if same section button was clicked again and currently showing an item
        if (nextSection == currentSection && itemUIstate == ItemUIState.Hidden) {
            // When the item panel of the current section is hidden, pressing that section again
            // brings back the last item's panel in its lowered state, as long as an item has been
            // opened; for Info nothing changes. Either way the method returns before the list is
            // rebuilt.
            if (nextSection != Section.Info && string.IsNullOrEmpty(lastItemPressed) == false) {
                ToggleSectionUI(false);
                ToggleItemUI(ItemUIState.Lowered);
                itemToggleButton.sprite = moreDetailsTex;
            }
            return;
        }

        // Leaving the intro for Info swaps the intro screen for the info screen; other sections
        // leave the intro screen as it is.
        if (nextSection == Section.Info && introScreen.activeSelf) {
            infoScreen.SetActive(true);
            introScreen.SetActive(false);
        }

        // don't fill info sections with buttons
        if (nextSection != Section.Info) {
            // remove previous section btns
            for (int i = 0; i < sectionButtonsContainer.transform.childCount; i++) {
                // Destroy only takes effect at the end of the frame, so childCount stays the same
                // during this loop and every old button is reached.
                Destroy(sectionButtonsContainer.transform.GetChild(i).gameObject);
            }

            WikiItem[] sectionArr = GetRightArray(nextSection);
            
            foreach (WikiItem item in sectionArr) {
                GameObject newBtn = (GameObject) Instantiate(sectionBtnPrefab);
                // The button name carries the item id, which OnItemButtonPressed parses back and
                // uses as the array index, so ids must match array positions.
                newBtn.name = item.id.ToString();

                newBtn.GetComponentInChildren<Text>().text = item.fullName;
                // newBtn is declared inside the loop, so each listener captures its own button.
                newBtn.GetComponent<Button>().onClick.AddListener(() => OnItemButtonPressed(newBtn.name));
                newBtn.transform.parent = sectionButtonsContainer.transform;
                newBtn.transform.localScale = Vector3.one; //localScale is lost after instantiation
            }
        }

        // The main panel is hidden for list sections and shown for Info; checking the flag first
        // keeps a toggle from moving it the wrong way.
        if (mainUIvisible) {
            if (nextSection != Section.Info)
                ToggleMainUI();
        } else {
            if (nextSection == Section.Info)
                ToggleMainUI();
        }

        // Info has no list, so the section panel goes down; the other sections bring it up.
        if (nextSection == Section.Info) {
            ToggleSectionUI(false);
        } else {
            ToggleSectionUI(true);        
        }

        // Any item panel is pushed fully off-screen whenever a new section is entered.
        ToggleItemUI(ItemUIState.Hidden);
        currentSection = nextSection;

        // sectionNames has only three entries, so Info leaves the title as it was.
        if (currentSection != Section.Info)
            sectionTitle.text = sectionNames[(int) currentSection];
    }

    /// <summary>
    /// Opens an item from the current section's list: the section panel drops, and the item panel
    /// rises to Lowered with the more-details icon.
    /// </summary>
    public void OnItemButtonPressed(string itemName) {
        int index = int.Parse(itemName);

        WikiItem[] sectionArr = GetRightArray(currentSection);
        WikiItem item = sectionArr[index];

            ToggleSectionUI(false);
            ToggleItemUI(ItemUIState.Lowered);

            itemToggleButton.sprite = moreDetailsTex;

        // Pressing the item whose scene is already loaded only re-shows the panels; the text and
        // scene are left unchanged.
        if (lastItemPressed == item.sceneName)
            return;

        itemTitle.text = item.fullName;
        itemDescription.text = item.description;

        // Planets each load their own scene, while characters and objects each share one scene per
        // section; Intro and Info load nothing.
        switch (currentSection) {
            case Section.Planets:
                LoadScene(item.sceneName);
                break;
            case Section.Characters:
                LoadScene("Characters");
                break;

            case Section.Objects:
                LoadScene("Objects");
                break;
        }

        // Stored as soon as loading starts, so a second press while the load is still running hits
        // the early return above.
        lastItemPressed = item.sceneName;
    }

    /// <summary>
    /// Switches the item panel between Open and Lowered and swaps the button icon to match; from
    /// Hidden it goes to Open.
    /// </summary>
    public void OnItemDescriptionPressed() {
        if (itemUIstate == ItemUIState.Open) {
            ToggleItemUI(ItemUIState.Lowered);
            itemToggleButton.sprite = moreDetailsTex;
        } else {
            ToggleItemUI(ItemUIState.Open);
            itemToggleButton.sprite = closeTex;
        }
    }

    public void OnCameraDragged(BaseEventData eventData) {
        // Casts the drag event to PointerEventData and passes its horizontal pointer delta to
        // OnDragCamera subscribers such as CameraPivot.
        OnDragCamera(((PointerEventData)eventData).delta.x);
    }

    public void OnSocialNetworkButtonPressed(string socialName) {
        // Maps the button's name to a fixed web address and opens it; a name with no case leaves
        // url at its initial value.
        string url = string.Empty;

        switch (socialName) {
            case "GooglePlus":
                url = "http://plus.studio.example/posts";
                break;
            case "Facebook":
                url = "http://facebook.studio.example";
                break;
            case "Twitter":
                url = "http://twitter.studio.example/game";
                break;
            case "TwitterDeveloper":
                url = "http://twitter.studio.example/developer";
                break;
            case "YouTube":
                url = "http://video.studio.example";
                break;
            case "Greenlight":
                url = "http://store.studio.example/greenlight";
                break;
            case "Bandcamp":
                url = "http://music.studio.example/soundtrack";
                break;
            case "GetOnGooglePlay":
                url = "http://store.studio.example/android";
                break;
            case "GetOnAppStore":
                url = "http://store.studio.example/ios";
                break;
            case "LogoTiny":
                url = "http://www.studio.example";
                break;
        }

        Application.OpenURL(url);
    }

    /// <summary>
    /// Returns the WikiItems array for a list section; Intro and Info have none and get null.
    /// </summary>
    public WikiItem[] GetRightArray(Section s) {
        switch (s) {
            case Section.Characters:
                return WikiItems.characters;

            case Section.Objects:
                return WikiItems.objects;

            case Section.Planets:
                return WikiItems.planets;
        }
        return null;
    }

    public void LoadScene(string levelName) {
        // Runs as a coroutine on this object, so the load stops if the object is disabled or
        // destroyed.
        StartCoroutine(LoadAdditiveLevel(levelName));
    }

    /// <summary>
    /// Removes the current root, covers the screen, picks a skybox by scene name, loads the level
    /// additively and waits for it, then takes the new level's SceneRoot into the other slot and
    /// fades the overlay out over 0.5 seconds.
    /// </summary>
    IEnumerator LoadAdditiveLevel(string levelName) {
        if (sceneRoot[currentSceneRoot] != null) {
            // Deactivating first hides the old root at once, since Destroy waits until the end of
            // the frame, and also keeps the later Find from matching it.
            sceneRoot[currentSceneRoot].SetActive(false);
            Destroy(sceneRoot[currentSceneRoot]);
        }

        blackScreen.color = Color.black;

        switch (levelName) {
            case "CloudCity":
                RenderSettings.skybox = Resources.Load("Materials/Skyboxes/SunsetSkybox") as Material;
                break;
            case "Spaceport":
            case "SpaceWalk":
            case "Characters":
            case "Objects":
                RenderSettings.skybox = Resources.Load("Materials/Skyboxes/SpaceSkybox") as Material;
                break;
            default:
                // Scenes with no case here get no skybox.
                RenderSettings.skybox = null;
                break;
        }

        SceneRenderSettings.TransferSettings(levelName);

        AsyncOperation async = Application.LoadLevelAdditiveAsync(levelName);
        // Execution resumes here only after the level has finished loading.
        yield return async;

        currentSceneRoot = SwapId();
        // Find returns the active object named SceneRoot, which by now is the loaded level's root.
        sceneRoot[currentSceneRoot] = GameObject.Find("SceneRoot");
        sceneRoot[currentSceneRoot].SetActive(true);
        // Renaming keeps the next load's Find from returning this root instead of the newly loaded
        // one.
        sceneRoot[currentSceneRoot].name = "LatestSceneRoot";
        
        DOTween.ToAlpha(
        () => blackScreen.color,
        x => blackScreen.color = x,
        0f, 0.5f);
    }

    /// <summary>
    /// Flips between the two slots: 0 gives 1, and 1 gives 0.
    /// </summary>
    private int SwapId() {
        return (currentSceneRoot == 0) ? 1 : 0;
    }
}
