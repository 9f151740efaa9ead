using UnityEngine;

/// <summary>
/// While enabled, drives the swipe camera's height from `from` to `to` (fractions of its range)
/// over `duration` seconds, then hands the camera back.
/// </summary>
public class CinematicMove : MonoBehaviour {
	public float from, to, duration;

	VerticalSwipeCam swipeCam;
	float startTime;

	void OnEnable() {
		swipeCam = Camera.main.transform.parent.GetComponent<VerticalSwipeCam>();
		swipeCam.cimematicMove = this;
		startTime = Time.time;
	}

	void OnDisable() {
		if (swipeCam.cimematicMove == this) {
			swipeCam.cimematicMove = null;
		}
	}

	public float GetLerp() {
		// Handed back a frame after reaching `to`, so the camera stops there with no momentum left.
		if (Time.time - Time.deltaTime - startTime >= duration) {
			swipeCam.cimematicMove = null;
		}
		return Mathf.SmoothStep(from, to, (Time.time - startTime) / duration);
	}
}
