/*
 * Receives ExplosiveDragEvents and broadcasts their explosive to OnExplosiveDrag receivers;
 * explosivePosition recomputes the map position on every read.
 */
using UnityEngine;

[AddComponentMenu("Scripts/EventListener/ExplosiveDrag")]
public class ExplosiveDragListener : EventListener<ExplosiveDragEvent> {

	[HideInInspector]
	public Vector3 tracePosition;

	[HideInInspector]
	public Vector3 explosivePosition {
		get {
			return Helpers.TouchToMapPosition(transform, tracePosition);
		}
	}

	public override void OnEvent(ExplosiveDragEvent e) {
		// Set before broadcasting so receivers reading explosivePosition see this event's
		// position.
		tracePosition = e.tracePosition;
		BroadcastMessage("OnExplosiveDrag", e.explosive);
	}

}
