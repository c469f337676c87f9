/*
 * Walks a monster along its path with Melee.Walk. On entering the melee zone it switches to
 * Melee.Attack and fires the animator's GoToAttack trigger, so the logic state and the attack
 * animation change together.
 */
using UnityEngine;

[AddComponentMenu("Scripts/AI/Monster/AIMelee")]
[RequireComponent(typeof(PathWalker))]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Monster))]
[RequireComponent(typeof(Health))]
[RequireComponent(typeof(CapsuleCollider))]

[RequireComponent(typeof(SoundEffects))]
[RequireComponent(typeof(Melee.Walk))]
[RequireComponent(typeof(Melee.Attack))]

[RequireComponent(typeof(StateMachine))]
[AnimatorTrigger("GoToAttack")]
public class AIMelee : AILogic {
    void Start() {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Melee.Walk));
    }

    void OnEnterMeleeZone() {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Melee.Attack), "GoToAttack");
    }
}
