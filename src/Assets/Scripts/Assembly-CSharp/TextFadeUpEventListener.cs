/*
 * Spawns a text effect under parent for each TextFadeUpEvent, at the event's position and with its
 * text. Size and colour are applied only when the event asks to override them.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/EventListener/TextFadeUpListener")]
public class TextFadeUpEventListener : EventListener<TextFadeUpEvent>
{
  public Effect textPrefab;
  public Transform parent;

  public override void OnEvent(TextFadeUpEvent e)
  {
    Effect effect = Instantiate<Effect>(textPrefab);
    effect.transform.SetParent(parent, false);
    effect.transform.position = e.position;
    Text t = effect.GetComponent<Text>();
    t.text = e.text;

    if(e.overrideTextProps)
    {
      t.fontSize = e.size;
      t.color = e.color;
    }
  }
}
