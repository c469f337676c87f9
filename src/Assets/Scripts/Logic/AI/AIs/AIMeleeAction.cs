/*
 * Walks a monster with MeleeAction.Walk, which picks a target progress on the path. Reaching that
 * range position starts the Action state with the GoToAction trigger. Entering the melee zone
 * switches to Melee.Attack with GoToAttack, and because that change is unconditional it wins from
 * any current state.
 */
using UnityEngine;

[AddComponentMenu("Scripts/AI/Monster/AIMeleeAction")]
[RequireComponent(typeof(SoundEffects))]
[RequireComponent(typeof(Health))]
[RequireComponent(typeof(Monster))]
[RequireComponent(typeof(PathWalker))]
[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(Animator))]

[RequireComponent(typeof(StateMachine))]
[RequireComponent(typeof(Melee.Attack))]
[RequireComponent(typeof(MeleeAction.Walk))]
[RequireComponent(typeof(MeleeAction.Action))]
[AnimatorTrigger("GoToAttack")]
[AnimatorTrigger("GoToAction")]
public class AIMeleeAction : AILogic {
    void Start() {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(MeleeAction.Walk));
    }
    
    void RangePositionReached() {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(MeleeAction.Action), "GoToAction");
    }

    void OnEnterMeleeZone() {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Melee.Attack), "GoToAttack");
    }
}
