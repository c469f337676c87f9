/*
 * Serializable settings that instantiate the effect prefab. The Transform overload places it at
 * parent's position with the given transform's rotation, and returns null if effect or parent is
 * unset.
 */
using UnityEngine;

[System.Serializable]
public class StateEffect {
    public GameObject effect;
    public Transform parent;

    public Object Start(Transform transform) {
        if (effect == null || parent == null) {
            return null;
        }
        return Start(parent.position, transform.rotation);
    }

    public Object Start(Vector3 position, Quaternion rotation) {
        if (effect == null) {
            return null;
        }
        return Object.Instantiate(effect, position, rotation);
    }
}
