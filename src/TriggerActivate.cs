/*
 * Reacts to the first collider entering this trigger by activating object2 and counting it on
 * textScript. About 0.1 seconds later it shows object3 and destroys object2 and both trigger
 * objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TriggerActivate : MonoBehaviour {

    public GameObject object1;
    public GameObject object2;
    public GameObject object3;
    public GameObject trigger1, trigger2;
    public TextManager textScript;
    bool activated;



    void OnTriggerEnter(Collider object1)
    {
        // Only the first contact counts; a later one, before or after Die, does nothing.
        if (activated)
            return;
        activated = true;
        object2.SetActive(true);
        textScript.AddInt();
        StartCoroutine(Die());
    }

    IEnumerator Die ()
    {
        // The delay lets object2 stay active for a moment before it is destroyed.
        yield return new WaitForSeconds(0.1f);
        object3.SetActive(true);
        Destroy(object2);
        Destroy(trigger1);
        Destroy(trigger2);

    }



}
