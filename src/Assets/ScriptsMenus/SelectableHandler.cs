/*
 * Relays UI selection changes as UISelected or UIDeselected messages carrying the event data. They
 * go down to children with BroadcastMessage and up to ancestors with SendMessageUpwards. Both
 * calls include this object, so its own receivers run twice. Objects without a receiver are
 * ignored without error.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[AddComponentMenu("Scripts/GUI/HUD/Selectable Handler")]
public class SelectableHandler : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    public void OnSelect(BaseEventData eventData)
    {
        BroadcastMessage("UISelected", eventData, SendMessageOptions.DontRequireReceiver);
        SendMessageUpwards("UISelected", eventData, SendMessageOptions.DontRequireReceiver);
    }

    public void OnDeselect(BaseEventData eventData)
    {
        BroadcastMessage("UIDeselected", eventData, SendMessageOptions.DontRequireReceiver);
        SendMessageUpwards("UIDeselected", eventData, SendMessageOptions.DontRequireReceiver);
    }

}
