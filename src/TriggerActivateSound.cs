/*
 * On any collider entering, plays triggerSound, activates activateObj, counts on baseMan and
 * destroys its own GameObject, so it acts only once.
 */
using UnityEngine;

public class TriggerActivateSound : MonoBehaviour {

    public BasementTextManager baseMan;
    public GameObject object1;
    public GameObject activateObj;
    public string triggerSound;



    void OnTriggerEnter (Collider object1) {
        Singleton<AudioManager>.Instance.TriggerEvent(triggerSound, gameObject);
        activateObj.SetActive(true);
        baseMan.AddInt();
        Destroy(gameObject);
    }

}
