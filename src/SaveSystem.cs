using System.IO;
using UnityEngine;

/// <summary>
/// Keeps the save, the chosen sister and the level to play, in a plain file in
/// Application.persistentDataPath.
/// </summary>
public static class SaveSystem {
	public static bool FoundSaveGame;
	public static bool IsAmalie;
	public static int CurrentLevel;

	private static string SavePath { get { return Path.Combine(Application.persistentDataPath, "save.txt"); } }

	/// <summary>
	/// A new game first writes a fresh save: the chosen sister and the first level.
	/// </summary>
	public static void Load(bool newGame) {
		if (newGame) {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(SavePath, new[] { SisterSet.IsAmalie.ToString(), MainMenu.LevelToLoad.ToString() });
		}

		FoundSaveGame = File.Exists(SavePath);
		if (FoundSaveGame) {
			string[] lines = File.ReadAllLines(SavePath);
			IsAmalie = bool.Parse(lines[0]);
			CurrentLevel = int.Parse(lines[1]);
		}
	}
}
