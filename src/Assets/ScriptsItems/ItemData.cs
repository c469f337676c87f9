/*
 * Serializable record of an item's current ammo and three upgrade levels.
 */
using UnityEngine;

[System.Serializable]
public class ItemData
{
    public int currentAmmo, ammoLevel, damageLevel, durationLevel;
}
