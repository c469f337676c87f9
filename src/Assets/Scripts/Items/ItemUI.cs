/*
 * Holds the sprites an item shows as its icon and while dragged.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Items/Item UI Data")]
public class ItemUI : MonoBehaviour {

    public Sprite icon;

    public Sprite dragIcon;

}
