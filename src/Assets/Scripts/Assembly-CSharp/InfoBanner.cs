/*
 * Holds a banner's target, image and localized text, plus a shown flag kept outside the banner's
 * serialized data.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class InfoBannerProgress
{
  public bool shown;

  public InfoBannerProgress()
  {
    shown = false;
  }
}

[Serializable]
public class InfoBanner
{
  public MonoBehaviour target;
  public Sprite image;
  public LocalizedStringId info;

  [NonSerialized]
  public InfoBannerProgress progress;
}
