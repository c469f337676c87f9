/*
 * Effect that destroys itself after durationReference's time, waited out in a coroutine started in
 * Start.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Effects/Ice")]
[RequireComponent(typeof(SphereCollider))]
public class Ice : Effect {

	public Duration durationReference;

	void Start() {
		StartCoroutine(DurationCoroutine());
	}

	private IEnumerator DurationCoroutine () {
		yield return new WaitForSeconds(durationReference.GetTime());
		OnEffectCompleted();
		yield return 0;
	}
}
