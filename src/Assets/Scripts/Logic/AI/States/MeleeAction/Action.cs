/*
 * Spawns a wave mid-path and then resumes walking. OnActionEvent starts a wave of stoneGroup on
 * this monster's path at its current progress, offset by stoneTrans's local position.
 * OnActionCompleted then returns to MeleeAction.Walk with the GoToWalk trigger.
 */
using UnityEngine;

namespace MeleeAction {
[AddComponentMenu("Scripts/AI/StateMachine/States/Melee/MeleeAction")]
public class Action : State {
    public Transform stoneTrans;
    public MonsterGroup stoneGroup;

    public override void Enter() {
    }

    [AnimationEventCallback]
    public void OnActionCompleted() {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Walk), "GoToWalk");
    }

    [AnimationEventCallback]
    public void OnActionEvent() {
        PathWalker path = GetComponent<PathWalker>();

        StartCoroutine(MonsterSpawner.SpawnWave(
            stoneGroup,
            path.path,
            stoneTrans.localPosition,
            0.0f,
            path.progress
        ));
    }

    public override void Exit() {
    }
}
}
