/*
 * Plays the configured sound and calls MainMenu.LoadGame(false) when this collider is tapped. It
 * arms on a tap start over the collider and acts on the next release if Controll.FingerMoved(press
 * position, 15) is false.
 */
using UnityEngine;

public class ContinueTitle : MonoBehaviour {

    public string sound;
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

            if (!Controll.FingerMoved(mouseDownPosition, 15)) {

                Singleton<AudioManager>.Instance.TriggerEvent(sound, gameObject);

                // Passes false, where the confirmation's yes button passes true.
                MainMenu.LoadGame(false);

                
            }

            isActive = false;

        }
	}
}
