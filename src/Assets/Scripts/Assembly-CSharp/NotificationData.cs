/*
 * Asset holding the monster info banners that InfoBannerManager reads.
 */
using System;
using UnityEngine;

[Serializable]
public class NotificationData : ScriptableObject
{
  public InfoBanner[] monsterNotifications;
}
