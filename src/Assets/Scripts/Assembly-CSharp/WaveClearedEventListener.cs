using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Listens for wave cleared event and fades up a random message on the screen
/// </summary>
[AddComponentMenu("Scripts/EventListener/Wave Cleared Event Listener")]
public class WaveClearedEventListener : EventListener<WaveClearedEvent>
{
  public LocalizedStringId[] localizedText;

  public int size;
  public Color color;

  public override void OnEvent(WaveClearedEvent e)
  {      
    Vector3 position = Vector3.zero;
    position.x = Screen.width/2;
    position.y = Screen.height/2;

    // Range's int upper bound is exclusive, so the index stays within a non-empty array.
    int index = UnityEngine.Random.Range(0, localizedText.Length);
    EventManager.instance.RaiseEvent(new TextFadeUpEvent(localizedText[index].GetString(),
                                       position,
                                       size,
                                       color));
  }
}
