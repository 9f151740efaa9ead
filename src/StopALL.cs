/*
 * Sends the audio event stop_all when this collider is tapped. It arms on a tap start over the
 * collider and fires on the next mouse release if Controll.FingerMoved(press position, 15) is
 * false.
 */
using UnityEngine;

public class StopALL : MonoBehaviour {

    bool isActive;

    Vector3 mouseDownPosition;

    Collider col;

    void OnEnable () {
        Controll.onTappedCollider += Controll_onTappedCollider;
        col = GetComponent<Collider>();
        
    }

    void Controll_onTappedCollider (Collider collider, bool tapStart) {
        if (tapStart && !isActive && collider == (col)) {
            isActive = true;
            mouseDownPosition = Input.mousePosition;
        }
    }

    void OnDisable () {
        Controll.onTappedCollider -= Controll_onTappedCollider;
    }

    void Update () {
		if (Input.GetMouseButtonUp(0) && isActive) {
            if(!Controll.FingerMoved(mouseDownPosition,15)) {
                Singleton<AudioManager>.Instance.TriggerEvent("stop_all", gameObject);
            }
            

            // Disarmed on every release, so a moved finger cancels the tap.
            isActive = false;

        }
    }

}
