/*
 * Shows startup messages when the scene starts. A coroutine raises a TextFadeUpEvent for each
 * message at the screen centre, with the shared size and colour. It then waits that message's
 * duration in seconds before showing the next.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
///   Executes, when map is loaded.
///   Shows useful messages before game starts.
/// </summary>
[AddComponentMenu("Scripts/GUI/HUD/On Start Messages")]
public class OnStartMessages : MonoBehaviour
{
  [Serializable]
  public class StartupMessage
  {
    public LocalizedStringId localizedText;
    public string text;
    public int duration;
  }

  public StartupMessage[] messages;
  public int size;
  public Color color;

  void Start()
  {
    StartCoroutine(ShowMessages());
  }

  IEnumerator ShowMessages()
  {
    Vector3 position = Vector3.zero;                                                           
    // Integer division, so an odd width such as 1081 gives 540.
    position.x = Screen.width/2;
    position.y = Screen.height/2;

    foreach (var msg in messages)
    {
      EventManager.instance.RaiseEvent(new TextFadeUpEvent(msg.localizedText.GetString(),
                                            position,
                                            size,
                                            color));
      // WaitForSeconds runs on scaled time, so a zero time scale holds the sequence.
      yield return new WaitForSeconds(msg.duration);
    }

    yield return 0;

  }
}
