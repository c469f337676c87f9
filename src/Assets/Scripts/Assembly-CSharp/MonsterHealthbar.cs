/*
 * A monster healthbar that fades out after being shown and reports damage as floating text. Show
 * restarts a fade in Update from 0.7 alpha to 0 over fadeTime. SetHealth scales the inner bar's
 * width. Damage added during a frame is summed and raised as one TextFadeUpEvent in LateUpdate.
 * Hide deactivates the object, which stops both update methods.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HUD
{
  /// <summary>
  /// Shows Monster Healthbar and next damage fade up.
  /// </summary>
  [AddComponentMenu("Scripts/GUI/HUD/Monster Healthbar")]
  public class MonsterHealthbar : MonoBehaviour
  {
    Image main;
    /// <summary>
    /// The first child's Image; its x scale is the health fraction set by SetHealth.
    /// </summary>
    Image health;

    int fadeUpDamage;
    bool visible;
    float startTime;
    float fadeTime = 1.0f;

    float GetFadeTime()
    {
      // 0 at Show and 1 once fadeTime (one second) has passed.
      return (Time.time-startTime) / fadeTime;
    }

    void Awake()
    {
      main = GetComponent<Image>();
      health = transform.GetChild(0).GetComponent<Image>();
      Hide();
    }

    public bool IsVisible()
    {
      return visible;
    }

    public void Show()
    {
      visible = true;
      startTime = Time.time;
      gameObject.SetActive(true);
    }

    public void Hide()
    {
      visible = false;
      SetAlpha(0);
      gameObject.SetActive(false);
    }

    public void SetHealth(float health01)
    {
      health01 = Mathf.Clamp01(health01);
      Vector3 scale = health.transform.localScale;
      scale.x = health01;
      health.transform.localScale = scale;
    }

    public void AddDamageForTextFadeUp(float damage)
    {
      // Fractions are cut off and hits below 1 are dropped, e.g. 2.7 adds 2 and 0.9 adds nothing.
      if (damage >= 1)
        fadeUpDamage += (int)damage;
    }

    void SetAlpha(float alpha)
    {
      Color c = main.color;
      c.a = alpha;
      main.color = c;

      c = health.color;
      c.a = alpha;
      health.color = c;
    }

    void Update()
    {
      if(!visible)
        return;

      float fadeTime = GetFadeTime();

      float alpha = Mathf.Lerp(0.7f, 0.0f, fadeTime);
      SetAlpha(alpha);

      // After the fade the bar stays active at alpha 0, since Lerp clamps at 1; only Hide
      // deactivates it.
      if(fadeTime > this.fadeTime)
        visible = false;
    }

    void LateUpdate()
    {
      if (fadeUpDamage > 0)
      {
        // Calls of 5 and 3 in one frame show as a single "-8".
        string damageStr = "-" + fadeUpDamage.ToString();
        EventManager.instance.RaiseEvent(new TextFadeUpEvent(damageStr,
                                            transform.position));
        fadeUpDamage = 0;
      }
    }
  }
}
