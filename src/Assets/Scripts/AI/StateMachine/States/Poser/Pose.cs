/*
 * A poser state that waits for the OnPoseCompleted animation callback and then sends the state
 * machine back to Walk with the GoToWalk trigger.
 */
using UnityEngine;

namespace Poser
{
	[AddComponentMenu("Scripts/AI/StateMachine/States/Poser/Pose")]
	public class Pose : State
	{
		public override void Enter()
		{
		}
		
		public override void Exit()
		{
		}

		[AnimationEventCallback]
		public void OnPoseCompleted()
		{
			StateMachine FSM = GetComponent<StateMachine>();
			FSM.ChangeState(typeof(Walk), "GoToWalk");
		}
	}
}
