using UnityEngine;

/// <summary>
/// Base class to define a state.
/// </summary>
public class State : MonoBehaviour {
	/// <summary>
	/// States start disabled until the StateMachine enters one.
	/// </summary>
	void Awake() {
		enabled = false;
	}

	public virtual void Enter() {
	}

	public virtual void Exit() {
	}
}
