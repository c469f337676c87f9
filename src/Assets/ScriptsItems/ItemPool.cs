/*
 * Asset listing Item prefabs in order; ShopIAP treats the first as the potion.
 */
using UnityEngine;

[System.Serializable]
public class ItemPool : ScriptableObject
{
    public Item[] items;
}
