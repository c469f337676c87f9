/*
 * Rebroadcasts each ItemSelectedEvent's item as an OnItemSelected message to this object and its
 * children.
 */
using UnityEngine;

[AddComponentMenu("Scripts/EventListener/ItemSelected")]
public class ItemSelectedEventListener : EventListener<ItemSelectedEvent>{

	public override void OnEvent(ItemSelectedEvent e) {
		BroadcastMessage("OnItemSelected", e.item);
	}

}
