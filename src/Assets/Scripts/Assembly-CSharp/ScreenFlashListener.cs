using UnityEngine;

/// <summary>
/// Listens to screen flash events and makes screen flash in specified color
/// </summary>
[AddComponentMenu("Scripts/EventListener/ScreenFlashListener")]
public class ScreenFlashListener : EventListener<ScreenFlashEvent>
{
    public override void OnEvent(ScreenFlashEvent e)
    {
        // Sent to this object and all its children, with the flash color as the argument.
        BroadcastMessage("OnScreenFlash", e.color);
    }
}
