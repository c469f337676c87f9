/*
 * At level start, transitions the Jukebox on this object to its in-game presets, then to the
 * background preset.
 */
using UnityEngine;

[AddComponentMenu("Scripts/EventListener/JukeboxLevelStart")]
public class JukeboxLevelStartListener : EventListener<LevelStartEvent> {

	public override void OnEvent(LevelStartEvent e) {
		Jukebox jukebox = GetComponent<Jukebox>();

		jukebox.Transition(jukebox.ingamePresets);
		jukebox.Transition(jukebox.backgroundPreset);
	}
}
