/*
 * Waits a random whole number of seconds, then moves the boss to Napoleon.Spawn with the GoToSpawn
 * trigger.
 */
using UnityEngine;
using System.Collections;

namespace Napoleon {
[AddComponentMenu("Scripts/AI/StateMachine/States/Napoleon/Idle")]
public class Idle : State {
    [Tooltip("Minimum idle time in seconds")]
    public int idleTimeMin;
    [Tooltip("Maximum idle time in seconds")]
    public int idleTimeMax;

    public override void Enter() {
        StartCoroutine(WaitBeforeSpawn());
    }

    IEnumerator WaitBeforeSpawn() {
        // The integer Random.Range excludes its maximum, hence the +1: idleTimeMin 2 and
        // idleTimeMax 4 give 2, 3 or 4 seconds.
        int secondsToWait = Random.Range(idleTimeMin, idleTimeMax + 1);
        yield return new WaitForSeconds(secondsToWait);

        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Spawn), "GoToSpawn");

        yield return 0;
    }
}
}
