/*
 * Sets Settings.MainGear on enable and clears it on disable.
 */
using UnityEngine;

public class MainMenuGear : MonoBehaviour {
    void OnEnable() {
		Settings.MainGear = true;
	}

	void OnDisable() {
		Settings.MainGear = false;
	}
}
