/*
 * A player firing state. Enter sets the animator's ShootSpeedMulti to the weapon's rate of fire,
 * fires one shot through OnShoot and starts a timer coroutine that returns to Idle. OnShoot fires
 * only when Ammo reports a full barrel, aiming at the point the Turn state stored; otherwise it
 * goes straight to Idle. Exit stops the timer so that a coroutine left over from this entry cannot
 * switch to Idle later.
 */
using UnityEngine;
using System.Collections;

namespace PlayerAI
{
	[AddComponentMenu("Scripts/AI/StateMachine/States/Player/Shoot")]
	public class Shoot : State
	{
		AudioSource weaponsAudioSource;
		float originalAnimatorSpeed;
		Coroutine coroutine;

		void Awake()
		{
			weaponsAudioSource = GetComponentInParent<Player>().weaponsAudioSource;
		}

		public override void Enter()
		{
			Weapon weapon = GetComponentInParent<Arsenal>().weapon;

			// The muzzle transform is looked up by name under this object only the first time,
			// then cached on the weapon's visual data.
			if (weapon.visual.shotFireTrans == null)
			{
				weapon.visual.shotFireTrans = Helpers.FindRecursive(transform, weapon.visual.shotFireTransName);
			}
			
			Animator playerAnimator = GetComponent<Animator>();
			playerAnimator.SetFloat("ShootSpeedMulti", weapon.rateOfFire);

			OnShoot();

			coroutine = StartCoroutine("ShotCompleted");
		}

		public void OnShoot()
		{
			Arsenal arsenal = GetComponentInParent<Arsenal>();
			Weapon weapon = arsenal.weapon;

			if (weapon.GetComponent<Ammo>().IsFullBarrel())
			{
				weapon.GetComponent<Ammo>().Shoot();
				weapon.BeforeShoot();
				weapon.PlayShootSound(weaponsAudioSource);

				Instantiate(weapon.visual.shootFireEffect.gameObject, weapon.visual.shotFireTrans.position, transform.rotation);

				Vector3 fireTargetPoint = GetComponent<Turn>().bulletPosition;
				weapon.Shoot(transform, fireTargetPoint);
				weapon.AfterShoot();
			}
			else 
			{
				StateMachine FSM = GetComponent<StateMachine>();
				FSM.ChangeState(typeof(Idle), "GoToIdle");
			}
		}

		public IEnumerator ShotCompleted()
		{
			Weapon weapon = GetComponentInParent<Arsenal>().weapon;
			// The wait is 0.583 seconds divided by the same rateOfFire that scales
			// ShootSpeedMulti; with rateOfFire 2 the state lasts 0.2915 seconds before returning
			// to Idle.
			yield return new WaitForSeconds(0.583f / weapon.rateOfFire);

			StateMachine FSM = GetComponent<StateMachine>();
			FSM.ChangeState(typeof(Idle), "GoToIdle");

			yield return 0;
		}
			
		public override void Exit()
		{
			StopCoroutine(coroutine);
		}

	}
}
