using UnityEngine;
/// <summary>
/// Tap that turns around the screen point of this object while it is dragged, clamped to min and
/// max degrees, with the camera swipe turned off during the drag.
/// </summary>
public class TurnTap : MonoBehaviour
{
    public float speed;
    bool isActive;
    Vector3 oldFingerPos;
    Vector3 mouseDownPosition;

    float mousePos;
    public float min, max;

    VerticalSwipeCam _verticalSwipeHolder;
    GameObject swipeH;
    float ang;
    float baseAngle = 0;

    // Use this for initialization
    void Start()
    {
        // Same requirement as TouchFire: the main camera's parent must hold VerticalSwipeCam.
        swipeH = Camera.main.transform.parent.gameObject;
        _verticalSwipeHolder = swipeH.GetComponent<VerticalSwipeCam>();
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            // A raycast decides whether the press hit this tap, rather than the Controll tap
            // event.
            if (!isActive && IveBeenTapped())
            {
                // if i'm not active and i've been tapped proceed

                _verticalSwipeHolder.enabled = false;
                isActive = true;

                mouseDownPosition = Input.mousePosition;
                oldFingerPos = Input.mousePosition;

                Vector3 positionOnScreen = Camera.main.WorldToScreenPoint(transform.position);

                Vector3 v3Angle = Input.mousePosition - positionOnScreen;
                // baseAngle is the pointer angle relative to the object's current right axis.
                baseAngle = (Mathf.Atan2(v3Angle.y, v3Angle.x) * Mathf.Rad2Deg);
                // baseAngle is not used below, so the tap snaps to the pointer angle as soon as it
                // is dragged.
                baseAngle -= Mathf.Atan2(transform.right.y, transform.right.x) * Mathf.Rad2Deg;
                                

            }
        }

        if (isActive && Input.GetMouseButton(0))
        {

            // getting delta's
            Vector3 pos = Input.mousePosition;
            // mouseDelta and speed are not used in the rotation.
            Vector3 mouseDelta = pos - oldFingerPos;
            oldFingerPos = pos;

            // getting position on screen
            Vector3 positionOnScreen = Camera.main.WorldToScreenPoint(transform.position);

            Vector3 v3Angle = Input.mousePosition - positionOnScreen;

            // getting angle (theta)                   
            ang = (Mathf.Atan2(v3Angle.x, v3Angle.y) * Mathf.Rad2Deg);
            // min and max are in degrees, within -180..180.
            ang = Mathf.Clamp(ang, min, max);
            // Turning about -forward makes a positive angle turn clockwise on screen, which
            // matches the pointer.
            transform.rotation = Quaternion.AngleAxis(ang, -Vector3.forward);

        }

        if (Input.GetMouseButtonUp(0) && isActive)
        {   
            // Swiping is restored only if this tap disabled it. Its OnEnable puts the camera at the
            // starting end, so the scrolled height is put back.
            Vector3 swipePos = swipeH.transform.localPosition;
            _verticalSwipeHolder.enabled = true;
            swipeH.transform.localPosition = swipePos;
            isActive = false;

            
        }
    }

    bool IveBeenTapped()
    {

        RaycastHit hit;

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {//checks for object
            // Only the nearest hit counts, so a collider in front of this one blocks the tap.
            if (hit.collider == GetComponent<Collider>())
            {
                return true;

            }
        }
        return false;

    }
}
