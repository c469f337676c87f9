/*
 * A build-spot button whose slot menu creates towers. Start wires each slot to the tower at the
 * same index in the pool and leaves locked towers' slots without a handler. A click spawns that
 * tower at the milestone's position and rotation, then destroys the milestone and this button.
 * Deselecting the main button schedules HideSlots after 0.2 s, and selecting a slot cancels it, so
 * moving focus into the menu keeps it open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
///   Represents GUI button for creating towers from menu.
/// </summary>
[AddComponentMenu("Scripts/GUI/HUD/Tower Creator Button")]
public class TowerCreator : MonoBehaviour
{
  public Button mainButton;

  public RectTransform slotParent;
  public ItemPool towers;

  [HideInInspector]
  public GameObject milestone;

  void Start()
  {
    Button[] slots = slotParent.GetComponentsInChildren<Button>();

    for (int i = 0; i < slots.Length && i < towers.items.Length; i++)
    {
      var prg = towers.items[i].GetComponent<ItemProgress>();
      if (!prg.IsLocked())
      {
        int capturedSlotId = i;
        slots[i].onClick.AddListener(() => { CreateTowerInstance(capturedSlotId); });
      }
    }
  }

  void CreateTowerInstance(int index)
  {
    CancelInvoke("HideSlots");

    Instantiate(towers.items[index].gameObject,
      milestone.transform.position, milestone.transform.rotation);

    Destroy(milestone);
    Destroy(gameObject);
  }

  public void ShowSlots()
  {
    slotParent.gameObject.SetActive(true);
  }

  public void HideSlots()
  {
    slotParent.gameObject.SetActive(false);
  }

  public void UISelected(BaseEventData eventData)
  {
    // A slot is recognised only by its parent having the same name as slotParent.
    if (eventData.selectedObject.transform.parent.name == slotParent.name)
      CancelInvoke("HideSlots");
  }

  public void UIDeselected(BaseEventData eventData)
  {
    if (eventData.selectedObject.name == mainButton.name)
      Invoke("HideSlots", 0.2f);
  }
}
