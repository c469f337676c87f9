/*
 * Base component that subscribes OnEvent to the EventManager for events of type T while enabled
 * and unsubscribes when disabled.
 */
using UnityEngine;

public abstract class EventListener <T> : MonoBehaviour where T: GameEvent {
	private void OnEnable () {
		EventManager.instance.AddListener<T>(OnEvent);
	}

	private void OnDisable () {
		EventManager.instance.RemoveListener<T>(OnEvent);
	}

	public abstract void OnEvent(T e);
}
