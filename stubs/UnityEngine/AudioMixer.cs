// Stand-in for Unity's audio mixer and its snapshots: they keep their parameters; nothing is heard.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float>();

		/// <summary>The snapshot transitioned to last, for the host to read.</summary>
		public AudioMixerSnapshot snapshot { get; internal set; }

		public bool SetFloat(string name, float value)
		{
			values[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
	}

	public class AudioMixerSnapshot : Object
	{
		public AudioMixer audioMixer { get; set; }

		public void TransitionTo(float timeToReach) { audioMixer.snapshot = this; }
	}
}
