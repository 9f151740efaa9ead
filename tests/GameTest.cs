using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in an empty scene that holds the main camera and Controll, plays a player's
/// pointer through the stand-in engine's frames, and leaves no save or static state behind.
/// </summary>
public abstract class GameTest : IDisposable {
	protected readonly Camera Cam;

	protected GameTest() : this("TitleScreen_New") { }

	protected GameTest(string scene) {
		Engine.Reset(scene);
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());
		GameObject cam = Make("Main Camera", 0, 0);
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		Cam = cam.AddComponent<Camera>();
		Cam.orthographic = true;
		cam.SetActive(true);
		Make("Controll", 0, 0).AddComponent<Controll>().gameObject.SetActive(true);
		Frames(1);
	}

	public void Dispose() {
		Engine.Reset("");
		if (Directory.Exists(Application.persistentDataPath)) {
			Directory.Delete(Application.persistentDataPath, true);
		}
		Application.persistentDataPath = null;
		SisterSet.SetSister(false);
		LanguageSet.SetLanguage(LanguageSet.Language.English);
		CutScene.IsPlaying = ChapterTextAnim.Animating = HowTo.IsActive = false;
		SaveSystem.FoundSaveGame = SaveSystem.IsAmalie = VerticalSwipeCam.AnimatingCam = ExperienceAnim.AnimatedOut = false;
		SaveSystem.CurrentLevel = MainMenu.LevelToLoad = 0;
		VolumeSlider.Volume = 1;
	}

	/// <summary>
	/// An inactive object at (x, y), as a scene builds it: the test adds components, sets their
	/// fields, then activates it.
	/// </summary>
	protected static GameObject Make(string name, float x, float y, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// Make with a 1x1 box collider.
	/// </summary>
	protected static GameObject Box(string name, float x, float y, Transform parent = null) {
		GameObject go = Make(name, x, y, parent);
		go.AddComponent<BoxCollider>();
		return go;
	}

	protected static void Frames(int count, float deltaTime = 0.02f) {
		for (int i = 0; i < count; i++) {
			Engine.Frame(deltaTime);
		}
	}

	protected Vector3 ScreenOf(GameObject target) {
		return Cam.WorldToScreenPoint(target.transform.position);
	}

	/// <summary>
	/// Presses the pointer on the target for one frame.
	/// </summary>
	protected void Press(GameObject target) {
		Input.mousePosition = ScreenOf(target);
		Input.MouseHeld = true;
		Frames(1);
	}

	/// <summary>
	/// Moves the held pointer by (dx, dy) pixels over one frame.
	/// </summary>
	protected static void Drag(float dx, float dy) {
		Input.mousePosition += new Vector3(dx, dy, 0);
		Frames(1);
	}

	protected static void Release() {
		Input.MouseHeld = false;
		Frames(1);
	}

	/// <summary>
	/// Press on the target, move by drag pixels, release.
	/// </summary>
	protected void Tap(GameObject target, float drag = 0) {
		Press(target);
		if (drag != 0) {
			Drag(drag, 0);
		}
		Release();
	}
}
