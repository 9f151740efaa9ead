/*
 * Shows radioText while a collider tagged Slider is inside this trigger, and hides it when that
 * collider leaves.
 */
using UnityEngine;

public class TriggerRadioStation : MonoBehaviour {

    public GameObject slider;
    public GameObject radioText;
    bool isStation;

    void OnTriggerEnter (Collider slider) {

        if(slider.gameObject.tag == "Slider") {
            radioText.SetActive(true);
        }
    }

    void OnTriggerExit(Collider slider) {
        if (slider.gameObject.tag == "Slider") {
            radioText.SetActive(false);
        }
    }
}
