/*
 * Tests for the settings menu, with Controll's taps and swipes checked on the title screen.
 * SettingsScene loads a scene and builds a Settings component whose panels and Menu-layer buttons
 * sit under a root at x=100. It also builds the title art, title menu, how-to and gear holder,
 * activates them, and calls Frames(20) before any test runs. Tests click through Hold, Hit and
 * Escape, which aim Input.mousePosition through the settings camera. They read the main panel's
 * layout back through Shown(). SettingsTests runs on the title scene and LevelSettingsTests on
 * Level1.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The settings menu as its scenes build it, seen by its own camera at x=100, with the title's art.
/// </summary>
public abstract class SettingsScene : GameTest {
	/// <summary>
	/// The Settings under test; the constructor fills every panel and button field on it.
	/// </summary>
	protected readonly Settings S;
	/// <summary>
	/// The camera on the settings root, also assigned as S.settingsCam; Hold converts world
	/// positions through it, so a click lands where that camera sees the target.
	/// </summary>
	protected readonly Camera Sc;

	protected SettingsScene(string scene) : base(scene) {
		GameObject root = Make("Settings", 100, 0), menu = Make("Menu", 0, 0, root.transform);
		S = root.AddComponent<Settings>();
		Sc = S.settingsCam = root.AddComponent<Camera>();
		Sc.orthographic = true;
		S.menu = menu;
		S.xOffset = -4;
		S.gearOffset = 1;
		// The main panel is assigned and its transform kept as p, the parent of the seven buttons
		// that Shown lists.
		Transform p = (S.mainPanel = Make("Main", 0, 0, menu.transform)).transform;
		S.mainMenuBackButton = B("Back", menu.transform, 3);
		S.closeSettings = B("Close", p);
		S.returnToGame = B("Return", p);
		S.how = B("How", p);
		((BoxCollider)S.how).size = new Vector3(1, 0.5f, 1);
		S.volume = B("Volume", p);
		S.language = B("Language", p);
		S.backToMenu = B("Back", p);
		S.exitGame = B("Exit", p);
		Transform v = (S.volumePanel = Make("Volume", 0, 0, menu.transform)).transform;
		S.volumeReturn = B("Return", v, -1);
		// The drag test expects a handle at x=-1 on this 4-long bar to give volume 0.25.
		VolumeSlider slider = root.AddComponent<VolumeSlider>();
		slider.handle = B("Handle", v);
		slider.barLength = 4;
		Transform l = (S.languagePanel = Make("Language", 0, 0, menu.transform)).transform;
		S.languageReturn = B("Return", l);
		// The TextMeshPro and the XmlText keyed "Return" let the language test read the label
		// before and after a switch ("Return", then "Tilbage").
		S.languageReturn.gameObject.AddComponent<TextMeshPro>();
		S.languageReturn.gameObject.AddComponent<XmlText>().key = "Return";
		// Both pointers start at 0; the language test expects them at the heights of the English
		// and Danish entries.
		S.languagePointer = Make("Pointer", 0, 0, l).transform;
		S.languagePointerR = Make("PointerR", 0, 0, l).transform;
		S.fade = Make("Fade", 0, 0, root.transform).AddComponent<SpriteRenderer>();
		S.gear = B("Gear", root.transform).gameObject.AddComponent<SpriteRenderer>();
		// Two sprites; the cut-scene test expects the second one while input is blocked.
		S.gearSprites = new[] { new Sprite(), new Sprite() };

		// The art is built outside the settings root; its sideMove of 4 is the x the gear test
		// expects for the image once the menu is open.
		ExperienceAnim art = Make("Art", 0, 0).AddComponent<ExperienceAnim>();
		art.image = Make("Image", 0, 0);
		art.text = Make("Text", 0, 0);
		art.overlay = Make("Overlay", 0, 0).AddComponent<SpriteRenderer>();
		art.sideMove = 4;
		art.menu = Make("Title menu", 0, 0).AddComponent<MainMenu>();
		art.menu.startGame = Make("Start", 0, 0);
		art.menu.newGame = Make("New game", 0, 0);
		art.menu.resume = Make("Resume", 0, 0);
		HowTo howTo = Make("HowTo", 0, 0).AddComponent<HowTo>();
		howTo.panel = Make("How-to", 0, 0);
		// Activates the art, the title menu, the how-to, a new MainMenuGear holder and, last, the
		// Settings root.
		foreach (Component c in new Component[] { art, art.menu, howTo, Make("Gear holder", 0, 0).AddComponent<MainMenuGear>(), S }) {
			c.gameObject.SetActive(true);
		}
		Frames(20);
	}

	/// <summary>
	/// A Menu-layer button, lower than the how-to button's 0.5 so that stacked buttons do not touch.
	/// </summary>
	private static Collider B(string name, Transform parent, float y = 0) {
		GameObject go = Box(name, 0, y, parent);
		go.layer = LayerMask.NameToLayer("Menu");
		go.GetComponent<BoxCollider>().size = new Vector3(1, 0.25f, 1);
		go.SetActive(true);
		return go.GetComponent<Collider>();
	}

	/// <summary>
	/// Leaves the mouse held after one frame; Release or a later Hit ends the press.
	/// </summary>
	protected void Hold(Component target) {
		Input.mousePosition = Sc.WorldToScreenPoint(target.transform.position);
		Input.MouseHeld = true;
		Frames(1);
	}

	protected void Hit(Component target) {
		Hold(target);
		Release();
	}

	/// <summary>
	/// Thirty frames follow the key press, the same wait the gear test uses after opening the menu.
	/// </summary>
	protected static void Escape() {
		Input.PressKey(KeyCode.Escape);
		Frames(30);
	}

	/// <summary>
	/// The main panel's shown buttons, each with its height in quarter units.
	/// </summary>
	protected string Shown() {
		string shown = "";
		foreach (Collider c in new[] { S.closeSettings, S.returnToGame, S.how, S.volume, S.language, S.backToMenu, S.exitGame }) {
			if (c.gameObject.activeSelf) {
				shown += c.name + c.transform.localPosition.y * 4 + " ";
			}
		}
		return shown;
	}
}

/// <summary>
/// Settings on the title screen, and Controll's taps and swipes.
/// </summary>
public class SettingsTests : SettingsScene {
	public SettingsTests() : base("TitleScreen_New") { }

	[Fact]
	public void GearSlidesTheArtAsideAndTurnsCloseEscapeAndBackCloseTheMenu() {
		Collider gear = S.gear.GetComponent<Collider>();
		Assert.True(S.gear.enabled && gear.enabled);
		// The gear opens the menu, slides the image to x=4 and turns the gear to 90 degrees.
		Hit(gear);
		Frames(30);
		Assert.True(S.menu.activeSelf);
		Assert.Equal(4, ExperienceAnim.Inst.image.transform.localPosition.x, 3);
		Assert.Equal(90, S.gear.transform.localRotation.eulerAngles.z, 1);
		Hit(S.closeSettings);
		Assert.False(S.menu.activeSelf);
		Frames(30);
		Assert.Equal(0, ExperienceAnim.Inst.image.transform.localPosition.x, 3);
		// Escape toggles the menu; the third Escape reopens it so the back button has something to
		// close.
		Escape();
		Assert.True(S.menu.activeSelf);
		Escape();
		Assert.False(S.menu.activeSelf);
		Escape();
		Hit(S.mainMenuBackButton);
		Assert.False(S.menu.activeSelf);
	}

	[Fact]
	public void GearAndEscapeAreDeadWhileInputIsBlockedOrTheArtIsOut() {
		// While a cut scene plays, the gear shows its second sprite and neither a click nor Escape
		// opens the menu.
		CutScene.IsPlaying = true;
		Frames(1);
		Assert.Same(S.gearSprites[1], S.gear.sprite);
		Hit(S.gear);
		Escape();
		Assert.False(S.menu.activeSelf);
		CutScene.IsPlaying = false;
		// With the art moved out by HideImage, Escape stays dead even after the cut scene ends.
		ExperienceAnim.HideImage(() => { });
		Escape();
		Assert.False(S.menu.activeSelf);
	}

	[Fact]
	public void MainPanelStacksTheTitleButtonsByTheHowToHeightOnDesktopAndMobile() {
		Escape();
		Assert.Equal("Close5 How3 Volume1 Language-1 Exit-3 ", Shown());
		// The menu is closed and reopened so that it is laid out again with the mobile flag set;
		// Exit is then dropped and the rest recentred.
		Escape();
		Application.isMobilePlatform = true;
		Escape();
		Assert.Equal("Close4 How2 Volume0 Language-2 ", Shown());
	}

	[Fact]
	public void HowToHidesTheMenuUntilItIsClosed() {
		Escape();
		Hit(S.how);
		Assert.False(S.menu.activeSelf);
		Assert.True(HowTo.Inst.panel.activeSelf);
		// Clicks the settings root at x=100, in front of the camera, which closes the how-to and
		// brings back the main panel.
		Hit(S);
		Frames(40);
		Assert.False(HowTo.Inst.panel.activeSelf);
		Assert.True(S.menu.activeSelf && S.mainPanel.activeSelf);
	}

	[Fact]
	public void DraggingTheVolumeHandleSetsTheVolume() {
		Escape();
		Hit(S.volume);
		Transform handle = S.GetComponent<VolumeSlider>().handle.transform;
		Assert.True(S.volumePanel.activeSelf && handle.gameObject.activeInHierarchy);
		Hold(handle);
		// Drags the handle one unit left of the volume panel's centre.
		Input.mousePosition = Sc.WorldToScreenPoint(S.volumePanel.transform.position - Vector3.right);
		Frames(1);
		Release();
		Assert.Equal(0.25f, AkSoundEngine.RTPCs["volume"], 3);
		Assert.Equal(-1, handle.localPosition.x, 3);
		Hit(S.volumeReturn);
		Assert.True(S.mainPanel.activeSelf && !S.volumePanel.activeSelf);
	}

	[Fact]
	public void PickingALanguageRelabelsTheTextsAndMovesThePointers() {
		Escape();
		Hit(S.language);
		Frames(1);
		GameObject danish = GameObject.Find("Danish");
		Assert.Equal(GameObject.Find("English").transform.localPosition.y, S.languagePointer.localPosition.y, 3);
		Assert.Equal("Return", S.languageReturn.GetComponent<TextMeshPro>().text);
		Hit(danish.transform);
		Frames(20);
		Assert.Equal("Tilbage", S.languageReturn.GetComponent<TextMeshPro>().text);
		Assert.Equal("Danish", danish.GetComponent<TextMeshPro>().text);
		Assert.Equal(danish.transform.localPosition.y, S.languagePointerR.localPosition.y, 3);
	}

	[Fact]
	public void ExitGameQuits() {
		Escape();
		Hit(S.exitGame);
		Assert.True(Application.HasQuit);
	}

	/// <summary>
	/// Subscribes to Controll's three events, runs play, then unsubscribes. Each tap is logged as
	/// the collider name plus its start flag, e.g. "BoxTrue".
	/// </summary>
	private static string Record(Action play) {
		List<string> got = new List<string>();
		Action<Collider, bool> tap = (c, start) => got.Add(c.name + start);
		Action<Vector2, Vector2> swipe = (to, from) => got.Add("swipe");
		Action stop = () => got.Add("stop");
		Controll.onTappedCollider += tap;
		Controll.onSwipeStart += swipe;
		Controll.onSwipeStop += stop;
		play();
		Controll.onTappedCollider -= tap;
		Controll.onSwipeStart -= swipe;
		Controll.onSwipeStop -= stop;
		return string.Join(" ", got);
	}

	[Fact]
	public void ControllRaisesTapsOnPressAndReleaseAndSwipesOnADrag() {
		GameObject box = Box("Box", 0, 0);
		box.SetActive(true);
		// A plain tap gives a start and an end tap; a release 100 off gives a start tap, then a
		// swipe and its stop.
		Assert.Equal("BoxTrue BoxFalse BoxTrue swipe stop", Record(() => { Tap(box); Tap(box, 100); }));
	}

	[Fact]
	public void AnOpenMenuOrACutSceneHoldsTapsAndSwipesBack() {
		GameObject box = Box("Box", 0, 0);
		box.SetActive(true);
		Escape();
		// With the menu open, and later during a cut scene, nothing is raised at all.
		Assert.Equal("", Record(() => Tap(box, 100)));
		Escape();
		CutScene.IsPlaying = true;
		Assert.Equal("", Record(() => Tap(box, 100)));
	}
}

/// <summary>
/// Settings in a level.
/// </summary>
public class LevelSettingsTests : SettingsScene {
	public LevelSettingsTests() : base("Level1") { }

	[Fact]
	public void EscapeFadesInTheLevelButtonsAndReturnClosesThem() {
		Escape();
		// In a level the fade is fully opaque and the title back button is hidden. Return and Back
		// take the places of Close and Exit.
		Assert.Equal(1, S.fade.color.a, 3);
		Assert.False(S.mainMenuBackButton.gameObject.activeSelf);
		Assert.Equal("Return4 How2 Volume0 Back-2 ", Shown());
		Hit(S.returnToGame);
		Assert.False(S.menu.activeSelf);
		Frames(20);
		Assert.False(S.fade.gameObject.activeSelf);
	}

	[Fact]
	public void OnMobileAPressTopLeftShowsTheGearThatOpensTheMenu() {
		Application.isMobilePlatform = true;
		// Disabling and re-enabling S makes Unity call its OnDisable and OnEnable again, now with
		// the mobile flag set.
		S.enabled = false;
		S.enabled = true;
		// Screen y grows upward, so (10, height-10) is near the top-left corner.
		Input.mousePosition = new Vector3(10, Screen.height - 10, 0);
		Input.MouseHeld = true;
		Frames(1);
		Release();
		Frames(20);
		Hit(S.gear);
		Frames(30);
		Assert.True(S.menu.activeSelf);
	}

	[Fact]
	public void BackToMenuStopsAllAndLoadsTheTitle() {
		Escape();
		Hit(S.backToMenu);
		// Going back to the menu must post stop_all and make the title the active scene.
		Assert.Contains("stop_all", AkSoundEngine.Events);
		Assert.Equal("TitleScreen_New", SceneManager.GetActiveScene().name);
	}
}
