/*
 * Moves this object under the pointer, at the depth of bubbles, while the button is held. Pressing
 * plays playPause and sends the start event, releasing pauses it and sends the stop event, and
 * enabling pauses it.
 */
using UnityEngine;

public class WellBubbles : MonoBehaviour {

    Vector3 mousePos;
    public GameObject bubbles;
    public PlayPause playPause;
    public float moveSpeed = 0.1f;

    void OnEnable () {
        playPause.Pause();
    }

    void Update() {
        if(Input.GetMouseButtonDown(0)) {
            //Play
            playPause.Play();
            Singleton<AudioManager>.Instance.TriggerEvent("well_bubbles_start", gameObject);

        }

        if (Input.GetMouseButton(0)) {

            mousePos = Input.mousePosition;
            // ScreenToWorldPoint takes z as the distance from the camera.
            mousePos.z = bubbles.transform.position.z - Camera.main.transform.position.z; //z distance from camera and match object for how deep object is in game
            transform.position = Camera.main.ScreenToWorldPoint(mousePos);
        }

        if (Input.GetMouseButtonUp(0)) {
            //Pause
            playPause.Pause();
            Singleton<AudioManager>.Instance.TriggerEvent("well_bubbles_stop", gameObject);
        }
    }
}
