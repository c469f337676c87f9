/*
 * Walks the kamikaze until an OnActorHit animation event arrives, then switches to Kamikaze.Run
 * with GoToRun.
 */
using UnityEngine;

namespace Kamikaze {
[AddComponentMenu("Scripts/AI/StateMachine/States/Kamikaze/Walk")]
[AnimatorTrigger("GoToRun")]
public class Walk : State {
    public override void Enter() {
    }

    [AnimationEventCallback]
    public void OnActorHit() {
        // Animation events also reach disabled components, so this check stops the event from
        // switching state when Walk is not current.
        if (enabled) {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Run), "GoToRun");
        }
    }
    
    public override void Exit() {
    }
}
}
