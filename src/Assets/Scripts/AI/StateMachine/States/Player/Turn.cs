/*
 * A player turning state. Enter copies the turn and bullet targets from PlayerShootListener. Each
 * Update rotates toward the turn target through Helpers.LookAtOverTime until the returned angle is
 * under 2, then moves to Shoot if the barrel is full and to Idle if not. Shoot reads
 * bulletPosition as its aim point.
 */
using UnityEngine;

namespace PlayerAI
{
	[AddComponentMenu("Scripts/AI/StateMachine/States/Player/Turn")]
	public class Turn : State
	{
		[HideInInspector]
		public Vector3 lookAtPosition;
		[HideInInspector]
		public Vector3 bulletPosition;

		public Vector3 tracePosition;
		Transform startTransform;

		public override void Enter()
		{
			lookAtPosition = GetComponent<PlayerShootListener>().turnTarget;
			bulletPosition = GetComponent<PlayerShootListener>().bulletsTarget;

			// Transform is a reference type, so this follows the current rotation rather than
			// keeping a snapshot of the starting pose.
			startTransform = transform;
		}

		void Update()
		{
			float angleDelta;
			Quaternion targetRotation;
			angleDelta = Helpers.LookAtOverTime(startTransform, lookAtPosition, 40, out targetRotation);
			transform.rotation = targetRotation;

			// If reached look at position then transition to shoot state.
			if (angleDelta < 2)
			{
				StateMachine FSM = GetComponent<StateMachine>();
				Weapon weapon = GetComponentInParent<Arsenal>().weapon;
				if (weapon.GetComponent<Ammo>().IsFullBarrel())
				{
					FSM.ChangeState(typeof(Shoot), "GoToShoot");
				}
				else 
				{
					FSM.ChangeState(typeof(Idle), "GoToIdle");
				}
			}
		}
		
		public override void Exit()
		{
		}

	}
}
