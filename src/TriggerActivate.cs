using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On first contact, shows object2, counts one on textScript, and then swaps object2 for object3
/// and removes both triggers.
/// </summary>
public class TriggerActivate : MonoBehaviour {

    public GameObject object1;
    public GameObject object2;
    public GameObject object3;
    public GameObject trigger1, trigger2;
    public TextManager textScript;



    /// <summary>
    /// Any collider can fire this; the parameter name hides the object1 field and is not checked.
    /// </summary>
    void OnTriggerEnter(Collider object1)
    {
        object2.SetActive(true);
        textScript.AddInt();
        // If two trigger objects are entered before the 0.1 s delay ends, AddInt may run more than
        // once.
        StartCoroutine(Die());
    }

    IEnumerator Die ()
    {
        // The short delay lets object2 show for a moment before object3 replaces it.
        yield return new WaitForSeconds(0.1f);
        object3.SetActive(true);
        Destroy(object2);
        Destroy(trigger1);
        Destroy(trigger2);

    }



}
