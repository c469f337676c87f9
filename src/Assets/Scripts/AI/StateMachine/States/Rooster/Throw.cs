/*
 * A rooster throwing state. Enter turns the rooster 90 degrees to the left and Exit turns it back.
 * The OnExplosiveThrown callback spawns an Explosive aimed at the position Walk stored, points the
 * TargetPathWalker forward toward the position at progress 1, and returns to Walk.
 */
using UnityEngine;

namespace Rooster
{
	[AddComponentMenu("Scripts/AI/StateMachine/States/Rooster/Throw")]
	[AnimatorTrigger("GoToWalk")]
	public class Throw : State
	{
		public Explosive explosiveToThrow;

		[AnimationEventCallback]
		public void OnExplosiveThrown()
		{
			GameObject explosive = GameObject.Instantiate(explosiveToThrow.gameObject, gameObject.transform.position, gameObject.transform.rotation);
			Explosive explosiveScript = explosive.GetComponent<Explosive>();
			explosiveScript.target = GetComponent<Walk>().explosivePosition;	
			TargetPathWalker pathWalker = gameObject.GetComponent<TargetPathWalker>();
			pathWalker.target = pathWalker.path.GetPos(1);
			pathWalker.direction = 1;

			StateMachine FSM = GetComponent<StateMachine>();
			FSM.ChangeState(typeof(Walk), "GoToWalk");
		}

		public override void Enter()
		{
			transform.Rotate (new Vector3(0,-90,0));
		}

		public override void Exit()
		{
			transform.Rotate (new Vector3(0,90,0));
		}
	}
}
