/*
 * On level completion, switches the Jukebox on this object to its winner presets after a victory
 * and to its loser presets otherwise.
 */
using UnityEngine;

[AddComponentMenu("Scripts/EventListener/JukeboxLevelCompleted")]
public class JukeboxLevelCompletedListener : EventListener<LevelCompletedEvent> {

	public override void OnEvent(LevelCompletedEvent e) {
		Jukebox jukebox = GetComponent<Jukebox>();

		if (e.victory) {
			jukebox.Transition(jukebox.winnerPresets);
		} else {
			jukebox.Transition(jukebox.loserPresets);
		}
	}
}
