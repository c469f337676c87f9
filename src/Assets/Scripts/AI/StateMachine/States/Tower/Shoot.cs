/*
 * A gun tower attack state built on Attack. Enter caches each weapon's muzzle transform. The
 * OnAttack animation callback fires every weapon at the centre of the target's capsule, with an
 * optional muzzle effect and a shell ejected in a random horizontal direction.
 */
using System;
using UnityEngine;

namespace Tower
{
	[AddComponentMenu("Scripts/AI/StateMachine/States/Tower/Shoot")]
	[AnimatorTrigger("GoToIdle")]
	public class Shoot : Attack
	{
		public Weapon[] weapons;
		public Effect shell;
		
		[HideInInspector]
		public SphereCollider rangeCollider;

		public override void Enter()
		{
			base.Enter();

			foreach (Weapon weapon in weapons)
			{
				PrepareWeapon(weapon);

			}
		}

		[AnimationEventCallback]
		public void OnAttack()
		{
			foreach (Weapon weapon in weapons)
			{
				ShootBullet (weapon);
			}
		}

		void PrepareWeapon(Weapon weapon)
		{
			if (weapon.visual.shotFireTrans == null)
			{
				weapon.visual.shotFireTrans = Helpers.FindRecursive(transform, weapon.visual.shotFireTransName);
			}
		}
		
		void ShootBullet(Weapon weapon)
		{
			// Without a target nothing fires, so a volley that lands after the target has left
			// does nothing.
			if (aiTower.target != null)
			{
				weapon.BeforeShoot();
				
				if (weapon.visual.shootFireEffect != null)
				{
					Instantiate(weapon.visual.shootFireEffect.gameObject, weapon.visual.shotFireTrans.position, transform.rotation);
				}
				
				// A point inside the unit circle, placed on the XZ plane, gives the shell a random
				// heading with no vertical tilt.
				Vector2 random = UnityEngine.Random.insideUnitCircle;
				Vector3 normalRandomDirect = new Vector3(random.x, 0.0f, random.y);
				if (shell != null)
				{
					Instantiate(shell, weapon.visual.shotFireTrans.position , Quaternion.LookRotation(normalRandomDirect));
				}

				CapsuleCollider cCollider = aiTower.target.GetComponent<CapsuleCollider>();
				
				weapon.Shoot (transform, aiTower.target.transform.position + cCollider.center);
				
				weapon.AfterShoot();
			}
		}


		public override void Exit()
		{
			base.Exit();
		}
	}
}
