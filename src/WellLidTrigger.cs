/*
 * Tracks the lid on a ClickWellLid: a collider tagged L entering calls RemoveInt, and leaving
 * calls AddInt. Start takes cLid from lid, overriding the inspector value.
 */
using UnityEngine;

public class WellLidTrigger : MonoBehaviour {

    public ClickWellLid cLid;
    public GameObject lid;
    public GameObject ogPos;

	void Start () {
        cLid = lid.GetComponent<ClickWellLid>();
    }

    void OnTriggerEnter (Collider ogPos) {

        if(ogPos.gameObject.tag == "L") {
            cLid.RemoveInt();
        }
    }
    
    void OnTriggerExit (Collider ogPos) {

        if (ogPos.gameObject.tag == "L") {
            cLid.AddInt();
        }
    }
}
