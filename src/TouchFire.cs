/*
 * Keeps the puff object under the pointer every frame. On a tap of this collider, it triggers
 * three animators and leaves a copy of the puff under fire. Taps arm on a tap start over the
 * collider and act on release when Controll.FingerMoved(press position, 15) is false.
 */
using UnityEngine;

public class TouchFire : MonoBehaviour {

    public GameObject puff, fire;
    public Animator anim, anim2, anim3; //animators
    Vector3 mousePos;

    VerticalSwipeCam _verticalSwipeHolder;
    GameObject swipeH;
    Collider col;
    bool isActive;


    Vector3 mouseDownPosition;
    void OnEnable() {

        swipeH = Camera.main.transform.parent.gameObject;
        _verticalSwipeHolder = swipeH.GetComponent<VerticalSwipeCam>();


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

    // Update is called once per frame
    void Update () {

         
        mousePos = Input.mousePosition;
        mousePos.z = puff.transform.position.z - Camera.main.transform.position.z; //z distance from camera and match object for how deep object is in game
        // Runs every frame, tapped or not, so the clone below is placed where the pointer was on
        // release.
        puff.transform.position = Camera.main.ScreenToWorldPoint(mousePos);

        //instantiates prefab when pressed
        if (Input.GetMouseButtonUp(0) && isActive)
        {
            if (!Controll.FingerMoved(mouseDownPosition, 15)) {
                anim.SetTrigger("isPressed");
                anim2.SetTrigger("isPressed");
                anim3.SetTrigger("isPressed");
                // Each clone is reparented under fire rather than left in the scene root, while
                // puff itself keeps following the pointer.
                GameObject puffInstance = Instantiate(puff, puff.transform.position, Quaternion.identity); //instantiate instead as variable
                puffInstance.transform.parent = fire.transform;
                Singleton<AudioManager>.Instance.TriggerEvent("_01house_fire_puff", gameObject);
            }

            isActive = false;
        }

    }
}
