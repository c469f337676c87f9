/*
 * Plays a random clip from the matching AudioData set for start, footsteps, attacks, dying, hits,
 * rush and effect hits, driven by animation events and messages sent to the object.
 */
using UnityEngine;

[System.Serializable]
public class AudioData {
	public AudioClip[] clips;
	
	public AudioData() {
	}
	
	public void PlaySound(AudioSource audioSource) {
		if (clips != null && clips.Length > 0) {
			// Picks uniformly from all clips; the int overload of Random.Range excludes the upper
			// bound.
			int randSound = Random.Range(0, clips.Length);
			if (audioSource != null) {
				audioSource.PlayOneShot(clips[randSound]);
			}
		}
	}
}

[AddComponentMenu("Scripts/Actor/SoundEffects")]
public class SoundEffects : MonoBehaviour {
	public AudioSource audioSource;

	public AudioData onStart;
	public AudioData onEffectHit;
	public AudioData onActorHit;
	public AudioData onStep;
	public AudioData onRush;
	public AudioData onAttack;
	public AudioData onDying;

	public SoundEffects() {
	}
	
	void Start() {
		onStart.PlaySound(audioSource);
	}

  [AnimationEventCallback]
  public void OnFootstep() {
    onStep.PlaySound(audioSource);
  }

  [AnimationEventCallback]
  public void OnAttack() {
    onAttack.PlaySound(audioSource);
  }

  public void OnDying() {
    onDying.PlaySound(audioSource);
  }
	
	/// <summary>
	/// Needs a Health component on the same object; hits on a dead actor make no sound.
	/// </summary>
	void OnActorHit() {
		Health h = GetComponent<Health>();
		// Check if actor is alive
		if (h.health > 0) {	
			onActorHit.PlaySound(audioSource);
		}
	}
	
	void OnRushStart() {
		onRush.PlaySound(audioSource);
	}
	
	void OnEffectHit() {
		onEffectHit.PlaySound(audioSource);
	}
}
