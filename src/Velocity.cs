/*
 * Drives the audio parameter percentage from how fast this object moves while the mouse button is
 * held. It also sends the start event on press and the stop event on release.
 */
using UnityEngine;

public class Velocity : MonoBehaviour {

    Vector3 previousPos;
    float percentageVal;
    bool isActive;
    float percentageValNew;
    public string eventWwiseStart, eventWWiseStop;

    void Start () {
		
	}

	
	void Update () {

        // Speed in units per second, from the distance moved since the last frame. On the first
        // frame previousPos is the zero vector, so that reading is the distance from the origin
        // divided by deltaTime.
        percentageVal = (transform.position - previousPos).magnitude/Time.deltaTime;
        previousPos = transform.position;


        if (Input.GetMouseButtonDown(0)) {
            Singleton<AudioManager>.Instance.TriggerEvent(eventWwiseStart, gameObject);
        }

        // isActive is only ever set to false here, so this block runs on every frame the button is
        // held.
        if (Input.GetMouseButton(0) && !isActive) {
            

            // Speed is mapped to bands of ten; for example, 35 falls in 30 to 40 and gives 0.7. A
            // speed exactly on a boundary, such as 10 or 100, matches no band and keeps the
            // previous value.
            if (percentageVal == 0) {
                percentageValNew = 0;
            }

            if (percentageVal > 0 && percentageVal < 10) {
                percentageValNew = 0.2f;
            }

            if (percentageVal > 10 && percentageVal < 20) {
                percentageValNew = 0.6f;
            }

            if (percentageVal > 20 && percentageVal < 30) {
                percentageValNew = 0.6f;
            }

            if (percentageVal > 30 && percentageVal < 40) {
                percentageValNew = 0.7f;
            }

            if (percentageVal > 40 && percentageVal < 50) {
                percentageValNew = 0.7f;
            }

            if (percentageVal > 50 && percentageVal < 60) {
                percentageValNew = 0.7f;
            }

            if (percentageVal > 60 && percentageVal < 70) {
                percentageValNew = 0.8f;
            }

            if (percentageVal > 70 && percentageVal < 80) {
                percentageValNew = 0.8f;
            }

            if (percentageVal > 80 && percentageVal < 90) {
                percentageValNew = 0.9f;
            }

            if (percentageVal > 90 && percentageVal < 100) {
                percentageValNew = 0.9f;
            }

            if (percentageVal > 100) {
                percentageValNew = 1f;
            }

            Singleton<AudioManager>.Instance.SetRTPC("percentage", percentageValNew, gameObject);
            Debug.Log(percentageValNew);
        }

        if (Input.GetMouseButtonUp(0)) {
            Singleton<AudioManager>.Instance.TriggerEvent(eventWWiseStop, gameObject);
            isActive = false;
        }
    }
}
