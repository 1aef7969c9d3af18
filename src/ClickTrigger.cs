/*
 * Base click handler that adds an EventTrigger at Start with PointerClick and Drag entries, then
 * routes each accepted click to ClickMethod or ClickMoveMethed depending on ClickIsMove. A click
 * is ignored while the pointer is over UI, before Delay_Time has passed, or when a drag happened
 * since the last click.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class ClickTrigger : MonoBehaviour
{
    public PLayerReactionCollection playreactioncollection;
    public bool ClickIsMove;
    public Animator PlayerAnimator;
    private bool Is_Start_AfterToilet;
    public float Delay_Time;

    /// <summary>
    /// Set by any drag and cleared after every click, so the click that ends a drag does not count.
    /// </summary>
    private bool ismove;

    public void Start()
    {
        UnityEngine.Events.UnityAction<BaseEventData> myclick = new UnityEngine.Events.UnityAction<BaseEventData>(Click);
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener(myclick);

        UnityEngine.Events.UnityAction<BaseEventData> mytouchmove = new UnityEngine.Events.UnityAction<BaseEventData>(TouchMove);
        EventTrigger.Entry entry1 = new EventTrigger.Entry();
        entry1.eventID = EventTriggerType.Drag;
        entry1.callback.AddListener(mytouchmove);

        EventTrigger trigger = gameObject.AddComponent<EventTrigger>();
        trigger.triggers.Add(entry);
        trigger.triggers.Add(entry1);
        // Clicks stay blocked until WaitToClick has waited Delay_Time seconds.
        Is_Start_AfterToilet = false;
        StartCoroutine(WaitToClick());
    }

    /// <summary>
    /// 等指定时间后才能点击开始
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitToClick()
    {
        yield return new WaitForSeconds(Delay_Time);
        Is_Start_AfterToilet = true;
    }

    private void Click(BaseEventData _data)
    {
        if (PlayerPrefsKey.IsMouseOverUI)
        {
            return;
        }
        if (!Is_Start_AfterToilet)
        {
            return;
        }
        if (!ismove)
        {
            if (ClickIsMove)
            {
                ClickMoveMethed();
            }
            else
            {
                ClickMethod();
            }
            
        }
        // Reset even when the click was skipped, so only the one click right after a drag is
        // swallowed.
        ismove = false;
    }

    /// <summary>
    /// The default click plays the reaction collection. ClickFoodTrigger overrides it and calls
    /// back here once its checks pass.
    /// </summary>
    public virtual void ClickMethod()
    {
        playreactioncollection.React();
    }

    /// <summary>
    /// Empty by default. Subclasses supply the move behaviour.
    /// </summary>
    public virtual void ClickMoveMethed()
    {
        
    }
    private void TouchMove(BaseEventData _data)
    {
        ismove = true;
    }
}
