using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Listens for info banner events and queues them for info button to show
/// </summary>
[AddComponentMenu("Scripts/EventListener/ShowInfoBannerListener")]
public class ShowInfoBannerListener : EventListener<ShowInfoBannerEvent>
{
  public UnityEngine.UI.Button infoButton;

  Queue<InfoBanner> pendingBanners = new Queue<InfoBanner>();

  public override void OnEvent(ShowInfoBannerEvent e)
  {
    pendingBanners.Enqueue(e.banner);
  }

  void Update()
  {
    // One banner at a time: the next is dequeued only once the info button is inactive again.
    if(!infoButton.gameObject.activeInHierarchy && pendingBanners.Count > 0)
    {
      infoButton.GetComponent<HUD.InfoButton>().info = pendingBanners.Dequeue();
      infoButton.gameObject.SetActive(true);
    }
  }
}
