/*
 * Walks a monster to a range position with Ranger.Walk, then switches to Shooter.Shoot and fires
 * GoToShoot. The state machine runs the walk state's Exit before it sets the trigger and before
 * Shoot enters.
 */
using UnityEngine;

[AddComponentMenu("Scripts/AI/Monster/AIShooter")]
[RequireComponent(typeof(PathWalker))]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Monster))]
[RequireComponent(typeof(Health))]
[RequireComponent(typeof(CapsuleCollider))]

[RequireComponent(typeof(Ranger.Walk))]
[RequireComponent(typeof(Shooter.Shoot))]

[RequireComponent(typeof(StateMachine))]
[AnimatorTrigger("GoToShoot")]
public class AIShooter : AILogic {
    void Start() {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Ranger.Walk));
    }
    
    void RangePositionReached() {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Shooter.Shoot), "GoToShoot");
    }
}
