// Stand-in for Unity's audio mixer and its snapshots: they keep their parameters; nothing is heard.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float>();
		readonly List<AudioMixerSnapshot> snapshots = new List<AudioMixerSnapshot>();

		/// <summary>A mixer asset with its snapshots, named as the host's project defines them.</summary>
		public AudioMixer(params string[] snapshotNames)
		{
			foreach (string snapshotName in snapshotNames) snapshots.Add(new AudioMixerSnapshot(this) { name = snapshotName });
		}

		/// <summary>The snapshot transitioned to last, for the host to read.</summary>
		public AudioMixerSnapshot snapshot { get; internal set; }

		public AudioMixerSnapshot FindSnapshot(string name) { return snapshots.Find(s => s.name == name); }

		public bool SetFloat(string name, float value)
		{
			values[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
	}

	public class AudioMixerSnapshot : Object
	{
		internal AudioMixerSnapshot(AudioMixer mixer) { audioMixer = mixer; }

		public AudioMixer audioMixer { get; }

		/// <summary>
		/// Switches at once and ignores timeToReach; Unity blends over that time.
		/// </summary>
		public void TransitionTo(float timeToReach) { audioMixer.snapshot = this; }
	}
}
