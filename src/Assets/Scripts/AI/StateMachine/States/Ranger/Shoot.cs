/*
 * A ranged monster firing state. Enter picks a shot count and takes the Player as its target.
 * Update turns toward the player and, once enough shots are counted, broadcasts
 * MoveToNextRangePosition. The ShotHit and ShotCompleted animation callbacks spawn each bullet
 * with this monster's damage and count the shots.
 */
using System;
using UnityEngine;

namespace Shooter
{
	[AddComponentMenu("Scripts/AI/StateMachine/States/Ranger/Shoot")]
	public class Shoot : State
	{
		public StateEffect rifleFireEffect;
		public BulletsNPC bullets;
		public int minShots = 5;
		public int maxShots = 10;

		int shots;
		int shotCounter;
		Transform lookAtTarget;

		[HideInInspector]
		public Animator animator;

		[AnimationEventCallback]
		public void ShotHit()
		{
			rifleFireEffect.Start(transform);
			GameObject bulletsObj = GameObject.Instantiate(bullets.gameObject, rifleFireEffect.parent.position, transform.rotation);
			
			Player player = FindObjectOfType<Player>();
			Vector3 targetPosition = player.transform.position + player.GetComponent<SphereCollider>().center;

			BulletsNPC bulletsNPC = bulletsObj.GetComponent<BulletsNPC>();
			bulletsNPC.target = targetPosition;
			bulletsNPC.damage = GetComponent<Monster>().damage;
		}

		[AnimationEventCallback]
		public void ShotCompleted()
		{
			shotCounter++;
		}

		public override void Enter()
		{
			// The integer overload of Random.Range excludes the maximum, so the defaults give 5 to
			// 9 shots.
			shots = UnityEngine.Random.Range(minShots, maxShots);
			
			Player player = FindObjectOfType<Player>();
			lookAtTarget = player.transform;
		}

		void Update()
		{
			if (lookAtTarget)
			{
				Quaternion targetRotation;
				Helpers.LookAtOverTime(transform, lookAtTarget.position, 2, out targetRotation);
				transform.rotation = targetRotation;
			}

			if (shotCounter >= shots)
			{
				// The counter resets here rather than in Enter, so the next round of shooting
				// starts from zero even if the state is not left.
				shotCounter = 0;
				BroadcastMessage("MoveToNextRangePosition");
			}
		}
		
		public override void Exit()
		{
		}

	}
}
