/*
 * Static coroutines on a single scene instance slide the title image and text, or fade an overlay,
 * each easing with SmoothStep and then invoking a callback. SettingsAnim is handed back for the
 * caller to start. HideImage, ShowImage and SetOverlayActive start their coroutine on this
 * instance. AnimatedOut goes up when the image leaves and down after it returns, and other code
 * reads it to tell whether the image is out.
 */
using System;
using System.Collections;
using UnityEngine;

public class ExperienceAnim : QuameVioSingleton<ExperienceAnim> {
	public GameObject image, text;

	[Space(10)]
	public float sideMove;
	[Space(10)]
	public float downMove;
	[Space(10)]
	public float textMove;

	[Space(10)]
	public MainMenu menu;
	[Space(10)]
	public SpriteRenderer overlay;

	public static bool AnimatedOut;

	private void OnEnable() {
		AnimatedOut = false;
	}

	public static IEnumerator SettingsAnim(bool showSettings, Action callback) {
		CutScene.IsPlaying = true;

		// Hiding runs the callback before the slide and showing runs it after, and the menu stays
		// hidden for the whole slide.
		if (!showSettings) {
			callback();
		} else {
			Inst.menu.SetActive(false);
		}

		float t = 0;

		Transform imageTransform = Inst.image.transform;
		Transform textTransform = Inst.text.transform;

		Vector3 startPos = Inst.image.transform.localPosition;
		// The text follows the image to the same target, and the sideways distance is divided by
		// Controll.AspectXAdjust.
		Vector3 endPos = new Vector3(showSettings ? Inst.sideMove / Controll.AspectXAdjust : 0, 0, 0);

		while (t < 1) {
			// A rate of 2 makes the slide last about half a second, and SmoothStep clamps t, so
			// stepping past 1 on the last frame is harmless.
			t += Time.deltaTime * 2;

			imageTransform.localPosition = Vector3.Lerp(startPos, endPos, Mathf.SmoothStep(0, 1, t));
			textTransform.localPosition = Vector3.Lerp(startPos, endPos, Mathf.SmoothStep(0, 1, t));

			yield return null;
		}

		CutScene.IsPlaying = false;

		if (showSettings) {
			callback();
		} else {
			Inst.menu.SetActive(true);
		}
	}

	public static void HideImage(Action callback) {
		Inst.StartCoroutine(HideImageAnim(callback));
	}

	private static IEnumerator HideImageAnim(Action callback) {
		AnimatedOut = true;

		float t = 0;

		Transform imageTransform = Inst.image.transform;
		Transform textTransform = Inst.text.transform;

		Vector3 startPos = Inst.image.transform.localPosition;
		Vector3 endPos = new Vector3(0, Inst.downMove , 0);
		Vector3 textPos = new Vector3(0, Inst.textMove, 0);

		while (t < 1) {
			// A rate of 0.65 makes the move take about one and a half seconds.
			t += Time.deltaTime * 0.65f;

			imageTransform.localPosition = Vector3.Lerp(startPos, endPos, Mathf.SmoothStep(0, 1, t));
			textTransform.localPosition = Vector3.Lerp(startPos, textPos, Mathf.SmoothStep(0, 1, t));

			yield return null;
		}

		callback();
	}

	public static void ShowImage(Action callback) {
		Inst.StartCoroutine(ShowImageAnim(callback));
	}

	private static IEnumerator ShowImageAnim(Action callback) {
		float t = 0;

		Transform imageTransform = Inst.image.transform;
		Transform textTransform = Inst.text.transform;

		Vector3 endPos = new Vector3(0, Inst.downMove, 0);
		Vector3 textPos = new Vector3(0, Inst.textMove, 0);

		while (t < 1) {
			t += Time.deltaTime * 0.65f;

			imageTransform.localPosition = Vector3.Lerp(endPos, Vector3.zero, Mathf.SmoothStep(0, 1, t));
			textTransform.localPosition = Vector3.Lerp(textPos, Vector3.zero, Mathf.SmoothStep(0, 1, t));

			yield return null;
		}

		callback();
		AnimatedOut = false;
	}

	public static void SetOverlayActive(bool show, Action callback) {
		Inst.StartCoroutine(OverlayAnim(show, callback));
	}

	private static IEnumerator OverlayAnim(bool show, Action callback) {
		// The overlay is switched on even when fading out so the fade is seen, and it is switched
		// off only after a fade-out.
		Inst.overlay.gameObject.SetActive(true);

		float start = show ? 0 : 1;
		float end = show ? 1 : 0;

		Color color = Inst.overlay.color;

		float t = 0;

		while (t < 1) {
			t += Time.deltaTime * 1.65f;

			Inst.overlay.color = color.A(Mathf.SmoothStep(start, end, t));

			yield return null;
		}

		if (!show) {
			Inst.overlay.gameObject.SetActive(false);
		}

		callback();
	}
}
