using System.Collections;
using UnityEngine;

/// <summary>
/// Open() swings the gate to `angle` degrees about its up axis over a second, from wherever it is.
/// </summary>
public class OpenGate : MonoBehaviour {
	public float angle;

	Quaternion closed;
	float current;

	void Awake() {
		closed = transform.localRotation;
	}

	public void Open() {
		StartCoroutine(Swing());
	}

	IEnumerator Swing() {
		float start = current;
		float t = 0;
		while (t < 1) {
			t += Time.deltaTime;
			current = Mathf.SmoothStep(start, angle, t);
			transform.localRotation = closed * Quaternion.AngleAxis(current, Vector3.up);
			yield return null;
		}
	}
}
