/*
 * Decides whether an item stays locked by comparing the episode and level it unlocks at with the
 * progress the player has reached.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Items/Item Progress Data")]
public class ItemProgress : MonoBehaviour {

	public int episodeUnlocked;

	public int levelUnlocked;

	public bool IsLocked() {
		return IsLocked(PlayerProgressInstance.instance.data.episodeReached, PlayerProgressInstance.instance.data.levelReached);
	}

	public bool IsLocked(int episode, int level) {
		return !(episodeUnlocked + 1 < episode || (episodeUnlocked < episode && levelUnlocked < level));
	}

}
