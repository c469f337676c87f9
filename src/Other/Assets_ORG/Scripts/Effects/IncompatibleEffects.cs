/*
 * On Start destroys GameObjects carrying any component type named in typeNames. With a range set
 * it checks objects overlapping that sphere. Without one it scans the parent and all its children,
 * matching exact class names.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Effects/Incompatible Effects")]
public class IncompatibleEffects : MonoBehaviour {

	public SphereCollider range;
	public string[] typeNames;

	// Use this for initialization
	void Start () {

		if (range) {
			Collider[] c = Physics.OverlapSphere(range.transform.position, range.radius);
			
			foreach (Collider collider in c) {
				if (DestroyIncompatibleEffects(collider.gameObject))
					break;
			}
		} else {
			DestroyIncompatibleEffectsNoRange(transform.parent.gameObject);
		}
	}
	
	private bool DestroyIncompatibleEffects(GameObject obj) {
		foreach (string typeName in typeNames) {
			// Any matching name destroys the whole GameObject, not just the component.
			if (obj.GetComponent(typeName)) {
				Destroy(obj);
				return true;
			}
		}

		return false;
	}

	private bool DestroyIncompatibleEffectsNoRange(GameObject obj) {

		var destroyed = false;

		MonoBehaviour[] behaviours = obj.GetComponentsInChildren<MonoBehaviour>();

		foreach (MonoBehaviour behaviour in behaviours) {
			if (behaviour == null)
				continue;
			
			foreach (string typeName in typeNames) {
				// Compares the short class name only, so namespaces are ignored.
				if (typeName == behaviour.GetType().Name) {
					Destroy(behaviour.gameObject);
					destroyed = true;
				}
			}
		}

		return destroyed;
	}
}
