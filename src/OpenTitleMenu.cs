/*
 * Opens a menu when a tap starts on the assigned collider and the mouse button is still held at
 * the next Update.
 */
using UnityEngine;

public class OpenTitleMenu : MonoBehaviour {
	public Collider col;
	private bool isActive;
	public GameObject menu;

	private void OnEnable() {
		Controll.onTappedCollider += Controll_onTappedCollider;
	}

	private void Controll_onTappedCollider(Collider collider, bool tapStart) {
		if(tapStart && !isActive &&  collider == col) {
			isActive = true;
		}
	}

	private void OnDisable() {
		Controll.onTappedCollider -= Controll_onTappedCollider;
	}

	void Update() {
		if (Input.GetMouseButton(0) && isActive) {
			menu.SetActive(true);
		}
		// Reset every frame, so each tap is checked only once.
		isActive = false;
	}
}
