using System;
using UnityEngine;

/// <summary>
/// Shows the how-to panel until the next tap, then runs the callback it was shown with.
/// </summary>
public class HowTo : QuameVioSingleton<HowTo> {
	public GameObject panel;

	public static bool IsActive;

	private Action callback;
	private bool isMain;
	private int shownFrame;

	/// <summary>
	/// On the title screen (isMain) the title overlay fades in behind the panel.
	/// </summary>
	public static void Show(Action callback, bool isMain, bool fromSettings) {
		Inst.callback = callback;
		Inst.isMain = isMain;
		Inst.shownFrame = Time.frameCount;
		Inst.panel.SetActive(true);
		IsActive = true;

		if (isMain) {
			ExperienceAnim.SetOverlayActive(true, () => { });
		}
	}

	private void Update() {
		// The press that opened the panel does not close it.
		if (IsActive && Input.GetMouseButtonDown(0) && Time.frameCount != shownFrame) {
			panel.SetActive(false);
			IsActive = false;

			if (isMain) {
				ExperienceAnim.SetOverlayActive(false, callback);
			} else {
				callback();
			}
		}
	}
}
