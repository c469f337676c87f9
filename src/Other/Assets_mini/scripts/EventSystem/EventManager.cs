/*
 * Lazily created global event bus keyed by exact event type. AddListener wraps each typed handler
 * in an untyped delegate and remembers the wrapper so RemoveListener can detach it. Wrappers are
 * chained per type, and RaiseEvent invokes the chain for the event's runtime type.
 */
using System.Collections.Generic;
using System;

public class GameEvent {}

public class EventManager {
	
	private Dictionary<Type, EventDelegate> delegates = new Dictionary<Type, EventDelegate>();
	/// <summary>
	/// Maps each added handler to its wrapper. Delegates with the same target and method compare
	/// equal, so re-adding one is a no-op.
	/// </summary>
	private Dictionary<Delegate, EventDelegate> delegateLookup = new Dictionary<Delegate, EventDelegate>();

	private static EventManager eventManagerInstance = null;

	public static EventManager instance {
		get {
			if (eventManagerInstance == null) {
				eventManagerInstance = new EventManager();				
			}
			
			return eventManagerInstance;
		}
	}
	
	public delegate void EventDelegate<T>(T e) where T : GameEvent;
	
	private delegate void EventDelegate(GameEvent e);
	
	public void AddListener<T>(EventDelegate<T> d) where T : GameEvent {
		// already added - do nothing
		if (delegateLookup.ContainsKey(d))
			return;
		
		// The cast to T holds because this wrapper is only ever chained under typeof(T).
		EventDelegate internalDelegate = (e) => d((T)e);
		delegateLookup[d] = internalDelegate;
		
		EventDelegate tempDel;
		if (delegates.TryGetValue(typeof(T), out tempDel)) {
			delegates[typeof(T)] = tempDel += internalDelegate;
		} else {
			delegates[typeof(T)] = internalDelegate;
		}
	}
	
	public void RemoveListener<T>(EventDelegate<T> d) where T : GameEvent {				
		EventDelegate internalDelegate;
		if (delegateLookup.TryGetValue(d, out internalDelegate)) {
			EventDelegate tempDel;
			if (delegates.TryGetValue(typeof(T), out tempDel)) {
				tempDel -= internalDelegate;
				
				// no more listeners - remove delegate
				if (tempDel == null) {
					delegates.Remove(typeof(T));
				} else {
					delegates[typeof(T)] = tempDel;
				}
			}
			
			delegateLookup.Remove(d);
		}
	}
	
	public void RaiseEvent(GameEvent e) {
		if (e == null)
			return;
		
		EventDelegate del;
		// Lookup uses the exact runtime type, so handlers registered for a base event type do not
		// receive subclass events.
		if (delegates.TryGetValue(e.GetType(), out del)) {
			del(e);
		}
	}	
}
