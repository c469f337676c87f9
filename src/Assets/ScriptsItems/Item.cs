/*
 * Holds an item's localized name and description; the game reads Ammo from the same object.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/Items/Item")]
public class Item : MonoBehaviour
{
	public LocalizedStringId uiName;
	public LocalizedStringId uiDescription;
}
