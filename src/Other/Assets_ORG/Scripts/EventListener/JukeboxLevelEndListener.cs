/*
 * At level end, transitions the Jukebox on this object to its menu presets, then to the background
 * preset.
 */
using UnityEngine;

[AddComponentMenu("Scripts/EventListener/JukeboxLevelEnd")]
public class JukeboxLevelEndListener : EventListener<LevelEndEvent> {

	public override void OnEvent(LevelEndEvent e) {
		Jukebox jukebox = GetComponent<Jukebox>();

		jukebox.Transition(jukebox.menuPresets);
		jukebox.Transition(jukebox.backgroundPreset);	
	}
}
