/*
 * Reloads the current weapon after a fixed 0.4165 seconds, plays its reload sound on the player's
 * weapons audio source, and returns to Idle. The stored Coroutine handle lets Exit stop the wait,
 * so leaving the state early skips the reload.
 */
using UnityEngine;
using System.Collections;

namespace PlayerAI {
[AddComponentMenu("Scripts/AI/StateMachine/States/Player/Reload")]
public class Reload : State {
	AudioSource weaponsAudioSource;

	Coroutine coroutine;

	void Awake() {
		weaponsAudioSource = GetComponentInParent<Player>().weaponsAudioSource;
	}

	public override void Enter() {
		coroutine = StartCoroutine("ReloadCompleted");
	}

	public IEnumerator ReloadCompleted() {
		yield return new WaitForSeconds(0.4165f);

		Weapon weapon = GetComponentInParent<Arsenal>().weapon;
		weapon.GetComponent<Ammo>().Reload();
		weapon.PlayReloadSound(weaponsAudioSource);

		StateMachine fsm = GetComponent<StateMachine>();
		fsm.ChangeState(typeof(Idle), "GoToIdle");

		yield return 0;
	}

	public override void Exit() {
		StopCoroutine(coroutine);
	}
}
}
