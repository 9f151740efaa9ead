/*
 * Starts the experience from the title step on tap. It plays the sound, hides step1, then chains
 * ExperienceAnim.HideImage and HowTo.Show so that step2 is activated only from the innermost
 * callback. Taps arm on a tap start over this collider and act on release when
 * Controll.FingerMoved(press position, 15) is false.
 */
using UnityEngine;

public class StartTitle : MonoBehaviour {

    public string sound;
    public GameObject step1;
    public GameObject step2;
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

                // step1 is hidden at once, while step2 waits for both callbacks.
                step1.SetActive(false);

                ExperienceAnim.HideImage(() => {
                    HowTo.Show(() => {
                        step2.SetActive(true);
                    },false,false);
                });
                
            }

            isActive = false;

        }
    }
}
