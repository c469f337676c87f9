/*
 * Builds and keeps up the HUD item slots from an ItemPool. Start hides every slot, then pairs
 * items with slots by index. An unlocked item gets its slot shown and a click that raises
 * ItemSelectedEvent. A locked item stays hidden, or, when hideLockedItems is off, is shown tinted
 * with a lock icon and a click that opens the unlock info. Update writes ammo counts and an
 * empty-ammo tint. An ItemArmedEvent recolours every slot as selected, locked, or its colour saved
 * in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace HUD
{
  /// <summary>
  /// GUI Representation of Player's items.
  /// Handles Item Switching, Hide Locked Items behaviour.
  /// </summary>
  [AddComponentMenu("Scripts/GUI/HUD/ItemsBar")]
  public class ItemBar : MonoBehaviour
  {
    public ItemPool itemData;

    public Button[] slots;

    public Image lockedIcon;
    public Color lockedItemColor;

    public UnityEvent clickOnLockedItem;
    public Menus.ItemInfoMenu itemInfoMenu;

    public Color emptyAmmo;
    public Color selectedItem;
    /// <summary>
    /// Each slot's original Image colour, by slot index; a slot without an Image keeps the default
    /// Color value.
    /// </summary>
    Color[] slotColors;

    public bool overrideGraphics = true;
    public bool hideLockedItems = true;
    /// <summary>
    /// Only used with hideLockedItems on: the whole bar is disabled in Start when fewer unlocked
    /// items than this exist, so with 1 it hides only when none are unlocked.
    /// </summary>
    public int  hideIfItemsLessThan = 1;

    void RaiseItemSelectedEvent(Item item, int index)   
    {
      if (item == null)
        return;
      
      EventManager.instance.RaiseEvent(new ItemSelectedEvent(item));
    }

    void ShowLockedItemInfo(Item item)
    {
      if(clickOnLockedItem != null)
        clickOnLockedItem.Invoke();

      
      if(itemInfoMenu != null)
      {
        ItemProgress progress = item.GetComponent<ItemProgress>();
        // The +1 shifts the stored episode and level values before display, e.g. levelUnlocked 0
        // is passed as 1.
        itemInfoMenu.PrepareUnlockInfoMenu(item.GetComponent<Item>().uiName,
          progress.episodeUnlocked+1,
          progress.levelUnlocked+1);
      }        
    }

    void InitDefaultSlotColors()
    {
      slotColors = new Color[slots.Length];
      for(int i = 0; i < slots.Length; i++)
      {
        Image img = slots[i].GetComponent<Image>();

        if (img == null)
          continue;
        
        slotColors[i] = img.color;
      }
    }

    /// <summary>
    /// Runs in Awake so the colours are captured before Start or any ItemArmedEvent changes them.
    /// </summary>
    void Awake()
    {
      InitDefaultSlotColors();
    }

    void Start()
    {
      int itemCount = 0;

      for(int i = 0; i < slots.Length; i++)
        slots[i].gameObject.SetActive(false);

      // Stops at the shorter of the item list and the slot array; extra slots stay hidden from the
      // loop above.
      for(int i = 0;  i < itemData.items.Length && i < slots.Length; i++)
      {
        var item = itemData.items[i];

        if(overrideGraphics)
        {
          Image slotImage = slots[i].GetComponent<Image>();
          slotImage.sprite = item.GetComponent<ItemUI>().icon;

          var expButton = slots[i].GetComponent<ExplosiveButton>();
          if(expButton)
            expButton.dragIcon = item.GetComponent<ItemUI>().dragIcon;
        }
        
        ItemProgress prg = item.GetComponent<ItemProgress>();
        // Copies the loop index so each click handler keeps its own slot number instead of the
        // shared loop variable's final value.
        int capturedSlotId = i;
        if (!prg.IsLocked())
        {
          slots[i].gameObject.SetActive(true);
          slots[i].GetComponent<Button>().onClick.AddListener(() =>
            { RaiseItemSelectedEvent(item, capturedSlotId); });
          itemCount++;
        }
        else
        {
          if (!hideLockedItems)
          {
            slots[i].gameObject.SetActive(true);
            slots[i].GetComponent<Image>().color = lockedItemColor;
            slots[i].GetComponent<Button>().onClick.AddListener(() =>
              { ShowLockedItemInfo(item); });

            if(prg.IsLocked())
            {
              Image lockInstance = Instantiate(lockedIcon);
              lockInstance.transform.SetParent(slots[i].transform, false);
            }
          }
        }
      }

      if(hideLockedItems && itemCount < hideIfItemsLessThan)
        gameObject.SetActive(false);    
    }

    void Update()
    {
      // Treats transform child i as the slot of item i, and stops at the shorter of the items and
      // the children.
      for(int i = 0;  i < itemData.items.Length && i < transform.childCount; i++)
      {
        Item item = itemData.items[i];          

        // Locked items are skipped, so a locked slot shown with hideLockedItems off keeps its tint
        // and gets no count.
        if (item.GetComponent<ItemProgress>().IsLocked())
          continue;

        GameObject go = transform.GetChild(i).gameObject;
        Ammo ammo = itemData.items[i].GetComponent<Ammo>();

        if(go != null && ammo != null && !ammo.infiniteAmmo)
        {
          Text ammoText = go.GetComponentInChildren<Text>();
          if (ammoText != null)
            ammoText.text = ammo.currentAmmo.ToString();
        }

        // Update only applies the empty tint; a slot gets another colour back only through
        // OnItemArmed.
        if(go != null && ammo != null && !ammo.infiniteAmmo && ammo.currentAmmo == 0)
        {
          go.GetComponent<Image>().color = emptyAmmo;
        }
      }
    }

    void OnItemArmed(ItemArmedEvent e)
    {
      for(int i = 0; i < slots.Length; i++)
      {
        Image img = slots[i].GetComponent<Image>();

        if (img == null)
          continue;
        
        ItemProgress progress = null;
        Item item = null;
        
        // Slots past the item list have no item and fall back to their saved colour, except when
        // e.item is null, in which case null equals null and they take the selected colour.
        if(i < itemData.items.Length)
        {
          progress = itemData.items[i].GetComponent<ItemProgress>();
          item = itemData.items[i].GetComponent<Item>();
        }

        // Selection wins over the locked tint, which wins over the saved colour.
        if(item == e.item)
        {
          img.color = selectedItem;
        }
        else if(progress != null && progress.IsLocked())
        {
          img.color = lockedItemColor;
        }
        else
        {
          img.color = slotColors[i];
        }
      }
    }

    void OnEnable()
    {
      EventManager.instance.AddListener<ItemArmedEvent>(OnItemArmed);
    }
    void OnDisable()
    {
      EventManager.instance.RemoveListener<ItemArmedEvent>(OnItemArmed);
    }
  }
}
