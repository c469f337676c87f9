using UnityEngine;
using Menus;

namespace HUD
{
  [AnimatorTrigger("Hide")]
  [AddComponentMenu("Scripts/GUI/HUD/InfoButton")]
  /// <summary>
  ///   GUI Click handler for info button. Triggers info menu.
  /// </summary>
  public class InfoButton : MonoBehaviour
  {
    public InfoBanner info;

    /// <summary>
    /// Hands this banner to the menu, then plays Hide on the button's Animator.
    /// </summary>
    public void SetupInfoMenu(InfoMenu menu)
    {
      menu.info = info;
      GetComponent<Animator>().SetTrigger("Hide");
    }
  }
}
