/*
 * Lets an object be dragged through the world by following the pointer at its current depth, and
 * decides on drag end whether the drop counts. At Start it adds an EventTrigger with Drag, EndDrag
 * and BeginDrag entries and remembers the start position for snapping back. On a drop, the
 * MouseZoon found on enable must allow eating, and the same name and stat rules as the click
 * trigger apply. A rejected drop returns the object to startposition and calls the matching hook.
 * Subclasses supply behaviour through the empty virtual hooks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class TouchMoveTrigger : MonoBehaviour {
    [HideInInspector]
    public Vector3 startposition;
    /// <summary>
    /// Overwritten on each enable with the first MouseZoon in the scene, which may be null.
    /// </summary>
    public MouseZoon MouthSet;

    private Vector3 curScreenSpace;

    void OnEnable()
    {
        MouthSet = FindObjectOfType<MouseZoon>();
    }
    void Start()
    {
        // Captured once at Start, so a snap-back always returns here even if the object was moved
        // later.
        startposition = transform.position;
        UnityEngine.Events.UnityAction<BaseEventData> mytouchmove = new UnityEngine.Events.UnityAction<BaseEventData>(TouchMove);
        EventTrigger.Entry entry1 = new EventTrigger.Entry();
        entry1.eventID = EventTriggerType.Drag;
        entry1.callback.AddListener(mytouchmove);

        UnityEngine.Events.UnityAction<BaseEventData> mytouchend = new UnityEngine.Events.UnityAction<BaseEventData>(TouchEnd);
        EventTrigger.Entry entry2 = new EventTrigger.Entry();
        entry2.eventID = EventTriggerType.EndDrag;
        entry2.callback.AddListener(mytouchend);

        UnityEngine.Events.UnityAction<BaseEventData> mytouchbeign = new UnityEngine.Events.UnityAction<BaseEventData>(TouchBegin);
        EventTrigger.Entry entry3 = new EventTrigger.Entry();
        entry3.eventID = EventTriggerType.BeginDrag;
        entry3.callback.AddListener(mytouchbeign);

        EventTrigger trigger = gameObject.AddComponent<EventTrigger>();
        trigger.triggers.Add(entry1);
        trigger.triggers.Add(entry2);
        trigger.triggers.Add(entry3);
    }


    void TouchBegin(BaseEventData _data)
    {
        TouchBeginMethed();
    }

   void TouchEnd(BaseEventData _data)
    {
        // A missing MouseZoon, or one that refuses food, sends the object straight back through
        // TouchEndMethed2.
        if (MouthSet != null && MouthSet.CanEatFood)
        {
            if (!name.Contains("SyrupHungry"))
            {
                if (name.Contains("SyrupRecoverAll"))
                {
                    if (PlayerPrefsKey.GetStateHungerData() >= 100f && PlayerPrefsKey.GetStateHappyData() >= 100f
                        && PlayerPrefsKey.GetStateIntelligenceData() >= 100f && PlayerPrefsKey.GetStateSleepData() >= 100f)
                    {
                        // SyrupRecoverAll snaps back without calling any hook when all four stats
                        // are at 100 or more.
                        transform.position = startposition;
                        return;
                    }
                }
                else
                {
                    if (PlayerPrefsKey.GetStateHungerData() >= 100f)
                    {
                        // Hunger at 100 or more returns the object and calls TouchEndFull instead
                        // of the rejection hook.
                        transform.position = startposition;

                        TouchEndFull();
                        return;
                    }
                }
            }
            else
            {
                if (PlayerPrefsKey.GetStateHungerData() <= 0)
                {
                    transform.position = startposition;
                    TouchEndMethed2();
                    return;
                }
            }
            
            // Reached only when every check passes. This class leaves the object at its drop
            // point.
            TouchEndMethed();
        }
        else
        {
            transform.position = startposition;
            TouchEndMethed2();
        }
    }

    public virtual bool TouchIsEndMethed()
    {
        return false;
    }
    public virtual void TouchEndMethed()
    {

    }

    public virtual void TouchEndMethed2()
    {

    }

    public virtual void TouchEndFull()
    {

    }

    public virtual void TouchBeginMethed()
    {

    }

    public virtual void TouchMove(BaseEventData _data)
    {
        // Uses the object's current screen depth, so the dragged point keeps the same distance
        // from the camera. For example, a computed y of 4.2 is clamped to 3, and -2.5 to -1.9.
        Vector3 curScreenPoint = Camera.main.WorldToScreenPoint(transform.position);
        curScreenSpace.Set(Input.mousePosition.x, Input.mousePosition.y, curScreenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenSpace);
        curPosition.y = Mathf.Clamp(curPosition.y, -1.9f, 3f);
        transform.position = curPosition;
        TouchMoveMethed();
    }

    public virtual void TouchMoveMethed()
    {

    }
}
