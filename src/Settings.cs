/*
 * Drives the settings menu, made up of a gear icon in the top-left corner, a main panel of
 * buttons, and volume and language panels. Taps come in through the static Interaction, which
 * raycasts the Menu layer and passes the hit to OnTappedCollider, while Escape toggles the menu in
 * Update. AreVisible is the shared open flag. The gear, Escape and the close buttons flip it, then
 * start ExperienceAnim.SettingsAnim on the title scene or FadeAnim elsewhere, whose callback
 * ShowHideMenu matches the menu object to it. Update also fades the gear in and out and applies
 * the angle kept by TurnGear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Settings : MonoBehaviour {
	public const bool PretendToBeIOs = false;
	public const bool ShowVolumeSliderOnMobile = true;

	public Camera settingsCam;
	public GameObject menu;

	[Space(10)]
	public float xOffset;

	[Space(10)]
	public Collider mainMenuBackButton;

	[Space(10)]
	public GameObject mainPanel;
	public Collider closeSettings, returnToGame, how, volume, language, backToMenu, exitGame;

	[Space(10)]
	public GameObject volumePanel;
	public Collider volumeReturn;

	[Space(10)]
	public GameObject languagePanel;
	public Collider languageReturn;
	public Transform languagePointer;
	public Transform languagePointerR;

	[Space(10)]
	public SpriteRenderer fade;
	private Color fadeColor;

	[Space(10)]
	public SpriteRenderer gear;
	public Sprite[] gearSprites;
	public float gearOffset;
	private Quaternion gearRot;
	private Collider gearCollider;
	private bool showingGear;
	private bool canShowGear;
	private float showGearTime;

	/// <summary>
	/// While this is false the gear is greyed, unrotated and cannot be tapped.
	/// </summary>
	private static bool GearWorks { get {
		return !Controll.IsBlocked && !ChapterTextAnim.Animating; 
	} }

	private static bool IsMain;
	public static bool MainGear;
	public static bool AreVisible;
	private static Settings Inst;
	
	/// <summary>
	/// Parallel lists filled once by ShowLanguagePanel, where button i selects language i.
	/// </summary>
	private List<Collider> languageButtons = new List<Collider>();
	private List<LanguageSet.Language> languages = new List<LanguageSet.Language>();

	private void Awake() {
		Inst = this;

		menu.SetActive(false);
		fadeColor = fade.color;
		fade.gameObject.SetActive(false);
		AreVisible = false;

		// Every button uses this height, read from the how button, which must carry a BoxCollider
		// for the cast to work.
		buttonHeight = ((BoxCollider)how).size.y;

		gearCollider = gear.GetComponent<Collider>();
		volumeSlider = GetComponent<VolumeSlider>();
	}

	private void OnEnable()	{
		// Puts the menu at the right edge of the screen, centred vertically, then shifts it by
		// xOffset, with z fixed at 24 in the parent's space.
		Ray ray = settingsCam.ScreenPointToRay(new Vector3(Screen.width, Screen.height * 0.5f, 0));
		Vector3 pos = menu.transform.parent.InverseTransformPoint(ray.origin);

		Vector3 offset = Vector3.right * xOffset;

		menu.transform.localPosition = new Vector3(pos.x, 0, 24) + offset;

		// The gear is anchored to the top-left screen corner and moved inward by gearOffset on
		// both axes. It starts hidden and cannot be tapped.
		Ray rayGear = settingsCam.ScreenPointToRay(new Vector3(0, Screen.height));
		Vector3 posGear = menu.transform.parent.InverseTransformPoint(rayGear.origin);
		Vector3 gearOfs = new Vector3(gearOffset, -gearOffset, 0);
		gear.transform.localPosition = new Vector3(posGear.x, posGear.y, 24) + gearOfs;
		gear.enabled = showingGear = false;
		gearCollider.enabled = false;
		
		canShowGear = true;

		IsMain = SceneManager.GetActiveScene().name == "TitleScreen_New";
		// Mobile has no Escape key to open the menu, so the gear shows in every scene there.
		isIOs = Application.isMobilePlatform || PretendToBeIOs;
		mainMenuBackButton.gameObject.SetActive(IsMain);
	}

	VolumeSlider volumeSlider;
	int moveCall;

	private void OnTappedCollider(Collider collider) {
		// A tap on the volume slider handle is used up there, and nothing else reacts to it.
		if (volumeSlider.TappedHandle(collider)) {
			return;
		}

		if (collider == gearCollider) {
			AreVisible = !AreVisible;
			StartCoroutine(TurnGear(AreVisible));
			if (IsMain) {
				StartCoroutine(ExperienceAnim.SettingsAnim(AreVisible, ShowHideMenu));
			} else {
				StartCoroutine(FadeAnim(ShowHideMenu));
			}
		}

		// Every other button is ignored while the menu is closed, including in the frame in which
		// the gear has just closed it.
		if (!AreVisible) {
			return;
		}

		if (collider == returnToGame || collider == closeSettings || (IsMain && collider == mainMenuBackButton)) {
			menu.SetActive(false);
			AreVisible = false;
			if (IsMain) {
				StartCoroutine(ExperienceAnim.SettingsAnim(AreVisible, ShowHideMenu));
			} else {
				StartCoroutine(FadeAnim(ShowHideMenu));
			}
			StartCoroutine(TurnGear(false));
		}

		if (collider == how) {
			// How-to hides the menu without any animation and reopens it from the HowTo callback.
			AreVisible = false;
			ShowHideMenu();
			HowTo.Show(() => {
				AreVisible = true;
				ShowHideMenu();
			}, IsMain, true);
		}

		if (collider == volume) {
			ShowVolumePanel();
		}
		if (collider == volumeReturn) {
			ShowMainPanel();
		}

		if (collider == language)	{
			ShowLanguagePanel();
		}

		if (collider == exitGame) {
			Application.Quit();
		}

		if (collider == backToMenu) {
			StartCoroutine(LoadLevel());
		}

		if (collider == languageReturn) {
			ShowMainPanel();
		}

		if (IsMain) {
			for (int i = 0; i < languageButtons.Count; i++) {
				if (collider == languageButtons[i]) {
					// Re-applies the new language to each XmlText that already holds a string,
					// then slides the bracket pointers to the chosen button.
					LanguageSet.SetLanguage(languages[i]);
					XmlText[] texts = FindObjectsOfType<XmlText>();
					for (int e = 0; e < texts.Length; e++) {
						if(texts[e].CurrentString != string.Empty) {
							texts[e].SetText();
						}
					}
					UpdateLanguagePointer(false);
					break;
				}
			}
		}
	}

	private void Update() {
		if (!showingGear && canShowGear) {
			// The gear may appear on the title scene while MainGear is set, or in any scene when
			// isIOs is true, but never while HowTo is open.
			if ((IsMain && MainGear) || isIOs) {
				if (!HowTo.IsActive) {
					// By precedence this reads (IsMain && !AnimatedOut) || AreVisible || a press
					// near the top-left. On the title scene with the image in place the gear
					// shows. Otherwise the menu must be open, or the pointer must be held in the
					// top tenth and left third of the screen; for example, (300, 1000) on
					// 1920x1080 gives 0.93 and 0.16.
					if (IsMain && !ExperienceAnim.AnimatedOut || (AreVisible || (Input.GetMouseButton(0) && 
						Input.mousePosition.y / Screen.height > 0.9f && 
						Input.mousePosition.x / Screen.width <= 0.33f))) {
						
						StartCoroutine(ShowGear(true));
						showGearTime = Time.realtimeSinceStartup;		
					}
				}
			}
		}

		if (showingGear) {
			gear.transform.localRotation = GearWorks ? gearRot : Quaternion.identity;
			gear.sprite = gearSprites[GearWorks ? 0 : 1];
			gearCollider.enabled = GearWorks;

			// Outside the title scene, or once the image is out, a closed menu hides the gear five
			// seconds after it appeared.
			if (!IsMain || ExperienceAnim.AnimatedOut) {
				if (!AreVisible && Time.realtimeSinceStartup - showGearTime > 5) {
					StartCoroutine(ShowGear(false));
					// Reshowing is blocked until the button is released, so a finger still resting
					// in the corner does not bring the gear straight back.
					canShowGear = false;
				}
			}
		}

		if (!canShowGear && Input.GetMouseButtonUp(0)) {
			canShowGear = true;
		}

		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape is ignored while input is blocked or while the title image is out.
			if (Controll.IsBlocked || (IsMain && ExperienceAnim.AnimatedOut)) {
				return;
			}

			AreVisible = !AreVisible;
			if (IsMain) {
				StartCoroutine(ExperienceAnim.SettingsAnim(AreVisible, ShowHideMenu));
			} else {
				StartCoroutine(FadeAnim(ShowHideMenu));
			}		
		}
	}

	private void ShowHideMenu() {
		menu.SetActive(AreVisible);
		if (!AreVisible) {
			// Backdating by five seconds lets Update hide the gear at its next check.
			showGearTime = Time.realtimeSinceStartup - 5;
		}
		if (AreVisible) {
			ShowMainPanel();
		}
	}

	private IEnumerator FadeAnim(System.Action callBack) {
		// Closing hides the menu before the fade-out, and opening shows it after the fade-in. The
		// fade starts from the current alpha, so a fade that is cut short carries on from where it
		// stopped.
		if (!AreVisible) {
			callBack();
		}

		float start = fade.color.a;
		float end = AreVisible ? 1 : 0;
		fade.gameObject.SetActive(true);

		float t = 0;
	
		while (t < 1) {
			t += Time.deltaTime * 3;

			fade.color = fadeColor.A(Mathf.SmoothStep(start, end, t));
			
			yield return null;
		}

		if (!AreVisible) {
			fade.gameObject.SetActive(false);
		} else {
			callBack();
		}
	}

	private IEnumerator LoadLevel() {
		Singleton<AudioManager>.Instance.TriggerEvent("stop_all", gameObject);
		SceneLoading.Load("TitleScreen_New");
		yield break;
	}

	public static bool Interaction() {
		if(Inst == null) {
			return false;
		}
		RaycastHit hit;
		// A raycast happens only on mouse-down frames, reaching up to 10000 units from the
		// settings camera and hitting only the Menu layer. The return value tells the caller
		// whether the menu is open.
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(TapRay, out hit, 10000, 1 << LayerMask.NameToLayer("Menu"))) {
			Inst.OnTappedCollider(hit.collider);
		}
		return AreVisible;
	}

	public static Ray TapRay { get { return Inst.settingsCam.ScreenPointToRay(Input.mousePosition); } }

	private float buttonHeight;
	private int languageCount;
	private bool isIOs;

	private void ShowMainPanel() {
		PanelActive(mainPanel);
		bool show = Application.isMobilePlatform ? ShowVolumeSliderOnMobile : !PretendToBeIOs;

		volume.gameObject.SetActive(show);
		language.gameObject.SetActive(IsMain);
		exitGame.gameObject.SetActive(IsMain && !Application.isMobilePlatform);
		closeSettings.gameObject.SetActive(IsMain);
		returnToGame.gameObject.SetActive(!IsMain);
		backToMenu.gameObject.SetActive(!IsMain);

		int button = 0;
		if (IsMain) {
			// The height counts the buttons shown, and buttons step down one height each from half
			// of it. For example, on a desktop title screen with volume shown, h is 5 heights and
			// the buttons sit at 2.5, 1.5, 0.5, -0.5 and -1.5.
			float h = (Application.isMobilePlatform ? 3 : 4) * buttonHeight + (show ? 1 : 0) * buttonHeight;
			float hh = h * 0.5f;
			closeSettings.transform.localPosition = Vector3.up * (hh - buttonHeight * button++);
			how.transform.localPosition = Vector3.up * (hh - buttonHeight * button++);
			if (show) {
				volume.transform.localPosition = Vector3.up * (hh - buttonHeight * button++);
			}
			language.transform.localPosition = Vector3.up * (hh - buttonHeight * button++);
			if (!Application.isMobilePlatform) {
				exitGame.transform.localPosition = Vector3.up * (hh - buttonHeight * button++);
			}
		} else {
			// Outside the title scene, four buttons fit in 3 + 1 heights, at 2, 1, 0 and -1.
			float h = 3 * buttonHeight + (show ? 1 : 0) * buttonHeight;
			float hh = h * 0.5f;
			returnToGame.transform.localPosition = Vector3.up * (hh - buttonHeight * button++);
			how.transform.localPosition = Vector3.up * (hh - buttonHeight * button++);
			if (show) {
				volume.transform.localPosition = Vector3.up * (hh - buttonHeight * button++);
			}
			backToMenu.transform.localPosition = Vector3.up * (hh - buttonHeight * button++);
		}
	}

	private void ShowLanguagePanel() {
		PanelActive(languagePanel);

		// Buttons are cloned from languageReturn on the first opening only. With no active
		// languages this block runs again on each opening and adds nothing.
		if (languageCount == 0) {
			languageCount = LanguageSet.ActiveLanguages.Length;
			// With three languages hh is 1.75 heights, so the buttons sit at 1.75, 0.75 and -0.25,
			// and the return button at -1.75.
			float panelHeight = (languageCount + 0.5f) * buttonHeight;
			float hh = panelHeight * 0.5f;
			for (int i = 0; i < languageCount; i++) {
				Collider newButton = Instantiate(languageReturn.gameObject, languageReturn.transform.parent).GetComponent<Collider>();
				newButton.transform.localPosition = Vector3.up * (hh - buttonHeight * i);
				Destroy(newButton.GetComponent<XmlText>());
				TMPro.TextMeshPro textMesh = newButton.GetComponent<TMPro.TextMeshPro>();
				textMesh.text = LanguageSet.ActiveLanguages[i].ToString();
				newButton.name = LanguageSet.ActiveLanguages[i].ToString();
				languageButtons.Add(newButton);
				languages.Add(LanguageSet.ActiveLanguages[i]);
			}
			languageReturn.transform.localPosition = Vector3.up * (hh - buttonHeight * (languageCount + 0.5f));
		}

		StartCoroutine(DelayedPointer());
	}

	private void ShowVolumePanel() {
		PanelActive(volumePanel);
		volumeSlider.Show(buttonHeight);
	}

	private IEnumerator DelayedPointer() {
		yield return null;
		UpdateLanguagePointer(true);
	}

	private void UpdateLanguagePointer(bool directly) {
		Vector3 pos = Vector3.zero;
		Vector3 posR = Vector3.zero;

		for (int i = 0; i < languages.Count; i++) {
			// The brackets go either side of the first active language, at half its text width
			// plus 0.25 each way. With none active, both go to the origin.
			if (LanguageSet.IsActive(languages[i])) {
				Vector3 ofs = languageButtons[i].transform.localPosition;
				float textWidth = languageButtons[i].GetComponent<TMPro.TextMeshPro>().preferredWidth + 0.5f;
				Vector3 widthOfs = Vector3.right * textWidth * 0.5f;
				pos = ofs - widthOfs;
				posR = ofs + widthOfs;
				break;
			}
		}

		if (directly) {
			languagePointer.localPosition = pos;
			languagePointerR.localPosition = posR;
		} else {
			StartCoroutine(PointerMove(pos, posR));
		}
	}

	private IEnumerator PointerMove(Vector3 pos, Vector3 posR) {
		moveCall++;
		int myCall = moveCall;
		Vector3 startPos = languagePointer.localPosition;
		Vector3 startPosR = languagePointerR.localPosition;

		float t = 0;

		// A newer call bumps the shared moveCall counter, which ends this loop early so that only
		// the latest move drives the pointers.
		while (t < 1 && myCall == moveCall) {
			t += Time.deltaTime * 3;
			languagePointer.localPosition = Vector3.Lerp(startPos, pos, Mathf.SmoothStep(0, 1, t));
			languagePointerR.localPosition = Vector3.Lerp(startPosR, posR, Mathf.SmoothStep(0, 1, t));
			yield return null;
		}
	}

	private void PanelActive(GameObject panel) {
		mainPanel.SetActive(panel == mainPanel);
		volumePanel.SetActive(panel == volumePanel);
		languagePanel.SetActive(panel == languagePanel);
	}

	private IEnumerator ShowGear(bool fadeIn) {
		showingGear = fadeIn;

		// The gear fades between invisible and 0.65 alpha over about a third of a second. On a
		// fade-out the collider goes off at once and the renderer only at the end.
		float start = fadeIn ? 0 : 0.65f;
		float end = fadeIn ? 0.65f : 0;

		gear.enabled = true;
		Color c = gear.color;

		if (!fadeIn) {
			gearCollider.enabled = false;
		}

		float t = 0;

		while (t < 1) {
			t += Time.deltaTime * 3;

			gear.color = c.A(Mathf.SmoothStep(start, end, t));

			yield return null;
		}

		if (!fadeIn) {
			gear.enabled = false;
		}
	}

	private IEnumerator TurnGear(bool showMenu) {
		float startAngle = gearRot.eulerAngles.z;
		// Each toggle adds or takes away 90 degrees from the stored angle, and Update applies
		// gearRot only while GearWorks is true.
		float endAngle = showMenu ? startAngle + 90 : startAngle - 90;
		float t = 0;

		while (t < 1) {
			t += Time.deltaTime * 3;

			gearRot = Quaternion.AngleAxis(Mathf.SmoothStep(startAngle, endAngle, t), Vector3.forward);
			yield return null;
		}
	}
}
