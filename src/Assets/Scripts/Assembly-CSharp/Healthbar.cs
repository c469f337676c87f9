/*
 * Drives the player's health dial and a damage flash. Each frame Update rotates the health image
 * about Z by the clamped health fraction. While the component is enabled it listens for
 * PlayerHitEvent and fires the flash animator's GoToFlash trigger.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HUD
{
  /// <summary>
  ///   Responsible for GUI representation of healthbar.
  ///   Listens to PlayerHitEvent for flash damage animation.
  /// </summary>
  [AddComponentMenu("Scripts/GUI/HUD/Healthbar")]
  public class Healthbar : MonoBehaviour
  {
    public Image health;
    public Animator healthFlash;

    Player player;

    void Start()
    {
      player = FindObjectOfType<Player>();
    }

    void Update()
    {
      if(!player)
        return;

      float hpValue = 0;
      float hpMax = 1;

      if(player)
      {
        Health hp = player.GetComponent<Health>();
        hpValue = hp.health;
        hpMax = hp.maxHealth;
      }

      // Full health gives 179 - 1*180 = -1 degrees, half gives 89 and zero gives 179; the fraction
      // is clamped, so overheal or negative health stays in that range.
      var angles = health.GetComponent<RectTransform>().rotation.eulerAngles;
      health.GetComponent<RectTransform>().rotation = Quaternion.Euler(angles.x, angles.y,
                                                                       179-Mathf.Clamp01(hpValue/hpMax)*180);
    }

    void OnPlayerHit(PlayerHitEvent e)
    {
      healthFlash.SetTrigger("GoToFlash");
    }

    /// <summary>
    /// Listener lifetime follows enable and disable, so a disabled healthbar gets no flash.
    /// </summary>
    void OnEnable()
    {
      EventManager.instance.AddListener<PlayerHitEvent>(OnPlayerHit);
    }
    void OnDisable()
    {
      EventManager.instance.RemoveListener<PlayerHitEvent>(OnPlayerHit);
    }
  }
}
