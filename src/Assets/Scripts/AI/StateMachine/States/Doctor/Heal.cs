/*
 * A healer state with empty Enter and Exit. Its work is in OnHealCompleted, which switches the
 * state machine to the Ranger walk state and then heals every monster found inside the healRange
 * collider by healthToHeal. For each one it also raises a floating "+amount" text just below the
 * monster and attaches a heal effect.
 */
using UnityEngine;

namespace Doctor
{
	[AddComponentMenu("Scripts/AI/StateMachine/States/Doctor/Heal")]
	public class Heal : State
	{
		public AnimatedTexture healEffect;
		public AnimatedTexture monsterHealEffect;
		public SphereCollider healRange;
		public int healthToHeal = 30;

		public override void Enter()
		{
		}

		void OnHealCompleted()
		{
			StateMachine FSM = GetComponent<StateMachine>();
			FSM.ChangeState(typeof(Ranger.Walk), "GoToWalk");

			Monster[] monsters = Helpers.GetMonstersInRange(healRange);
			foreach (Monster monster in monsters)
			{
				Health health = monster.GetComponent<Health>();
				health.Heal(healthToHeal);

				Vector3 screenPosition = Camera.main.WorldToScreenPoint(monster.transform.position + Vector3.down);
				EventManager.instance.RaiseEvent( new TextFadeUpEvent("+"+healthToHeal, screenPosition, 14, Color.red) );

				AnimatedTexture heal = null;
				// If the healer itself is in range it gets healEffect, and other monsters get
				// monsterHealEffect; SetParent with false keeps the prefab's local offset, so the
				// effect follows the monster.
				if (gameObject == monster.gameObject)
				{
					heal = GameObject.Instantiate(healEffect);
				}
				else
				{
					heal = GameObject.Instantiate(monsterHealEffect);
				}
				heal.transform.SetParent(monster.transform, false);
			}
		}

		public override void Exit()
		{
		}

	}
}
