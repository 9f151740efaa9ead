using UnityEngine;

/// <summary>
/// The well lid: once `needed` L pieces are off their places, a tap on it takes it off.
/// </summary>
public class ClickWellLid : MonoBehaviour {
	public int needed;

	int count;
	Collider col;

	void OnEnable() {
		Controll.onTappedCollider += Controll_onTappedCollider;
		col = GetComponent<Collider>();
	}

	void OnDisable() {
		Controll.onTappedCollider -= Controll_onTappedCollider;
	}

	void Controll_onTappedCollider(Collider collider, bool tapStart) {
		if (tapStart && count >= needed && collider == col) {
			gameObject.SetActive(false);
		}
	}

	public void AddInt() {
		count++;
	}

	public void RemoveInt() {
		// Pieces that start in their places enter at once; that must not count below none off.
		count = Mathf.Max(0, count - 1);
	}
}
