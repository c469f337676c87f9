/*
 * ObjectMover whose NextPosition returns Helpers.MoveParabolic for the given start, end and t.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Effects/Utils/Move Parabolic")]
public class MoveParabolic : ObjectMover {

	public override Vector3 NextPosition(Vector3 start, Vector3 end, float t) {
		return Helpers.MoveParabolic(start, end, t);
	}
}
