/*
 * Answers a confirmation prompt on tap, using the same arm-on-collider, act-on-release pattern as
 * the other title buttons. The yes variant plays a chime, calls MainMenu.LoadGame(true) and swaps
 * the choices panel for the loading screen. The no variant plays a press sound and goes back from
 * the prompt to the intro panel.
 */
using UnityEngine;

public class ConfirmChoice : MonoBehaviour {

    public GameObject AreYouSure;
    public GameObject intro;
    public GameObject choices;
    public GameObject loading;
    public GameObject beta;
    bool isActive;

    public bool yes;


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

                if (yes) {

                    Singleton<AudioManager>.Instance.TriggerEvent("event_chimes", gameObject);
                    MainMenu.LoadGame(true);
                    choices.SetActive(false);
                    // beta is optional; if it is left unassigned, only choices is hidden.
                    if(beta != null) {
                        beta.SetActive(false);
                    }

                    loading.SetActive(true);

                } else {

                    Singleton<AudioManager>.Instance.TriggerEvent("intr_press_lar", gameObject);

                    intro.SetActive(true);

                    AreYouSure.SetActive(false);
                }
                
            }

            // Cleared on any release, whether or not the finger moved.
            isActive = false;

        }
    }
}
