/*
 * Each frame while it is the current state, checks the equipped weapon's Ammo and switches to
 * Reload with GoToReload when a reload is both possible and needed.
 */
using UnityEngine;

namespace PlayerAI {
[AddComponentMenu("Scripts/AI/StateMachine/States/Player/Idle")]
public class Idle : State {
	public override void Enter() {
	}

	void Update() {
		Weapon weapon = GetComponentInParent<Arsenal>().weapon;
		Ammo ammo = weapon.GetComponent<Ammo>();
		if (ammo.CanRealod() && ammo.NeedReload()) {
			StateMachine fsm = GetComponent<StateMachine>();
			fsm.ChangeState(typeof(Reload), "GoToReload");
		}
	}
}
}
