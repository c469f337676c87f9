/*
 * A Ranger.Walk variant that picks its target progress from the whole path (zone 0 to 1) with
 * maxWalkProgress 0.3, and toggles the PathWalker on enter and exit.
 */
using UnityEngine;

namespace MeleeAction {
[AddComponentMenu("Scripts/AI/StateMachine/States/Melee/WalkAction")]
public class Walk : Ranger.Walk {
    public override void Enter() {
        rangeZoneStart = 0.0f;
        rangeZoneEnd = 1.0f;
        maxWalkProgress = 0.3f;

        targetProgress = GetProgressInRangeZone(rangeZoneStart, rangeZoneEnd);
        pathWalker.enabled = true;
    }

    public override void Exit() {
        pathWalker.enabled = false;
    }
}
}
