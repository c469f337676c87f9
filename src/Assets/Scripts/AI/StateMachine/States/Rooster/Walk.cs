/*
 * A rooster walking state with two legs. While direction is negative it walks until
 * explosivePosition falls inside the sphere collider's bounds, then switches to Throw. Once Throw
 * sets direction positive, it walks until its capsule collider bounds contain the walker target
 * and then destroys itself. Enter and Exit toggle the walker.
 */
using UnityEngine;

namespace Rooster
{
	[AddComponentMenu("Scripts/AI/StateMachine/States/Rooster/Walk")]
	[AnimatorTrigger("GoToThrow")]
	public class Walk : State
	{
		[HideInInspector]
		public TargetPathWalker pathWalker;
		
		[HideInInspector]
		public Vector3 explosivePosition;

		SphereCollider throwRange;
		CapsuleCollider roosterRange;

		void Awake()
		{
			pathWalker = GetComponent<TargetPathWalker>();
			throwRange = GetComponent<SphereCollider>();
			roosterRange = GetComponent<CapsuleCollider>();
		}

		public override void Enter()
		{
			pathWalker.enabled = true;
		}
		
		public override void Exit()
		{
			pathWalker.enabled = false;
		}

		void Update()
		{
			if (pathWalker.direction < 0)
			{
				if (throwRange.bounds.Contains(explosivePosition))
				{

					StateMachine FSM = GetComponent<StateMachine>();
					FSM.ChangeState(typeof(Throw), "GoToThrow");
				}
			}
			
			if (pathWalker.direction > 0)
			{
				if (roosterRange.bounds.Contains(pathWalker.target))
				{
					Destroy(gameObject);
				}
			}
		}
	}
}
