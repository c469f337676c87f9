/*
 * Keeps a row of bullet icons in step with the clip of the player's armed weapon. Start finds the
 * Player and its Arsenal once. Each frame Update compares the arsenal's weapon with the cached
 * one; on a change it calls the base DestroyChild and CreateStackChild with the clip count, the
 * maximum, the icon width and the full and empty sprites. It then passes the current clip and
 * maximum from the weapon's Ammo to UpdateStackChild.
 */
using UnityEngine;
using System.Collections;
using HUD;
using System.Collections.Generic;
using System;

namespace HUD
{
  /// <summary>
  ///   Allow to draw set of of icons for player bullets in magazine after gun is reloaded
  /// </summary>
  [AddComponentMenu("Scripts/GUI/HUD/BulletStack")]
  public class BulletStack : GUIUtils.Stack
  {
    Player player;
    public GameObject bulletPrefab;

    Arsenal arsenal;
    [NonSerialized]
    Weapon currentWeapon;

    void Start()
    {
      player = FindObjectOfType<Player>();
      arsenal = player.GetComponent<Arsenal>();
    }

    void CreateBulletStack(Weapon weapon)
    {
      DestroyChild();
      CreateStackChild(weapon.GetComponent<Ammo>().currentAmmoInClip,
        weapon.GetComponent<Ammo>().GetMaxBullets(),
        weapon.visual.bulletFull.texture.width, bulletPrefab,
        weapon.visual.bulletFull,
        weapon.visual.bulletEmpty, true);
    }

    void Update()
    {
      // player is only looked up in Start, so a missing or destroyed Player stops all further
      // updates.
      if (!player)
        return;
      
      // currentWeapon starts null, so the first frame with an armed weapon also takes this branch
      // and builds the stack.
      if(arsenal.weapon != currentWeapon)
      {
        currentWeapon = arsenal.weapon;
        CreateBulletStack(currentWeapon);
      }

      var ammo = currentWeapon.GetComponent<Ammo>();
      UpdateStackChild(ammo.currentAmmoInClip, ammo.GetMaxBullets());
    }
  }
}
