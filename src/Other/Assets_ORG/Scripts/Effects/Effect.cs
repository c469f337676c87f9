/*
 * Base effect that destroys its GameObject when an animation event reports completion.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Effects/Effect")]
public class Effect : MonoBehaviour {

    [AnimationEventCallback]
    public void OnEffectCompleted() {
        Destroy(gameObject);
    }
}
