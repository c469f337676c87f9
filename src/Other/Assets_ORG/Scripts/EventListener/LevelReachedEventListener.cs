/*
 * On a LevelRechedEvent, collects every pooled item whose levelUnlocked equals the reached level.
 * It presents those items one at a time as ItemPresent effects and grants the scene LevelData's
 * money bonus.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Scripts/EventListener/LevelReached")]
public class LevelReachedEventListener : EventListener<LevelRechedEvent> {

	public ItemPool[] itemPools;
	public ItemPresent presentEffect;
	public Transform effectParent;

	private List<Item> unlockedItems = new List<Item>();

	/// <summary>
	/// True once the presentation coroutine has cleared the list, or when nothing was unlocked.
	/// </summary>
	public bool UnlockedItemsPResented() {
		return unlockedItems.Count == 0;
	}

	public override void OnEvent(LevelRechedEvent e) {
		foreach (var pool in itemPools) {
			GetUnlockedItems(pool.items, e);
		}

		// The coroutine instantiates the first present immediately and continues over later
		// frames; the money bonus below does not wait for it.
		StartCoroutine(PresentUnlockedItems());

		LevelData level = FindObjectOfType<LevelData>();
		PlayerProgressInstance.instance.CollectMoney(level.moneyBonus);
	}

	private void GetUnlockedItems(Item[] items, LevelRechedEvent e) {
		foreach (Item item in items) { 
			ItemProgress progress = item.GetComponent<ItemProgress>();

			if (e.level == progress.levelUnlocked) {
				unlockedItems.Add(item);
			}
		}
	}

	private IEnumerator PresentUnlockedItems() {
		foreach (Item item in unlockedItems) {			
			ItemPresent effect = Instantiate(presentEffect);
			effect.transform.SetParent(effectParent, false);
			
			var icon = effect.transform.FindChild("Icon").GetComponent<UnityEngine.UI.Image>();
			var visual = item.GetComponent<ItemUI>();
			
			icon.sprite = visual.icon;
			effect.item = item;

			// Polls once per second until the present has been destroyed, so items appear one
			// after another rather than all at once.
			while (effect != null) {
				yield return new WaitForSeconds(1f);
			}
		}

		// Cleared only after every present is gone, which is what UnlockedItemsPResented reports.
		unlockedItems.Clear();
		yield return 0;
	}
}
