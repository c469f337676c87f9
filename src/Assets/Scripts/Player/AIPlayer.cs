/*
 * Drives a player's AI: it starts the state machine in Idle, applies hit damage to the parent
 * Health, and switches to Turn when a shot comes in with a full barrel. It also spawns a rooster
 * to carry a dragged explosive. Listening for PlayerHitEvent follows enable and disable.
 */
using System;
using PlayerAI;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(PlayerShootListener))]
[RequireComponent(typeof(Shoot))]
[RequireComponent(typeof(Turn))]
[RequireComponent(typeof(Idle))]
[RequireComponent(typeof(Reload))]
[RequireComponent(typeof(StateMachine))]
[RequireComponent(typeof(ExplosiveDragListener))]
[AddComponentMenu("Scripts/Player/AIPlayer")]
public class AIPlayer : MonoBehaviour {

	private StateMachine fsm;

	void Start() {
		fsm = GetComponent<StateMachine>();
		fsm.ChangeState(typeof(Idle));
	}

	void OnPlayerHit(PlayerHitEvent e) {
		Health health = GetComponentInParent<Health>();
		health.ApplyDamage(e.damage, Health.DamageFrom.Bullets);
	}

	void OnEnable() {
		EventManager.instance.AddListener<PlayerHitEvent>(OnPlayerHit);
	}

	void OnDisable() {
		EventManager.instance.RemoveListener<PlayerHitEvent>(OnPlayerHit);
	}

	void OnPlayerShoot(Vector3 shootPosition) {
		Arsenal arsenal = GetComponentInParent<Arsenal>();
		Weapon weapon = arsenal.weapon;

		Type currentStateType = fsm.currentState.GetType();

		// Only a full barrel while idle or reloading starts the turn; in any other state the shot
		// is ignored.
		if (weapon.GetComponent<Ammo>().IsFullBarrel()) {
			if (currentStateType == typeof(Idle) || currentStateType == typeof(PlayerAI.Reload)) {
				fsm.ChangeState(typeof(Turn), "GoToTurn");
			}
		}
	}

	void OnExplosiveDrag(Explosive explosive) {
		Arsenal arsenal = GetComponentInParent<Arsenal>();

		// The rooster spawns at this player's position and is handed the drop point and the
		// explosive to throw.
		GameObject roosterGO = Instantiate(arsenal.roosterData.rooster.gameObject, transform.position, Quaternion.identity);
		roosterGO.GetComponent<Rooster.Walk>().explosivePosition = GetComponent<ExplosiveDragListener>().explosivePosition;
		roosterGO.GetComponent<Rooster.Throw>().explosiveToThrow = explosive;
	}

}
