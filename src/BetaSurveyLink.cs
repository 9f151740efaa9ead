/*
 * Opens the inspector-set URL when this object's collider is tapped. A tap start on the collider
 * arms it, and the next mouse release opens the link when Controll.FingerMoved(press position, 15)
 * is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class BetaSurveyLink : MonoBehaviour {

    public string URL;
    bool isActive;

    Collider col;
    Vector3 mouseDownPosition;

    void OnEnable () {
        Controll.onTappedCollider += Controll_onTappedCollider;
        col = GetComponent<Collider>();

    }

    void Controll_onTappedCollider(Collider collider, bool tapStart) {
        if (tapStart && !isActive && collider == (col)) {
            isActive = true;
            mouseDownPosition = Input.mousePosition;
        }
    }

    void OnDisable() {
        Controll.onTappedCollider -= Controll_onTappedCollider;
    }


    void Update () {
		if (Input.GetMouseButtonUp(0) && isActive) {
            if(!Controll.FingerMoved(mouseDownPosition,15)) {
                urlLinkOrWeb();
            }

            // Disarmed after every release, so a drag that moved too far needs a new tap.
            isActive = false;

        }
    }

    public void urlLinkOrWeb() {
        Application.OpenURL(URL);
    }


}
