/*
 * Sets up the title screen as its scene would, then drives it with simulated taps and prints what
 * each step leaves visible, any sound events, and the scene reached at the end. Main builds the
 * screen once, then sends each tap as a mouse press over the named object. Settle runs the frames
 * between taps and lists the objects in Shown that are active. Make decides what goes into Shown,
 * and Button adds a collider so a tap's raycast can hit the object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: builds the title screen as its scene would, then plays the taps named on the command
/// line (by default Start, or New game once there is a save, the how-to, Amalie, Yes) and prints what a player sees and hears.
/// </summary>
public static class Program {
	/// <summary>
	/// Filled only by Make when shown is true, in build order, so Settle prints names in that
	/// order.
	/// </summary>
	private static readonly List<GameObject> Shown = new List<GameObject>();

	public static void Main(string[] args) {
		Engine.Reset("TitleScreen_New");
		BuildTitleScreen();
		Settle();

		// With a save, New game stands where Start stood.
		string first = SaveSystem.FoundSaveGame ? "New game" : "Start";
		// Any command-line argument replaces the whole default sequence rather than adding to it.
		foreach (string name in args.Length > 0 ? args : new[] { first, "How-to", "Amalie", "Yes" }) {
			GameObject target = GameObject.Find(name);
			// GameObject.Find only returns active objects, so a button whose container is still
			// hidden counts as missing here.
			if (target == null) {
				Console.WriteLine("No object named " + name + " shows here; skipped.");
				continue;
			}
			Console.WriteLine("> tap " + name);
			// Puts the pointer at the object's pivot as the camera sees it, so the raycast from
			// that point reaches the button's collider.
			Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
			// Held for exactly one frame: the press shows as a button down in that frame, and the
			// release as a button up in Settle's first frame.
			Input.MouseHeld = true;
			Engine.Frame(0.02f);
			Input.MouseHeld = false;
			Settle();
		}

		string scene = SceneManager.GetActiveScene().name;
		// Names the sister only after the scene has changed, since the title screen has no sister
		// choice yet.
		Console.WriteLine("Scene: " + scene + (scene == "TitleScreen_New" ? "" : ", playing " + (SisterSet.IsAmalie ? "Amalie" : "Lar")));
	}

	/// <summary>
	/// Runs frames until the longest animation is over, then says what shows.
	/// </summary>
	private static void Settle() {
		// 150 frames of 0.02 s make three seconds of game time.
		for (int i = 0; i < 150; i++) {
			Engine.Frame(0.02f);
		}
		List<string> names = new List<string>();
		foreach (GameObject go in Shown) {
			if (go != null && go.activeInHierarchy) {
				names.Add(go.name);
			}
		}
		Console.WriteLine("Shows: " + string.Join(", ", names));
	}

	/// <summary>
	/// Passing shown as false leaves helpers such as the camera and the containers out of the
	/// printed list.
	/// </summary>
	private static GameObject Make(string name, Transform parent, float x, float y, bool shown = true) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		if (shown) {
			Shown.Add(go);
		}
		return go;
	}

	private static T Button<T>(string name, Transform parent, float x, float y) where T : Component {
		GameObject go = Make(name, parent, x, y);
		// A 2 by 1 box centred on the object, lying flat in front of the camera at z -10.
		go.AddComponent<BoxCollider>().size = new Vector3(2, 1, 1);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Each object is built inactive, its fields set as the scene sets them, then activated.
	/// </summary>
	private static void BuildTitleScreen() {
		GameObject cam = Make("Main Camera", null, 0, 0, false);
		cam.transform.localPosition = new Vector3(0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographic = true;

		GameObject controll = Make("Controll", null, 0, 0, false);
		controll.AddComponent<Controll>();

		GameObject step1 = Make("Step1", null, 0, 0, false);
		StartTitle start = Button<StartTitle>("Start", step1.transform, 0, -2);
		StartTitle newGame = Button<StartTitle>("New game", step1.transform, 0, -3);
		ContinueTitle resume = Button<ContinueTitle>("Resume", step1.transform, 0, -2);
		resume.sound = start.sound = newGame.sound = "intr_press_start";

		GameObject step2 = Make("Step2", null, 0, 0, false);
		// These two are never activated at the end of the build, so they start hidden until a tap
		// turns them on.
		GameObject areYouSure = Make("Are you sure", null, 0, 0);
		GameObject loading = Make("Loading", null, 0, 0);
		start.step1 = newGame.step1 = step1;
		start.step2 = newGame.step2 = step2;

		foreach (bool amalie in new[] { true, false }) {
			LoadSisterLevel sister = Button<LoadSisterLevel>(amalie ? "Amalie" : "Lar", step2.transform, amalie ? -3 : 3, 0);
			sister.amalie = amalie;
			sister.soundAma = "intr_press_ama";
			sister.soundLar = "intr_press_lar";
			sister.AreYouSure = areYouSure;
			sister.intro = step2;
			// This only sets the button's own flag; it stays unseen while Step2 is inactive.
			sister.gameObject.SetActive(true);
		}

		foreach (bool yes in new[] { true, false }) {
			ConfirmChoice choice = Button<ConfirmChoice>(yes ? "Yes" : "No", areYouSure.transform, yes ? -2 : 2, -2);
			choice.yes = yes;
			choice.AreYouSure = areYouSure;
			choice.intro = step2;
			choice.choices = areYouSure;
			choice.loading = loading;
			choice.gameObject.SetActive(true);
		}

		GameObject menu = Make("MainMenu", null, 0, 0, false);
		MainMenu mainMenu = menu.AddComponent<MainMenu>();
		mainMenu.levelToLoad = 1;
		mainMenu.startGame = start.gameObject;
		mainMenu.newGame = newGame.gameObject;
		mainMenu.resume = resume.gameObject;

		GameObject art = Make("Art", null, 0, 0, false);
		ExperienceAnim anim = art.AddComponent<ExperienceAnim>();
		anim.image = Make("Image", art.transform, 0, 0);
		anim.text = Make("Title", art.transform, 0, 0);
		anim.overlay = Make("Overlay", art.transform, 0, 0).AddComponent<SpriteRenderer>();
		anim.sideMove = 4;
		anim.downMove = -8;
		anim.textMove = 3;
		anim.menu = mainMenu;

		GameObject fade = Make("Fade", null, 0, 0, false);
		fade.AddComponent<SpriteRenderer>().enabled = false;
		fade.AddComponent<MenuFade>();

		GameObject howTo = Make("HowTo", null, 0, 0, false);
		GameObject panel = Make("How-to", howTo.transform, 0, 0);
		panel.AddComponent<BoxCollider>().size = new Vector3(16, 9, 1);
		howTo.AddComponent<HowTo>().panel = panel;

		// The containers Step2 and Are you sure, the overlay and the How-to panel are not in this
		// list, so they start inactive.
		foreach (GameObject go in new[] { cam, controll, step1, start.gameObject, newGame.gameObject, resume.gameObject, menu, anim.image, anim.text, art, fade, howTo }) {
			go.SetActive(true);
		}
	}
}
