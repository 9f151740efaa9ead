/*
 * Shows a tutorial arrow 0.2 seconds after a tap on this collider ends. Once the camera's y
 * changes, it waits a second and fades the arrow out; on and off keep each stage to one run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialArrow : MonoBehaviour {

    public GameObject arrow;
    public Transform cam;
    Collider coll;

    float camPos;
    float camPosNew;
    bool on;
    bool off;

    void Awake() {

        coll = GetComponent<Collider>();
    }

    void OnEnable() {
        Controll.onTappedCollider += onTappedCollider;
    }

    void OnDisable() {
        Controll.onTappedCollider -= onTappedCollider;
    }

    void onTappedCollider(Collider collider, bool tapstart) {

        if(!tapstart && collider == coll && !on) {
            StartCoroutine(WaitFirst());

        }
    }
    void Update () {

        camPosNew = cam.position.y;
        // Compared with the y recorded when the arrow appeared, so any change counts.
        if (camPos != camPosNew && on && !off) {            
            StartCoroutine(Wait());
            off = true;
        }
    }

    IEnumerator WaitFirst() {
        yield return new WaitForSeconds(0.2f);
        arrow.SetActive(true);
        on = true;
        camPos = cam.position.y;
    }

    IEnumerator Wait() {
        yield return new WaitForSeconds(1f);    
        arrow.GetComponent<Animator>().enabled = false;

        float lerp = 0;

        while (lerp < 1f) {
            lerp += Time.deltaTime;
            // lerp runs from 0 to 1 over about one second, so the SmoothStep value given to
            // QuameVioMath.A goes from 1 down to 0.
            arrow.GetComponent<SpriteRenderer>().color = QuameVioMath.A(Color.white, Mathf.SmoothStep(1f, 0, lerp));
            yield return null;
        }
    }
}
