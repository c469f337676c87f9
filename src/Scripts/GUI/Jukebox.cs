using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Plays the music: moves the mixers between presets and turns music and sound effects on and off.
/// </summary>
[AddComponentMenu("Scripts/GUI/Jukebox")]
public class Jukebox : MonoBehaviour
{
	public AudioMixer mixer;
	public string musicVolume = "MusicVolume";
	public string sfxVolume = "SfxVolume";
	public float transitionTime = 1f;

	public AudioMixerSnapshot startLevel;
	public AudioMixerSnapshot winnerPresets;
	public AudioMixerSnapshot loserPresets;
	public AudioMixerSnapshot menuPresets;
	public AudioMixerSnapshot ingamePresets;
	public AudioMixerSnapshot backgroundPreset;

	// Mixer volume in decibels when on and off.
	const float volumeOn = 0f;
	const float volumeOff = -80f;

	void Start()
	{
		MusicOnOff( PlayerProgressInstance.instance.data.settings.musicOn );
		SoundOnOff( PlayerProgressInstance.instance.data.settings.sfxOn );
	}

	public void Transition( AudioMixerSnapshot preset )
	{
		if( preset != null )
		{
			preset.TransitionTo( transitionTime );
		}
	}

	public void MusicOnOff( bool on )
	{
		mixer.SetFloat( musicVolume, on ? volumeOn : volumeOff );
	}

	public void SoundOnOff( bool on )
	{
		mixer.SetFloat( sfxVolume, on ? volumeOn : volumeOff );
	}
}
