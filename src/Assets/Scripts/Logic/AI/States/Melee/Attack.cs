/*
 * On each OnAttack animation event, hits the player for the Monster's current damage value.
 */
using UnityEngine;

namespace Melee {
[AddComponentMenu("Scripts/AI/StateMachine/States/Melee/Attack")]
public class Attack : State {
	[AnimationEventCallback]
	public void OnAttack() {
		float monsterDamage = GetComponent<Monster>().damage;
		EventManager.instance.RaiseEvent(new PlayerHitEvent(monsterDamage));
	}
}
}
