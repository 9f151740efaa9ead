/*
 * Turns a short tap on this object's collider into a step back. The tap must start on the collider
 * and end without the finger moving past 15. It then plays a sound and hides step2 at once, and
 * shows step1 only after ExperienceAnim.ShowImage finishes.
 */
using UnityEngine;

public class BackToExperiencePiece : MonoBehaviour {
	public GameObject step2;
	public GameObject step1;
	private Collider col;
	private bool isActive;
	private Vector3 mouseDownPosition;

	private void OnEnable() {
		Controll.onTappedCollider += Controll_onTappedCollider;
		col = GetComponent<Collider>();
	}

	private void Controll_onTappedCollider(Collider collider, bool tapStart) {
		if(tapStart && !isActive && collider == col) {
			isActive = true;
			mouseDownPosition = Input.mousePosition;
		}
	}

	private void OnDisable() {
		Controll.onTappedCollider -= Controll_onTappedCollider;
	}

	void Update() {
		if (Input.GetMouseButtonUp(0) && isActive)
        {
			if (!Controll.FingerMoved(mouseDownPosition, 15f) )
            {
				Singleton<AudioManager>.Instance.TriggerEvent("intr_press_lar", QuameVioSingleton<ExperienceAnim>.Inst.gameObject);
				ExperienceAnim.ShowImage(() => {
					step1.SetActive(true);
				});
				step2.SetActive(false);
			}
			// Cleared on every release, tap or not, so the next tap must start on the collider
			// again.
			isActive = false;
		}
	}
}
