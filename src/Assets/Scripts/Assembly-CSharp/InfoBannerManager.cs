/*
 * At start, pairs each monster banner with an entry in the player's saved monster-info progress.
 * When that array is null or its length differs from the banner count, Helpers.CreateArray
 * rebuilds it at the banner count. It then raises ShowInfoBannerEvent for every banner not yet
 * marked shown whose monster's unlock level is at or below the level reached.
 */
using UnityEngine;

/// <summary>
///   Sends info banner events to event manager.
/// </summary>
[AddComponentMenu("Scripts/GUI/HUD/Info Banner Manager")]
public class InfoBannerManager : MonoBehaviour
{
  public NotificationData notifications;

  void Start()
  {
    BindInfoBannersProgress(
      ref PlayerProgressInstance.instance.data.monsterInfo,
      ref notifications.monsterNotifications);

    ShowUnlockedMonsterInfo();
  }

  /// <summary>
  /// Pairing is by index, so the saved progress array must keep the same order as
  /// monsterNotifications. Both are passed by ref so a rebuilt array goes back into the saved data.
  /// </summary>
  void BindInfoBannersProgress(ref InfoBannerProgress[] info, ref InfoBanner[] banners)
  {
    if (info == null || info.Length != banners.Length)
      Helpers.CreateArray<InfoBannerProgress>(ref info, banners.Length);

    for (int i = 0; i < info.Length; i++)
      banners[i].progress = info[i];
  }

  /// <summary>
  ///   Shows info banners for level-locked monsters, that user haven't seen yet.
  /// </summary>
  public void ShowUnlockedMonsterInfo()
  {
    foreach (var notification in notifications.monsterNotifications)
    {
      if (notification.progress.shown)
        continue;

      Monster m = notification.target.GetComponent<Monster>();
      if (m.levelUnlocked <= PlayerProgressInstance.instance.data.levelReached)
      {
        EventManager.instance.RaiseEvent(new ShowInfoBannerEvent(notification));
      }
    }
  }
}
