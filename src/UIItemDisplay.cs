using UnityEngine;

/// <summary>
/// An item display; the scroll wheel puts away every one that shows.
/// </summary>
public class UIItemDisplay : MonoBehaviour {
	public static void ScrollWheelAction(float wheelInput) {
		foreach (UIItemDisplay display in FindObjectsOfType<UIItemDisplay>()) {
			display.gameObject.SetActive(false);
		}
	}
}
