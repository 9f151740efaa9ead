/*
 * Title-screen controller. It shows either the start button, or the resume and new-game pair,
 * depending on whether a save was found. It loads the chosen level once the menu fade ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : QuameVioSingleton<MainMenu>
{
	[Range(1, 3)]
	public int levelToLoad;

	[Space(20)]
	public GameObject startGame;
	public GameObject newGame, resume;

	public static int LevelToLoad;
	public static bool Load;

	void Start()
	{
		// The inspector value is 1-based and the runtime value 0-based, so 2 becomes 1, which
		// LoadLevel maps to Level2.
		LevelToLoad = levelToLoad - 1;

		SaveSystem.Load(false);

		SetActive(true);
	}

	public void SetActive(bool active)
	{
		startGame.SetActive(active && !SaveSystem.FoundSaveGame);
		resume.SetActive(active && SaveSystem.FoundSaveGame);
		newGame.SetActive(active && SaveSystem.FoundSaveGame);
	}
	

	public static void LoadGame(bool newGame)
	{
		Load = true;

		if (newGame) {
			SaveSystem.Load(true);
			Inst.StartCoroutine(Inst.LoadLevel(LevelToLoad));
		} else {
			SisterSet.SetSister(SaveSystem.IsAmalie);
			Inst.StartCoroutine(Inst.LoadLevel(SaveSystem.CurrentLevel));
		}
	}

	private IEnumerator LoadLevel(int level)
	{
		yield return StartCoroutine(MenuFade.Inst.FadeOutAnim());

		string levelName;

		// Any index other than 1 or 2, including 0, loads Level1.
		if (level == 1) {
			levelName = "Level2";
		} else if (level == 2) {
			levelName = "Level3";
		} else {
			levelName = "Level1";
		}

		SceneLoading.Load(levelName);
	}
}
