using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene by name.
/// </summary>
public static class SceneLoading {
	public static void Load(string sceneName) {
		SceneManager.LoadScene(sceneName);
	}
}
