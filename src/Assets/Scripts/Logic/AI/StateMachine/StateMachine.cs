using UnityEngine;

/// <summary>
/// State machine for logic. Independ from AnimationState machines.
/// </summary>
[AddComponentMenu("Scripts/AI/StateMachine/StateMachine")]
public class StateMachine : MonoBehaviour {
    private Animator animator;

    public State currentState;

    void Start() {
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Changes the state.
    /// </summary>
    /// <param name="newState">New state type.</param>
    public void ChangeState(System.Type newState) {
        // No animator trigger is fired.
        ChangeState(newState, null);
    }

    /// <summary>
    /// Changes the state with animator trigger.
    /// </summary>
    /// <param name="newState">New state type.</param>
    /// <param name="animatorTrigger">Animator trigger.</param>
    public void ChangeState(System.Type newState, string animatorTrigger) {
        // The old state exits and is disabled before the new one is looked up.
        if (currentState != null) {
            currentState.Exit();
            currentState.enabled = false;
        }

        // The animator is only fetched in Start, so triggers passed before then are dropped; null
        // skips the trigger.
        if (animator != null && animatorTrigger != null) {
            animator.SetTrigger(animatorTrigger);
        }
        // The state component must already be on this object; it is enabled before Enter runs.
        Component newStateScript = gameObject.GetComponent(newState);
        currentState = newStateScript as State;
        currentState.enabled = true;
        currentState.Enter();
    }
}
