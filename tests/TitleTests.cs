/*
 * Tests of what a player does on the title screen: buttons, the art's slides, confirming a sister,
 * loading, text effects and menu panels. Menu builds a MainMenu over three boxes. Title adds the
 * art (ExperienceAnim), HowTo and MenuFade on one object, keeping image and panel in fields.
 * Button<T> puts a component on a box and sets its fields before activating it. Tests tap these
 * and check AkSoundEngine.Events, active flags and the active scene's name.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// What a player does on the title screen.
/// </summary>
public class TitleTests : GameTest {
	/// <summary>
	/// Filled by Title: image is the art that slides and panel is the how-to panel, which starts
	/// hidden.
	/// </summary>
	private GameObject image, panel;

	/// <summary>
	/// Boxes sit at y 0, -1 and 1. The menu is activated and given one frame, after which a missing
	/// save shows only Start, while a save shows New game and Resume.
	/// </summary>
	private MainMenu Menu(out GameObject start, out GameObject newGame, out GameObject resume) {
		start = Box("Start", 0, 0);
		newGame = Box("New game", 0, -1);
		resume = Box("Resume", 0, 1);
		GameObject go = Make("MainMenu", 0, 0);
		MainMenu menu = go.AddComponent<MainMenu>();
		menu.levelToLoad = 1;
		menu.startGame = start;
		menu.newGame = newGame;
		menu.resume = resume;
		go.SetActive(true);
		Frames(1);
		return menu;
	}

	/// <summary>
	/// The menu, the art (ExperienceAnim), the how-to and the fade.
	/// </summary>
	private void Title() {
		MainMenu menu = Menu(out _, out _, out _);
		image = Obj(true);
		panel = Obj(false);
		GameObject go = Make("Art", 0, 0);
		ExperienceAnim art = go.AddComponent<ExperienceAnim>();
		art.image = image;
		art.text = Obj(true);
		art.downMove = -4;
		art.menu = menu;
		art.overlay = Obj(false).AddComponent<SpriteRenderer>();
		go.AddComponent<HowTo>().panel = panel;
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<MenuFade>();
		go.SetActive(true);
	}

	private static GameObject Obj(bool active) {
		GameObject go = Make("Obj", 0, 0);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The default x of 4 keeps a new button clear of the Start box at the origin. Fields are set
	/// before activation, so the component has them from its first frame.
	/// </summary>
	private static T Button<T>(Action<T> set, float x = 4) where T : MonoBehaviour {
		T b = Box(typeof(T).Name, x, 0).AddComponent<T>();
		set(b);
		b.gameObject.SetActive(true);
		return b;
	}

	private static string Scene() {
		return SceneManager.GetActiveScene().name;
	}

	[Fact]
	public void TitleButtonsFollowTheSave() {
		Menu(out GameObject start, out GameObject newGame, out GameObject resume);
		Assert.True(start.activeSelf);
		Assert.False(newGame.activeSelf || resume.activeSelf);

		SaveSystem.Load(true);
		Menu(out start, out newGame, out resume);
		Assert.False(start.activeSelf);
		Assert.True(newGame.activeSelf && resume.activeSelf);
	}

	[Fact]
	public void StartSlidesTheArtThenHowToThenSisters() {
		Title();
		GameObject step1 = Obj(true), step2 = Obj(false);
		// Start plays its sound and hides step1; 100 frames later the image is at -4 and the
		// how-to shows; tapping the image closes it and shows step2.
		Tap(Button<StartTitle>(b => { b.sound = "start"; b.step1 = step1; b.step2 = step2; }).gameObject);
		Assert.Equal(new[] { "start" }, AkSoundEngine.Events);
		Assert.False(step1.activeSelf);
		Frames(100);
		Assert.Equal(-4, image.transform.localPosition.y, 3);
		Assert.True(panel.activeSelf);
		Assert.False(step2.activeSelf);
		Tap(image);
		Assert.False(panel.activeSelf);
		Assert.True(step2.activeSelf);
	}

	[Fact]
	public void PickingASisterAsksToConfirm() {
		GameObject sure = Obj(false), intro = Obj(true);
		Tap(Button<LoadSisterLevel>(b => { b.soundAma = "ama"; b.soundLar = "lar"; b.amalie = true; b.AreYouSure = sure; b.intro = intro; }).gameObject);
		Assert.Equal(new[] { "ama" }, AkSoundEngine.Events);
		Assert.True(SisterSet.IsAmalie && sure.activeSelf);
		Assert.False(intro.activeSelf);
	}

	[Fact]
	public void ConfirmNoGoesBackYesSavesAndLoads() {
		Title();
		GameObject sure = Obj(true), intro = Obj(false), choices = Obj(true), loading = Obj(false), beta = Obj(true);
		Action<ConfirmChoice> set = b => { b.AreYouSure = sure; b.intro = intro; b.choices = choices; b.loading = loading; b.beta = beta; };
		// The yes button sits at x=-4, clear of the no button at the default 4.
		ConfirmChoice yes = Button<ConfirmChoice>(b => { set(b); b.yes = true; }, -4);
		Tap(Button<ConfirmChoice>(set).gameObject);
		Assert.Equal(new[] { "intr_press_lar" }, AkSoundEngine.Events);
		Assert.True(intro.activeSelf);
		Assert.False(sure.activeSelf);

		// The sister is set just before yes, so the saved choice is Amalie.
		SisterSet.SetSister(true);
		Tap(yes.gameObject);
		Assert.Equal("event_chimes", AkSoundEngine.Events.Last());
		Assert.False(choices.activeSelf || beta.activeSelf);
		Assert.True(loading.activeSelf);
		// IsAmalie is cleared before loading, so the assertion can only pass if the save itself
		// holds Amalie and level 0.
		SaveSystem.IsAmalie = false;
		SaveSystem.Load(false);
		Assert.True(SaveSystem.IsAmalie && SaveSystem.CurrentLevel == 0);
		// The title is still active after 10 frames; Level1 is active after 30.
		Frames(10);
		Assert.Equal("TitleScreen_New", Scene());
		Frames(20);
		Assert.Equal("Level1", Scene());
	}

	[Fact]
	public void ContinueLoadsTheSavedLevelAndSister() {
		// The save holds Amalie at LevelToLoad 1, then the live sister is flipped. Continue must
		// restore Amalie from the save and end in Level2.
		SisterSet.SetSister(true);
		MainMenu.LevelToLoad = 1;
		SaveSystem.Load(true);
		SisterSet.SetSister(false);
		Title();
		Tap(Button<ContinueTitle>(b => b.sound = "continue").gameObject);
		Assert.Equal(new[] { "continue" }, AkSoundEngine.Events);
		Assert.True(SisterSet.IsAmalie);
		Frames(10);
		Assert.Equal("TitleScreen_New", Scene());
		Frames(20);
		Assert.Equal("Level2", Scene());
	}

	[Fact]
	public void BackSlidesTheArtInThenShowsStep1() {
		Title();
		// Puts the image where the start slide leaves it, so Back has to slide it to 0.
		image.transform.localPosition = new Vector3(0, -4, 0);
		GameObject step1 = Obj(false), step2 = Obj(true);
		Tap(Button<BackToExperiencePiece>(b => { b.step1 = step1; b.step2 = step2; }).gameObject);
		Assert.Equal(new[] { "intr_press_lar" }, AkSoundEngine.Events);
		Assert.False(step2.activeSelf || step1.activeSelf);
		Frames(100);
		Assert.Equal(0, image.transform.localPosition.y, 3);
		Assert.True(step1.activeSelf);
	}

	/// <summary>
	/// "Ab Cd": the words move opposite ways and tilt; W swaps them.
	/// </summary>
	[Fact]
	public void TitleTextWaves() {
		GameObject go = Make("Title", 0, 0);
		TextMeshPro text = go.AddComponent<TextMeshPro>();
		text.text = "Ab Cd";
		text.fontSize = 2;
		AnimateTitleText anim = go.AddComponent<AnimateTitleText>();
		anim.textMeshPro = text;
		anim.moving = 1;
		go.SetActive(true);
		Frames(1);
		Vector3[] v = text.textInfo.meshInfo[0].vertices;
		// Vertices i and i+2 are opposite corners of a TextMeshPro character quad, so their mean
		// is that character's mid height; index 8 is the first vertex of the third quad.
		Func<int, float> y = i => (v[i].y + v[i + 2].y) / 2;
		Assert.True(y(0) < -0.1f && y(8) > 0.1f);
		// Vertices 0 and 1 are the first quad's bottom-left and top-left corners, so a different x
		// means the letter is tilted.
		Assert.NotEqual(v[0].x, v[1].x, 3);
		Input.PressKey(KeyCode.W);
		Frames(1);
		Assert.True(y(0) > 0.1f && y(8) < -0.1f);
	}

	[Fact]
	public void HoverEnlargesTheText() {
		GameObject go = Box("Exit", 4, 0);
		TextMeshPro text = go.AddComponent<TextMeshPro>();
		MouseHover hover = go.AddComponent<MouseHover>();
		hover.fontSizeEnter = 5;
		hover.fontSizeExit = 3;
		hover.hover = "hover";
		go.SetActive(true);
		Frames(1);
		// Before the mouse arrives the text has the exit size. Entering gives 5 and one hover
		// sound, and leaving gives 3 again and a second sound.
		Assert.Equal(3, text.fontSize);
		Input.mousePosition = ScreenOf(go);
		Frames(2);
		Assert.Equal(5, text.fontSize);
		Assert.Single(AkSoundEngine.Events);
		Input.mousePosition = Vector3.zero;
		Frames(1);
		Assert.Equal(3, text.fontSize);
		Assert.Equal(new[] { "hover", "hover" }, AkSoundEngine.Events);
	}

	[Fact]
	public void SurveyLinkOpensTheUrl() {
		Tap(Button<BetaSurveyLink>(b => b.URL = "https://survey").gameObject);
		Assert.Equal("https://survey", Application.OpenedURL);
	}

	[Fact]
	public void PressOpensTheTitleMenu() {
		GameObject menu = Obj(false);
		// The button is given its own collider; a press, not a full tap, opens the menu.
		Press(Button<OpenTitleMenu>(b => { b.col = b.GetComponent<Collider>(); b.menu = menu; }).gameObject);
		Assert.True(menu.activeSelf);
	}

	/// <summary>
	/// The panels (all, main, start, how, volume, languages) on the title, then in a level.
	/// </summary>
	[Fact]
	public void MenuButtonsSwitchPanels() {
		// Builds a MenuButtons whose five panels start hidden, with allMenus being its own object.
		Func<bool, MenuButtons> make = isStart => {
			GameObject go = Make("Menus", 0, 0);
			MenuButtons m = go.AddComponent<MenuButtons>();
			m.isStart = isStart;
			m.mainMenu = Obj(false);
			m.mainMenuStart = Obj(false);
			m.howText = Obj(false);
			m.volSlider = Obj(false);
			m.languages = Obj(false);
			m.allMenus = go;
			go.SetActive(true);
			Frames(1);
			return m;
		};
		MenuButtons mb = make(true);
		// Six digits, one per object in this order, 1 when active; "101000" means all menus plus
		// the start panel.
		Func<string> on = () => string.Concat(new[] { mb.allMenus, mb.mainMenu, mb.mainMenuStart, mb.howText, mb.volSlider, mb.languages }.Select(g => g.activeSelf ? 1 : 0));
		Assert.Equal("101000", on());
		mb.HowToPlay();
		Assert.Equal("100100", on());
		mb.ReturnToMenu();
		mb.Volume();
		Assert.Equal("100010", on());
		mb.ReturnToMenu();
		mb.LanguageSelect();
		Assert.Equal("100001", on());
		mb.ReturnToMenu();
		Assert.Equal("101000", on());
		mb.ReturnToGame();
		// ReturnToGame hides only allMenus, so the start panel's flag stays set.
		Assert.Equal("001000", on());
		mb.Exit();
		Assert.True(Application.HasQuit);

		SceneManager.LoadScene("Level1");
		Frames(1);
		// In a level, isStart false shows the main panel instead, and Exit loads the title rather
		// than quitting.
		mb = make(false);
		Assert.Equal("110000", on());
		mb.HowToPlay();
		Assert.Equal("100100", on());
		mb.ReturnToMenu();
		Assert.Equal("110000", on());
		mb.Exit();
		Frames(1);
		Assert.Equal("TitleScreen_New", Scene());
	}

	/// <summary>
	/// The stop-all tap and the drag rule: a release 16 pixels off does nothing, 14 pixels off is a tap.
	/// </summary>
	[Fact]
	public void StopAllOnACleanTapNotADrag() {
		GameObject stop = Button<StopALL>(b => { }).gameObject;
		Tap(stop, 16);
		Assert.Empty(AkSoundEngine.Events);
		Tap(stop, 14);
		Assert.Equal(new[] { "stop_all" }, AkSoundEngine.Events);
	}
}
