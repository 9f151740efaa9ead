/*
 * Moves this camera holder up and down between min and max from touch swipes, the scroll wheel, a
 * cinematic path or a scripted animation, keeping x and z fixed. Controll's swipe events set the
 * swiping flag, Update turns the active input into a per-frame delta with momentum, and YClamp
 * keeps the result in range. Each frame the position is published as a 0 to 1 height and sent as
 * the audio parameter percentage. The static AnimatingCam flag blocks input on every instance
 * while AnimateCam runs.
 */
using System.Collections;
using UnityEngine;

public class VerticalSwipeCam : MonoBehaviour, BackButton.IVisibleButton
{
    [HideInInspector]
    public float height;
    [Space(10)]
    public float max;
    public float min;
    [Space(10)]
    [Range(0, 1)]
    public float buttonVisibility;


    public float speed = 1;
    public bool startingAtTop = true;

    float lastMouseY;
    float smoothMouseDelta;
    bool swiping;

    bool MovementIsAllowed
    {
        get
        {
            // With no IAllowSwiping set through SetSwipeAllow, movement is always allowed.
            return iAllowSwiping == null || iAllowSwiping.CanSwipe();
        }
    }

    IAllowSwiping iAllowSwiping;

    const float breakSpeed = 3;

    float xPos;
    float zPos;

    float moveMultiplier = 32;
    float maxSpeed = 2.4f;
    float scrollWheelSpeed = 8;



    void Awake()
    {
        Vector3 localPosition = transform.localPosition;
        SisterHouseCamera sisterHouseCamera = GetComponent<SisterHouseCamera>();
        // x comes from a SisterHouseCamera on the same object when one exists.
        xPos = sisterHouseCamera == null ? localPosition.x : sisterHouseCamera.GetXPos();
        zPos = localPosition.z;

        // speed is applied only once here, so changing it later does not affect these rates.
        moveMultiplier *= speed;
        maxSpeed *= speed;
        scrollWheelSpeed *= speed;

       
        minRange = min;
        maxRange = max;
    }

    [HideInInspector]
    public CinematicMove cimematicMove;

    void OnEnable()
    {
        // Every enable snaps the camera to the top or bottom end.
        transform.localPosition = new Vector3(xPos,startingAtTop? max : min,zPos);

        Controll.onSwipeStart += onSwipeStart;
        Controll.onSwipeStop += onSwipeStop;
    }
    void OnDisable()
    {
        Controll.onSwipeStart -= onSwipeStart;
        Controll.onSwipeStop -= onSwipeStop;
    }

    void onSwipeStart(Vector2 fingerpos, Vector2 startPos)
    {
        if (!MovementIsAllowed || AnimatingCam)
            return;

        swiping = true; 
        lastMouseY = Controll.MouseViewPos.y;
    }
    void onSwipeStop()
    {
        swiping = false;
    }
    public static bool AnimatingCam;

    float minRange;
    float maxRange;
    void Update()
    {
        // Wheel input is ignored on mobile, while UIItem.SwipingAllowed is false, and during a
        // swipe.
        float mouseWheelInput = Application.isMobilePlatform || !UIItem.SwipingAllowed ? 0 : Input.GetAxis("Mouse ScrollWheel");
        bool usingWheel = !Mathf.Approximately(mouseWheelInput, 0) && !swiping;

        if (MovementIsAllowed && !AnimatingCam)
        {
            if (usingWheel)
            {
                UIItemDisplay.ScrollWheelAction(mouseWheelInput);

                smoothMouseDelta = Mathf.Lerp(smoothMouseDelta, mouseWheelInput * -1 * scrollWheelSpeed,Time.deltaTime *30);
            }
            else if (swiping)
            {
                // Example at speed 1 with AspectYAdjust 1: a view y change of 0.05 gives 1.6,
                // while 0.1 gives 3.2, which is clamped to maxSpeed 2.4.
                float currentDelta = Mathf.Clamp((Controll.MouseViewPos.y - lastMouseY) * moveMultiplier * Controll.AspectYAdjust, -maxSpeed,maxSpeed);
                lastMouseY = Controll.MouseViewPos.y;
                smoothMouseDelta = Mathf.Lerp(smoothMouseDelta, currentDelta, Time.deltaTime * 60);
            }
            else if (cimematicMove != null)
            {
                float heighValue = Mathf.Lerp(minRange,maxRange,cimematicMove.GetLerp());
                // Set so that subtracting it below lands exactly on the cinematic height.
                smoothMouseDelta = -(heighValue - transform.localPosition.y);
            }
            else
            {
                // With no input, momentum decays towards zero at breakSpeed.
                smoothMouseDelta = Mathf.Lerp(smoothMouseDelta, 0, Time.deltaTime * breakSpeed);
            }
        }
        
        // A positive delta, as when the pointer's view y rises, lowers y.
        float newYPos = YClamp(transform.localPosition.y - smoothMouseDelta);
        transform.localPosition = new Vector3(xPos, newYPos, zPos);
        
        //Height can be used to see how for up or down you have scrolled
        height = Mathf.InverseLerp(minRange, maxRange, newYPos);
        Singleton<AudioManager>.Instance.SetRTPC("percentage", height, gameObject); //for sisters micro game to control audio
    }

    float YClamp(float yPos)
    {
        // Momentum is dropped at either end so it does not keep pressing against the limit.
        if ((yPos >= max) || (yPos <= min))
            smoothMouseDelta = 0;

        return Mathf.Clamp(yPos, min, max);
    }


    public bool ButtonVisible
    {
        get {
            float segValue = Mathf.InverseLerp(min, max, transform.localPosition.y);

            // Example with buttonVisibility 0.2: when starting at the top, the button is visible
            // while the camera is more than 80 percent of the way from min to max.
            return startingAtTop ? 1-segValue < buttonVisibility : segValue < buttonVisibility;                

        } 
    }

    public void SetSwipeAllow (IAllowSwiping swipeAllow) {
        iAllowSwiping = swipeAllow;
    }

    public void SetEditorPos (bool top) {
        int value = top ? 1 : 0;
        transform.localPosition = new Vector3(xPos,Mathf.Lerp(min,max,value),zPos);
    }

    public void AnimateToHeight (float lerp) {

        float segValue = Mathf.InverseLerp(min, max, transform.localPosition.y);

        StartCoroutine(AnimateCam(segValue,lerp));
    }

    IEnumerator AnimateCam (float from,float to) {

        AnimatingCam = true;
        float time = 0;

        float start = Mathf.Lerp(min, max, from);
        float end = Mathf.Lerp(min, max, to);

        while (time < 1) {
            // time reaches 1 after about one second, and SmoothStep at 1 returns end.
            time += Time.deltaTime * 1;
            transform.localPosition = new Vector3(xPos, Mathf.SmoothStep(start,end, time), zPos);
            yield return null;
        }

        AnimatingCam = false;
    }

    public float GetLerp {
        get {
            return Mathf.InverseLerp(min, max, transform.position.y);
        }
    }
}
