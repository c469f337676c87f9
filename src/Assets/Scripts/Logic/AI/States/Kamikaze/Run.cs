/*
 * Keeps the kamikaze running for a random time, then lets it rest. Enter draws runTime between
 * minRunTime and maxRunTime, 1 to 2 seconds by default, and the coroutine then switches to
 * Kamikaze.Rest with the GoToRest trigger.
 */
using UnityEngine;
using System.Collections;

namespace Kamikaze {
[AddComponentMenu("Scripts/AI/StateMachine/States/Kamikaze/Run")]
[AnimatorTrigger("GoToRest")]
public class Run : State {
    private float runTime;

    public float minRunTime = 1.0f;
    public float maxRunTime = 2.0f;

    public override void Enter() {
        // Start to run.
        runTime = Random.Range(minRunTime, maxRunTime);
        StartCoroutine(Running());
    }

    IEnumerator Running() {
        yield return new WaitForSeconds(runTime);
      
        // And go to rest after run.
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Rest), "GoToRest");
    }

    public override void Exit() {
    }
}
}
