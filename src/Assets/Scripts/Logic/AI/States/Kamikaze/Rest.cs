/*
 * Holds the kamikaze for a random time, then returns it to walking. Enter draws restTime between
 * minRestTime and maxRsetTime, 6 to 10 seconds by default, and when the wait ends the coroutine
 * switches to Kamikaze.Walk with the GoToWalk trigger.
 */
using UnityEngine;
using System.Collections;

namespace Kamikaze {
[AddComponentMenu("Scripts/AI/StateMachine/States/Kamikaze/Rest")]
[AnimatorTrigger("GoToWalk")]
public class Rest : State {
    private float restTime;

    public float minRestTime = 6.0f;
    public float maxRsetTime = 10.0f;

    public override void Enter() {
        // Start to "rest".
        restTime = Random.Range(minRestTime, maxRsetTime);
        StartCoroutine(Resting());
    }

    IEnumerator Resting() {
        yield return new WaitForSeconds(restTime);

        // And go to walk after "rest".
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Walk), "GoToWalk");
    }

    public override void Exit() {
    }
}
}
