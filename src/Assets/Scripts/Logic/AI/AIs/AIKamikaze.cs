/*
 * Runs a monster that cycles through walking, running and resting along its path until it enters
 * the melee zone, where it kills itself. When it dies it spawns the explosion effect and gives
 * that effect's Explosion script this monster's Damage component.
 */
using UnityEngine;

[AddComponentMenu("Scripts/AI/Monster/AIKamikaze")]
[RequireComponent(typeof(PathWalker))]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Monster))]
[RequireComponent(typeof(Health))]
[RequireComponent(typeof(CapsuleCollider))]

[RequireComponent(typeof(Kamikaze.Walk))]
[RequireComponent(typeof(Kamikaze.Run))]
[RequireComponent(typeof(Kamikaze.Rest))]

[RequireComponent(typeof(StateMachine))]
public class AIKamikaze : AILogic {
	public StateEffect explosion;

    void Start() {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Kamikaze.Walk));
    }

    void OnEnterMeleeZone() {
		Health health = GetComponent<Health>();
		health.Kill();
    }

	void OnDying() {
		// StateEffect.Start puts the effect at its configured parent's position, using this
		// transform's rotation.
		GameObject explosionEffect = explosion.Start(transform) as GameObject;
		Explosion explosionScript = explosionEffect.GetComponent<Explosion>();
		explosionScript.damageRef = GetComponent<Damage>();
	}
}
