/*
 * A melee tower attack state built on Attack. On the OnAttack animation callback it rolls one
 * damage amount and applies it to the target. It then applies it to each other monster inside any
 * of the splash colliders, skipping the target so this loop does not hit it a second time.
 */
using UnityEngine;

namespace Tower
{	
	[AddComponentMenu("Scripts/AI/StateMachine/States/Tower/Punch")]
	[AnimatorTrigger("GoToIdle")]
	public class Punch : Attack {

		public SphereCollider[] colliders;

		[HideInInspector]
		Damage damage;
		void Awake()
		{
			damage = GetComponent<Damage>();
		}

		public override void Enter()
		{
			base.Enter();
		}
		
		public override void Exit()
		{
			base.Exit();
		}
		
		[AnimationEventCallback]
		public void OnAttack()
		{
			bool criticalHit = false;
			float damageAmount = damage.GetDamage(ref criticalHit);

			if (aiTower.target)
			{
				aiTower.target.GetComponent<Health>().ApplyDamage(damageAmount, damage.type);
			}

			foreach(SphereCollider sCollider in colliders)
			{
				Monster[] monsters = Helpers.GetMonstersInRange(sCollider);
				foreach(Monster monster in monsters)
				{
					if (monster == aiTower.target)
						continue;
					monster.GetComponent<Health>().ApplyDamage(damageAmount, damage.type);
				}
			}
		}
	}
}
