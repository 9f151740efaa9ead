using UnityEngine;

/// <summary>
/// Beside VerticalSwipeCam: the camera's x in the chosen sister's house.
/// </summary>
public class SisterHouseCamera : MonoBehaviour {
	public float amalieX, larX;

	public float GetXPos() {
		return SisterSet.IsAmalie ? amalieX : larX;
	}
}
