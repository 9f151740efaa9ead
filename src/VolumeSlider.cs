using UnityEngine;

/// <summary>
/// The volume panel's slider: its handle is dragged along the bar, and the volume, 0 to 1, goes to
/// the sound engine.
/// </summary>
public class VolumeSlider : MonoBehaviour {
	public Collider handle;
	public float barLength;

	public static float Volume = 1;
	private bool dragging;

	/// <summary>
	/// The handle's place on the bar for the current volume.
	/// </summary>
	private float HandleX { get { return Mathf.Lerp(-barLength * 0.5f, barLength * 0.5f, Volume); } }

	/// <summary>
	/// A press on the handle starts a drag and is used up by it.
	/// </summary>
	public bool TappedHandle(Collider collider) {
		dragging = collider == handle;
		return dragging;
	}

	public void Show(float buttonHeight) {
		handle.transform.localPosition = new Vector3(HandleX, buttonHeight * 0.5f, 0);
	}

	private void Update() {
		if (!dragging) {
			return;
		}

		if (Input.GetMouseButtonUp(0)) {
			dragging = false;
			return;
		}

		Vector3 pos = handle.transform.parent.InverseTransformPoint(Settings.TapRay.origin);
		Volume = Mathf.InverseLerp(-barLength * 0.5f, barLength * 0.5f, pos.x);
		handle.transform.localPosition = new Vector3(HandleX, handle.transform.localPosition.y, 0);
		Singleton<AudioManager>.Instance.SetRTPC("volume", Volume, gameObject);
	}
}
