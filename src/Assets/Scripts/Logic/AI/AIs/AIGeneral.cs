/*
 * Moves a monster between range positions and spawns at each one. Ranger.Walk runs first, reaching
 * a position switches to Spawner.Spawn with the GoToSpawn trigger, and a finished spawn broadcasts
 * MoveToNextRangePosition to this object and its children.
 */
using UnityEngine;

[AddComponentMenu("Scripts/AI/Monster/AIGeneral")]
[RequireComponent(typeof(PathWalker))]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Monster))]
[RequireComponent(typeof(Health))]
[RequireComponent(typeof(CapsuleCollider))]

[RequireComponent(typeof(Ranger.Walk))]
[RequireComponent(typeof(Spawner.Spawn))]

[RequireComponent(typeof(StateMachine))]
[AnimatorTrigger("GoToSpawn")]
public class AIGeneral : AILogic {
    void Start() {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Ranger.Walk));
    }
    
    void SpawnCompleted() {
        // BroadcastMessage requires a receiver by default, so some component on this hierarchy
        // must handle MoveToNextRangePosition or Unity logs an error.
        BroadcastMessage("MoveToNextRangePosition");
    }

    void RangePositionReached() {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Spawner.Spawn), "GoToSpawn");
    }
}
