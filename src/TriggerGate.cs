/*
 * Opens two gates when any collider enters or stays in this trigger, but only while AddInt has
 * been called exactly once since Start. It then destroys its own GameObject after 0.1 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class TriggerGate : MonoBehaviour {

    int oG;
    public OpenGate openGate, openGate2;
    public GameObject camera;

    bool triggerStay, triggerEnter;

    public AudioClip doorSound;
    public AudioMixerGroup output;

    void Start () {
        oG = 0;
        triggerStay = false;
        triggerEnter = false;
    }

    public void AddInt() {
        oG++;
    }

    void Update() {

    }

    void OnTriggerEnter(Collider camera) {

            // A count of 0, or of 2 or more, leaves the gates shut.
            if (oG == 1) {
                openGate.Open();
                openGate2.Open();
                StartCoroutine(TimeToDie());
            }
        }



    void OnTriggerStay(Collider camera) {

        if (oG == 1) {
            openGate.Open();
            openGate2.Open();
            StartCoroutine(TimeToDie());
        }
    }

 

     IEnumerator TimeToDie() {
        yield return new WaitForSeconds(0.1f);
       
        Destroy(this.gameObject);
    }
   
}
