/*
 * Walks a monster along its path without attacking. Each entry into the melee zone takes 100 money
 * from the player, and once the walker's progress reaches the end of the path the monster kills
 * itself.
 */
using UnityEngine;

[AddComponentMenu("Scripts/AI/Monster/AITransit")]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(PathWalker))]
[RequireComponent(typeof(CapsuleCollider))]

[RequireComponent(typeof(StateMachine))]
[RequireComponent(typeof(Melee.Walk))]
[RequireComponent(typeof(Health))]
[RequireComponent(typeof(Monster))]
public class AITransit : AILogic {
	private PathWalker pathWalker;

	void Start() {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Melee.Walk));

		pathWalker = GetComponent<PathWalker>();
    }

    void OnEnterMeleeZone() {
		PlayerProgressInstance.instance.CollectMoney(-100);
    }

	void Update() {
		// A non-looping walker clamps progress at 1, so this test holds from the path end onward.
		// A looping walker wraps below 1.
		if (pathWalker.progress >= 1.0f) {
			Health health = GetComponent<Health>();
			health.Kill();
		}
	}
}
