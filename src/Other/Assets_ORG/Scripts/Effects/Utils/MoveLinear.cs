/*
 * ObjectMover whose NextPosition returns Helpers.MoveLinear for the given start, end and t.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Effects/Utils/Move Linear")]
public class MoveLinear : ObjectMover {
	public override Vector3 NextPosition(Vector3 start, Vector3 end, float t) {
		return Helpers.MoveLinear(start, end, t);
	}
}
