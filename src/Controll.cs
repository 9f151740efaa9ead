using System;
using UnityEngine;

/// <summary>
/// Turns the pointer into the game's taps and swipes; every scene holds one.
/// </summary>
public class Controll : MonoBehaviour {
	public static event Action<Collider, bool> onTappedCollider;
	public static event Action<Vector2, Vector2> onSwipeStart;
	public static event Action onSwipeStop;

	public static bool IsBlocked { get { return CutScene.IsPlaying; } }

	public static Vector2 MouseViewPos { get {
		return new Vector2(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height);
	} }

	/// <summary>
	/// Both are 1 at 16:9 and follow the screen's aspect from there.
	/// </summary>
	public static float AspectXAdjust { get { return 16f / 9f / ((float)Screen.width / Screen.height); } }
	public static float AspectYAdjust { get { return 1 / AspectXAdjust; } }

	private Vector3 pressPosition;
	private bool swiping;

	public static bool FingerMoved(Vector3 from, float distance) {
		return (Input.mousePosition - from).magnitude > distance;
	}

	/// <summary>
	/// The settings menu routes its own taps first; while it is open, or input is blocked, the game
	/// gets no tap or swipe.
	/// </summary>
	private void Update() {
		if (Settings.Interaction() || IsBlocked) {
			return;
		}

		if (Input.GetMouseButtonDown(0)) {
			pressPosition = Input.mousePosition;
			TapUnderPointer(true);
		}

		if (Input.GetMouseButton(0) && !swiping && FingerMoved(pressPosition, 15)) {
			swiping = true;
			if (onSwipeStart != null) {
				onSwipeStart(Input.mousePosition, pressPosition);
			}
		}

		if (Input.GetMouseButtonUp(0)) {
			TapUnderPointer(false);
			if (swiping) {
				swiping = false;
				if (onSwipeStop != null) {
					onSwipeStop();
				}
			}
		}
	}

	private void TapUnderPointer(bool tapStart) {
		RaycastHit hit;
		if (onTappedCollider != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
			onTappedCollider(hit.collider, tapStart);
		}
	}
}
