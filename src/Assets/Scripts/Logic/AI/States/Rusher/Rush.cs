/*
 * Starts a rush once per entry into this state. The first OnRush event broadcasts OnRushStart on
 * this object. One second later every active Trooper gets its WalkSpeed set to rushWalkSpeedMult
 * and also receives OnRushStart, without requiring a receiver.
 */
using UnityEngine;
using System.Collections;

namespace Rusher {
[AddComponentMenu("Scripts/AI/StateMachine/States/Rusher/Rush")]
public class Rush : State {
	bool rushStarted;

	public float rushWalkSpeedMult = 2.0f;

	public override void Enter() {
		rushStarted = false;
	}

	[AnimationEventCallback]
	void OnRush() {
		// Repeated OnRush events during the same stay are ignored; Enter clears the flag.
		if (rushStarted) {
			return;
		}
		rushStarted = true;
        BroadcastMessage("OnRushStart");

        StartCoroutine(StartRushDelayed());
	}

    IEnumerator StartRushDelayed() {
        yield return new WaitForSeconds(1f);

        Trooper[] troopers = FindObjectsOfType<Trooper>();
        foreach (Trooper unit in troopers) {
            Animator animator = unit.GetComponent<Animator>();
            animator.SetFloat("WalkSpeed", rushWalkSpeedMult);

            unit.BroadcastMessage("OnRushStart", SendMessageOptions.DontRequireReceiver);
        }

        yield return 0;
    }
	
	public override void Exit() {
	}
}
}
