// Stand-in for Unity's AudioSource: keeps what it was asked to play; nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }

		/// <summary>Clips played with PlayOneShot, for the host to read.</summary>
		[System.NonSerialized] public readonly List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
	}
}
