/*
 * Freezes the parent's Animator while attached, then reports the effect complete after the
 * configured duration; removing it, including on death, turns the animator back on.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Actor/Frozen")]
public class Frozen : MonoBehaviour {
	public Duration durationReference;
	private Animator animator;

	public Frozen() {
	}

	void Start() {
		animator = transform.parent.GetComponent<Animator>();
		animator.enabled = false;

		StartCoroutine(DurationCoroutine());
	}

	void OnDying() {
		Destroy(this);
	}

	void OnDestroy() {
		animator.enabled = true;
	}

	IEnumerator DurationCoroutine() {
		yield return new WaitForSeconds(durationReference.GetTime());
		GetComponent<Effect>().OnEffectCompleted();
		yield return 0;
	}
}
