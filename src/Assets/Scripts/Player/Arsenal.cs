/*
 * Holds the player's weapon and explosive pools and the current weapon, and routes a selected item
 * by its components: weapons are armed, potions drunk. Start reloads every weapon and arms the
 * first. Update falls back to that first weapon by raising a selection event.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(ItemSelectedEventListener))]
[AddComponentMenu("Scripts/Player/Arsenal")]
public class Arsenal : MonoBehaviour {

    [Serializable]
    public class RoosterData {

        public AIRooster rooster;
    
    }

    public ItemPool weaponData;
    
    public ItemPool explosiveData;

    public RoosterData roosterData;

    [NonSerialized]
    [HideInInspector]
    public Weapon weapon;

    public void OnItemSelected(Item item) {
        // Weapon is checked first, so an item carrying both components is armed, not drunk.
        if (item.GetComponent<Weapon>() != null) {
            Arm(item);
        } else if (item.GetComponent<Potion>() != null) {
            DrinkPotion(item);
        }
    }

    public void Arm(Item newItem) {
        Ammo ammo = newItem.GetComponent<Ammo>();
        if (ammo == null) {
           return;
        }

        // An empty weapon with finite ammo is refused and the current weapon stays armed.
        if (! ammo.infiniteAmmo && ammo.currentAmmo == 0) {
            return;
        }

        weapon = newItem.GetComponent<Weapon>();

        EventManager.instance.RaiseEvent(new ItemArmedEvent( newItem ));
    }

    public void DrinkPotion(Item potion) {
        Ammo ammo = potion.GetComponent<Ammo>();
        // A potion's Ammo count is its number of doses; at zero nothing happens.
        if (ammo.currentAmmo == 0) {
            return;
        }
        ammo.currentAmmo--;

        Potion potionComponent = potion.GetComponent<Potion>();
        potionComponent.Drink();
    }

    public void InitWeaponsMeshes() {
        foreach (Item item in weaponData.items) {
            ItemProgress progress = item.GetComponent<ItemProgress>();
            if (progress.IsLocked()) {
                continue;
            }

            Weapon weapon = item.GetComponent<Weapon>();
            if (weapon.visual.mesh != null) {
                // The mesh is attached to a descendant found by name, so the skin holding that
                // transform must already be parented here.
                Transform parent = Helpers.FindRecursive(transform, weapon.visual.snapTransformName);

                GameObject go = Instantiate(weapon.visual.mesh, parent.position, parent.rotation);
                go.transform.parent = parent;
            }
        }
    }

    void Start() {
        foreach (Item item in weaponData.items) {
            Weapon weapon = item.GetComponent<Weapon>();
            
            weapon.InitWeapon();
        }

        Arm(weaponData.items[0]);
    }

    void Update() {
        if (weapon != null) {
            Ammo ammo = weapon.GetComponent<Ammo>();
            if (!ammo.infiniteAmmo && ammo.currentAmmo == 0) {
                // Raised every frame for as long as the armed weapon's finite ammo stays at zero.
                EventManager.instance.RaiseEvent(new ItemSelectedEvent(weaponData.items[0]));
            }
        }
    }

}
