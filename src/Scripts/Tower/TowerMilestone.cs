/*
 * Tower build spot: if no tower in the pool is unlocked it removes itself, otherwise it creates
 * its build UI under the canvas's HealthbarParent and points that UI at this spot.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Tower/Milestone")]
public class TowerMilestone : MonoBehaviour {
	public ItemPool towerPool;
	public GameObject guiPrefab;
	private TowerCreator guiPrefabInst;

	public TowerMilestone() 
	{
	}

	void Start() {
		bool anyTowerUnlocked = false;
		// Every item in the pool needs an ItemProgress component.
		foreach (Item t in towerPool.items) {
			ItemProgress tp = t.GetComponent<ItemProgress>();
			if (!tp.IsLocked()) {
				anyTowerUnlocked = true;
			}
		}

		if (!anyTowerUnlocked) {
			Destroy(gameObject);
			return;
		}

		Canvas canvas = ObjectAccessor<Canvas>.instance;
		Transform parent = Helpers.FindRecursive(canvas.transform, "HealthbarParent");

		guiPrefabInst = Instantiate(guiPrefab).GetComponent<TowerCreator>();
		guiPrefabInst.transform.SetParent(parent, false);
		guiPrefabInst.milestone = gameObject;
		guiPrefabInst.GetComponent<UIOverSceneObject>().root = transform;
		guiPrefabInst.GetComponent<UIButtonOverObject>().root = transform;
	}
}
