/*
 * Drives a healing monster. It starts in Ranger.Walk, and once it reaches its range position it
 * switches the state machine to Doctor.Heal. The required components keep every state that the
 * machine switches to on the same object.
 */
using UnityEngine;

[AddComponentMenu("Scripts/AI/Monster/AIDoctor")]
[RequireComponent(typeof(PathWalker))]
[RequireComponent(typeof(StateMachine))]
[RequireComponent(typeof(Ranger.Walk))]
[RequireComponent(typeof(Doctor.Heal))]
[RequireComponent(typeof(Monster))]
[RequireComponent(typeof(Health))]
[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(Animator))]

public class AIDoctor : AILogic {
    void Start() {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Ranger.Walk));
    }

    void RangePositionReached() {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Doctor.Heal), "GoToRangeAction");
    }
}
