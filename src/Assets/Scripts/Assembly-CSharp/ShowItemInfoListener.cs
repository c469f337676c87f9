using UnityEngine;

/// <summary>
/// Shows item info menu for the item of the event
/// </summary>
[AddComponentMenu("Scripts/EventListener/ShowItemInfoListener")]
public class ShowItemInfoListener : EventListener<ShowItemInfoEvent>
{
  public Menus.ItemInfoMenu menu;

  override public void OnEvent(ShowItemInfoEvent e)
  {    
    // The menu is filled before it is shown, so it opens with this item's data.
    menu.PreparePresentItemMenu(e.item.GetComponent<ItemUI>().icon,
                                e.item.GetComponent<Item>().uiName,
                                e.item.GetComponent<Item>().uiDescription);

    // Requires a MenuManager on this same object.
    GetComponent<MenuManager>().ShowMenu(menu);
  }
}
