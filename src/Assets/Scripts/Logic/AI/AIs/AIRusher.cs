/*
 * Walks a monster with Rusher.Walk, which switches to Rusher.Rush when hit. Entering the melee
 * zone from either state switches to Melee.Attack with the GoToAttack trigger, and that state
 * raises a player hit on each attack animation event.
 */
using UnityEngine;

[AddComponentMenu("Scripts/AI/Monster/AIRusher")]
[RequireComponent(typeof(PathWalker))]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Monster))]
[RequireComponent(typeof(Health))]
[RequireComponent(typeof(CapsuleCollider))]

[RequireComponent(typeof(SoundEffects))]
[RequireComponent(typeof(Rusher.Walk))]
[RequireComponent(typeof(Rusher.Rush))]
[RequireComponent(typeof(Melee.Attack))]

[RequireComponent(typeof(StateMachine))]
[AnimatorTrigger("GoToAttack")]
public class AIRusher : AILogic {
    void Start() {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Rusher.Walk));
    }

    void OnEnterMeleeZone() {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Melee.Attack), "GoToAttack");
    }
}
