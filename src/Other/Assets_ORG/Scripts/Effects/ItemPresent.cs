/*
 * Effect that raises a ShowItemInfoEvent for its item when destroyed.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Effects/Item Present")]
public class ItemPresent : Effect {

	[HideInInspector]
	public Item item;

	private void OnDestroy() {
		EventManager.instance.RaiseEvent(new ShowItemInfoEvent(item));
	}
}
