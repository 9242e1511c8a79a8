/*
 * Logs pointer events on a UI object and keeps a flag that is set when a drag begins and cleared
 * when it ends, so the click log is skipped while that flag is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventTriggerExample : EventTrigger
{
    bool isDrag;
    public override void OnBeginDrag(PointerEventData data)
    {
        Debug.Log("OnBeginDrag called.");
        isDrag = true;
    }

    public override void OnEndDrag(PointerEventData data)
    {
        Debug.Log("OnEndDrag called.");
        isDrag = false;
    }
    public override void OnPointerClick(PointerEventData data)
    {
        if (!isDrag)
        {
            Debug.Log("OnPointerClick called.");
            
        }
    }
}
