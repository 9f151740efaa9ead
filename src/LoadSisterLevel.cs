/*
 * Selects one of two sisters on tap, then hands over to the confirmation prompt by activating
 * AreYouSure and hiding intro. Tap handling arms on a tap start over this collider and acts on the
 * next release only if Controll.FingerMoved(press position, 15) is false.
 */
using UnityEngine;

public class LoadSisterLevel : MonoBehaviour {

    public string soundAma;
    public string soundLar;
    public GameObject AreYouSure;
    public GameObject intro;
    public bool amalie;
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

                Singleton<AudioManager>.Instance.TriggerEvent(amalie ? soundAma : soundLar, gameObject);

                // The choice is stored before the prompt is shown, so it is already recorded when
                // the prompt appears.
                SisterSet.SetSister(amalie);

                AreYouSure.SetActive(true);
                intro.SetActive(false);

            }

            isActive = false;

        }
    }
}
