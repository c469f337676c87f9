/*
 * Starts this character in Poser.Walk. It derives from MonoBehaviour rather than AILogic and
 * handles no messages, so it needs no Monster or Health component.
 */
using UnityEngine;

[AddComponentMenu("Scripts/AI/Rooster/AIPoser")]
[RequireComponent(typeof(PathWalker))]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(CapsuleCollider))]

[RequireComponent(typeof(StateMachine))]
[RequireComponent(typeof(Poser.Walk))]
[RequireComponent(typeof(Poser.Pose))]
public class AIPoser : MonoBehaviour {
    void Start() {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Poser.Walk));
    }
}
