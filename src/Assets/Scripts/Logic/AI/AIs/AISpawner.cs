/*
 * Walks a monster with Melee.Walk and attacks when it enters the melee zone. When it is dying it
 * switches to Spawner.Spawn with no animator trigger, so the animator state is left as it is.
 */
using UnityEngine;

[AddComponentMenu("Scripts/AI/Monster/AISpawner")]
[RequireComponent(typeof(PathWalker))]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Monster))]
[RequireComponent(typeof(Health))]
[RequireComponent(typeof(CapsuleCollider))]

[RequireComponent(typeof(Melee.Walk))]
[RequireComponent(typeof(Melee.Attack))]
[RequireComponent(typeof(Spawner.Spawn))]

[RequireComponent(typeof(StateMachine))]
[AnimatorTrigger("GoToAttack")]
public class AISpawner : AILogic {
    void Start() {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Melee.Walk));
    }

    void OnDying() {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Spawner.Spawn));
    }

    void OnEnterMeleeZone() {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Melee.Attack), "GoToAttack");
    }
}
