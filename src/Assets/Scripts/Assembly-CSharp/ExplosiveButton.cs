/*
 * Lets the player drag an explosive from a HUD button onto the play area. InputManager.isGUIDrag
 * stays set for the whole drag, and a half-transparent icon follows the pointer when ammo remains.
 * On release the code raycasts from the main camera. It spends one ammo and raises an
 * ExplosiveDragEvent with the drop point only if a ZoneExplosive collider was hit, the pointer is
 * outside the button and ammo is still left.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HUD
{
  /// <summary>
  ///   GUI Button for dragging the spell to the playfield.
  ///   Raises Explosive Drag Event.
  /// </summary>
  [AddComponentMenu("Scripts/GUI/HUD/Explosive")]
  public class ExplosiveButton : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
  {
    InputManager inputManager;
    GameObject dragObjet;

    public Sprite dragIcon;
    public Explosive explosive;
    Ammo ammo;

    void Start()
    {
      inputManager = FindObjectOfType<InputManager>();
      if (explosive)
        ammo = explosive.GetComponent<Ammo>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
      inputManager.isGUIDrag = true;

      // The drag flag is set before this check, so a drag with no ammo still clears it in
      // OnEndDrag, but no icon is made.
      if (ammo.currentAmmo == 0)
        return;       
      
      dragObjet = new GameObject("ExplosiveDrag");
      dragObjet.transform.SetParent(transform);
      var i = dragObjet.AddComponent<Image>();
      i.sprite = dragIcon;
      Color c = i.color;
      c.a = 0.5f;
      i.color = c;
    }

    public void OnDrag(PointerEventData eventData)
    {
      // Guarded because no icon exists when the drag started with no ammo.
      if(dragObjet != null)
        dragObjet.transform.position = eventData.position;   
    }

    public void OnEndDrag(PointerEventData eventData)
    {
      inputManager.isGUIDrag = false;

      Destroy(dragObjet);

      bool spellDropped = false;

      Ray ray = Camera.main.ScreenPointToRay(eventData.position);
      RaycastHit[] hits = Physics.RaycastAll(ray);

      foreach (RaycastHit hit in hits)
      {
        if (hit.collider.GetComponent<ZoneExplosive>())
        {
          spellDropped = true;
          break;
        }
      }

      if (!spellDropped)
        return;

      RectTransform rt = GetComponent<Image>().rectTransform;
      // Releasing over the button itself counts as a cancel even when a zone lies behind it.
      if (RectTransformUtility.RectangleContainsScreenPoint(rt, eventData.position))
        return;

      // Checked again at drop because ammo may have changed while dragging.
      if (ammo.currentAmmo == 0)
        return;

      ammo.currentAmmo--;
      EventManager.instance.RaiseEvent(new ExplosiveDragEvent(explosive, eventData.position));
    }
  }
}
