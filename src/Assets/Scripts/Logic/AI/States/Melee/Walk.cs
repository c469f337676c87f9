/*
 * Enables the PathWalker while this state is current and disables it on exit, so path movement
 * follows the state.
 */
using UnityEngine;

namespace Melee {
[AddComponentMenu("Scripts/AI/StateMachine/States/Melee/Walk")]
public class Walk : State {
    [HideInInspector]
    public PathWalker pathWalker;

	void Awake() {
		pathWalker = GetComponent<PathWalker>();
	}

	public override void Enter() {
		pathWalker.enabled = true;
	}

	public override void Exit() {
		pathWalker.enabled = false;
	}
}
}
