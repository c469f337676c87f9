using UnityEngine;

/// <summary>
/// Listens to screen shake event and broadcasts to any component, that would like to shake
/// </summary>
[AddComponentMenu("Scripts/EventListener/ScreenShakeListener")]
public class ScreenShakeListener : EventListener<ScreenShakeEvent>
{
    public override void OnEvent(ScreenShakeEvent e)
    {
        // Every component below this object with an OnScreenShake method receives the scale.
        BroadcastMessage("OnScreenShake", e.scale);
    }
}
