/*
 * A base attack state for towers. Enter starts a timer that returns to Idle after animLength
 * seconds. Update keeps facing the target and returns to Idle early if the target is lost.
 * goToIdleInvoked, reset on each entry, makes GoToIdle act only once, so the timer and a lost
 * target cannot both change state.
 */
using UnityEngine;
using System.Collections;

namespace Tower
{
	[AnimatorTrigger("GoToIdle")]
	[AddComponentMenu("Scripts/AI/StateMachine/States/Tower/Attack")]
	public class Attack : State
	{
		[Tooltip("Attacking anim length in seconds")]
		public float animLength;

		[HideInInspector]
		public AIBaseTower aiTower;

		bool goToIdleInvoked;

		Coroutine coroutine;

		public override void Enter()
		{
			goToIdleInvoked = false;
			coroutine = StartCoroutine(OnAttackCompleted());

			if (aiTower == null)
			{
				aiTower = GetComponent<AIBaseTower>();
			}
		}
		
		public override void Exit()
		{
			if (coroutine != null)
				StopCoroutine(coroutine);
		}

		void Update()
		{
			aiTower.LookAtTarget();

			if (aiTower.target == null)
			{
				GoToIdle();
			}
		}

		public IEnumerator OnAttackCompleted()
		{
			if (animLength > 0.0f)
			{
				yield return new WaitForSeconds(animLength);
			}

			GoToIdle();
			
			yield return 0;
		}

		void GoToIdle()
		{
			if (goToIdleInvoked)
			{
				return;
			}
			goToIdleInvoked = true;

			StateMachine FSM = GetComponent<StateMachine>();
			FSM.ChangeState(typeof(Idle), "GoToIdle");
		}
	}
}
