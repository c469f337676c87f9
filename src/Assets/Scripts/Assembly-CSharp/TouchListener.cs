using UnityEngine;

/// <summary>
/// Invoke BroadcastMessage on the object collided by the ray in the given screen coordinates
/// </summary>
[AddComponentMenu("Scripts/EventListener/ObjectTouch")]
public class TouchListener : EventListener<ScreenTouchEvent>
{
    public TouchListener()
    {
    }

    public override void OnEvent(ScreenTouchEvent e)
    {
        // On touch devices objects react only when the touch ends, the opposite phase from
        // shooting.
        if (Input.touchSupported && e.touchPhase != TouchPhase.Ended)
            return;

        var trace = e.tracePosition;
        var ray = Camera.main.ScreenPointToRay(trace);
        var hits = Physics.RaycastAll(ray);

        foreach (var raycastHit in hits)
        {
            if(raycastHit.collider != null)
            {
                // Every object along the ray receives OnTouched, not just the nearest one.
                raycastHit.collider.gameObject.BroadcastMessage("OnTouched", SendMessageOptions.DontRequireReceiver);
            }
        }
    }


}
