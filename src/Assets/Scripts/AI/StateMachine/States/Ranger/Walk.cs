/*
 * A ranged monster walking state. Enter reads the range zone from the path, picks a random target
 * progress inside it and enables the PathWalker. Update broadcasts RangePositionReached once the
 * walker reaches that progress. MoveToNextRangePosition, which the ranger shoot state broadcasts,
 * re-enters Walk unless the walker has already passed rangeZoneEnd.
 */
using System;
using UnityEngine;

namespace Ranger
{
	[AnimatorTrigger("GoToWalk")]
	[AddComponentMenu("Scripts/AI/StateMachine/States/Ranger/Walk")]
	public class Walk : State
	{
		[HideInInspector]
		public PathWalker pathWalker;
		[HideInInspector]
		public float rangeZoneStart;
		[HideInInspector]
		public float targetProgress = 1.0f;
		[HideInInspector]
		public float minWalkProgress = 0.1f;
		[HideInInspector]
		public float maxWalkProgress = 1.0f;

		[HideInInspector]
		public float rangeZoneEnd = 1.0f;

		void MoveToNextRangePosition()
		{
			Walk walk = GetComponent<Walk>();
			if (!walk.IsReachedRangeZoneEnd())
			{
				StateMachine FSM = GetComponent<StateMachine>();
				FSM.ChangeState(typeof(Walk), "GoToWalk");
			}
		}

		public bool IsReachedRangeZoneEnd()
		{
			return (pathWalker.progress >= rangeZoneEnd);
		}

		public float GetProgressInRangeZone(float zoneStart, float zoneEnd)
		{
			if (!pathWalker.path)
			{
				return 1.0f;
			}

			// The window is the part of the zone lying 0.1 to 1.0 ahead of current progress. At
			// progress 0.3 with zone 0.2 to 0.8 it becomes 0.4 to 0.8, and the clamp keeps the
			// start from exceeding the end.
			float newZoneStart = Mathf.Max(pathWalker.progress + minWalkProgress, zoneStart);
			float newZoneEnd = Mathf.Min(pathWalker.progress + maxWalkProgress, zoneEnd);

			newZoneStart = Mathf.Clamp(newZoneStart, 0, newZoneEnd);

			float rangeProgress = UnityEngine.Random.Range(newZoneStart, newZoneEnd);

			return rangeProgress;
		}

		void Awake()
		{
			pathWalker = GetComponent<PathWalker>();
		}

		public override void Enter()
		{
			if (pathWalker.path != null)
			{
				rangeZoneStart = pathWalker.path.rangeZoneStart;
				rangeZoneEnd = pathWalker.path.rangeZoneEnd;
			}

			targetProgress = GetProgressInRangeZone(rangeZoneStart, rangeZoneEnd);

			pathWalker.enabled = true;
		}

		void Update()
		{
			if (pathWalker.progress >= targetProgress)
			{
				BroadcastMessage("RangePositionReached");
			}
		}

		public override void Exit()
		{
			pathWalker.enabled = false;
		}

	}
}
