/*
 * A poser walking state. Enter enables the PathWalker and picks a random point on the path between
 * 0.1 and 0.3 of progress ahead. Update switches to Pose once this object's collider bounds
 * contain that point, and Exit disables the walker.
 */
using System;
using UnityEngine;

namespace Poser
{
	[AddComponentMenu("Scripts/AI/StateMachine/States/Poser/Walk")]
	public class Walk : State
	{
		[HideInInspector]
		public PathWalker pathWalker;
		public float minWalkProgress = 0.1f;
		public float maxWalkProgress = 0.3f;

		[HideInInspector]
		public Vector3 targetPosition;

		Vector3 GetPosingPosition()
		{
			float randomProgress = UnityEngine.Random.Range(pathWalker.progress + minWalkProgress, pathWalker.progress + maxWalkProgress);
			// The modulo wraps past the end of the path: progress 0.9 plus 0.25 gives 1.15, which
			// becomes 0.15.
			randomProgress %= 1.0f;
			return pathWalker.GetPosition(randomProgress);
		}

		void Awake()
		{
			pathWalker = GetComponent<PathWalker>();
		}

		public override void Enter()
		{
			pathWalker.enabled = true;
			targetPosition = GetPosingPosition();
		}

		public override void Exit()
		{
			pathWalker.enabled = false;
		}

		void Update()
		{
			Collider collider = GetComponent<Collider>();
			bool contain = collider.bounds.Contains(targetPosition);
			if (contain)
			{
				StateMachine FSM = GetComponent<StateMachine>();
				FSM.ChangeState(typeof(Pose), "GoToPose");
			}
		}
	}
}
