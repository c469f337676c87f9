/*
 * A tower idle state. While ready, each frame it either broadcasts AttackMonster for the current
 * target or asks the tower to offer the first monster in range. Exit clears readiness, and Enter
 * restores it only after animLength seconds, which gives a cooldown between attacks.
 */
using UnityEngine;
using System.Collections;

namespace Tower
{
	[AnimatorTrigger("GoToShoot")]
	[AddComponentMenu("Scripts/AI/StateMachine/States/Tower/Idle")]
	public class Idle : State
	{
		[Tooltip("Idle anim length (or timeout before re-attacking) in seconds")]
		public float animLength;
		AIBaseTower aiTower;

		bool readyToAttack = true;

		void Awake()
		{
			aiTower = GetComponent<AIBaseTower>();
		}

		public override void Enter()
		{
			StartCoroutine(OnReadyToAttack());
		}
		
		void Update()
		{
			aiTower.LookAtTarget();

			if (!readyToAttack)
				return;

			if (aiTower.target != null)
			{
				BroadcastMessage("AttackMonster", aiTower.target);
			}
			else
			{
				aiTower.TryToShoot();
			}
		}

		public override void Exit()
		{
			readyToAttack = false;
		}
		
		public IEnumerator OnReadyToAttack()
		{
			yield return new WaitForSeconds(animLength);
			readyToAttack = true;
		}
	}
}
