/*
 * Button handlers for a menu that has a start-screen root and an in-game root, picked by isStart.
 * Each sub-screen handler hides whichever root is active and opens its own panel. ReturnToMenu
 * restores the root and closes the panels. Exit quits from the start screen and loads the title
 * scene everywhere else.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuButtons : MonoBehaviour {
	public GameObject allMenus;
	public GameObject mainMenu;
	public GameObject mainMenuStart;
	public GameObject howText;

	public GameObject volSlider;

	public GameObject languages;

	public bool isStart;

	private void Start() {
		if (isStart) {
			mainMenuStart.SetActive(true);
			mainMenu.SetActive(false);
		} else {
			mainMenu.SetActive(true);
			mainMenuStart.SetActive(false);
		}
	}

	public void HowToPlay() {
		if (isStart) {
			mainMenuStart.SetActive(false);
		} else {
			mainMenu.SetActive(false);
		}
		howText.SetActive(true);
	}

	public void ReturnToMenu() {
		if (isStart) {
			mainMenuStart.SetActive(true);
		} else {
			mainMenu.SetActive(true);
		}
		howText.SetActive(false);
		volSlider.SetActive(false);
		if (isStart) {
			languages.SetActive(false);
		}
	}

	public void Volume() {
		if (isStart) {
			mainMenuStart.SetActive(false);
		} else {
			mainMenu.SetActive(false);
		}
		volSlider.SetActive(true);
	
	}

	public void LanguageSelect() {
		if (isStart) {
			mainMenuStart.SetActive(false);
		} else {
			mainMenu.SetActive(false);
		}
		languages.SetActive(true);

	}

	public void ReturnToGame() {
		allMenus.SetActive(false);
	}

	public void Exit() {
		if (isStart) {
			Application.Quit();
		} else {
			StartCoroutine(LoadLevel());
		}	
	}

	/// <summary>
	/// Loads the scene at once and ends, so the coroutine adds no waiting.
	/// </summary>
	private IEnumerator LoadLevel() {
		SceneLoading.Load("TitleScreen_New");
		yield break;
	}
}
