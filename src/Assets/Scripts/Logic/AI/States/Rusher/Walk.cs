/*
 * Walks until an OnActorHit animation event arrives while this state is current, then switches to
 * Rusher.Rush with the GoToRush trigger.
 */
using UnityEngine;

namespace Rusher {
[AddComponentMenu("Scripts/AI/StateMachine/States/Rusher/Walk")]
[AnimatorTrigger("GoToRush")]
public class Walk : State {
	public override void Enter() {
	}

	[AnimationEventCallback]
	public void OnActorHit() {
		if (enabled) {
			StateMachine fsm = GetComponent<StateMachine>();
			fsm.ChangeState(typeof(Rush), "GoToRush");
		}
	}
	
	public override void Exit() {	
	}
}
}
