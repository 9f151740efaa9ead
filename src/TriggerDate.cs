/*
 * Counts colliders with the tag tagName inside this trigger on a CalendarManager, calling AddInt
 * on entry and RemoveInt on exit.
 */
using UnityEngine;

public class TriggerDate : MonoBehaviour
{
    public CalendarManager calMan;
    public GameObject calManO;

    public GameObject trigger;
    public string tagName;

    bool isStation;
    void Start()
    {
        // Replaces any inspector value of calMan with the component found on calManO.
        calMan = calManO.GetComponent<CalendarManager>();
    }

    void OnTriggerEnter(Collider trigger)
    {
        if (trigger.gameObject.CompareTag(tagName))
        {
            calMan.AddInt();
        }
    }
    void OnTriggerExit(Collider trigger)
    {
        if (trigger.gameObject.CompareTag(tagName))
        {
            calMan.RemoveInt();
        }
    }
}
