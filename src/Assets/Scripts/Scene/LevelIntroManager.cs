/*
 * Loads the intro prefab for the current episode and level from Resources and instantiates it;
 * levels without one get none.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Scene/Level Intro Manager")]
public class LevelIntroManager : MonoBehaviour {

	void Awake() {
        string prefabName = ResourcePath.LevelIntroPrefabName(PlayerProgressInstance.instance.currentEpisode, PlayerProgressInstance.instance.currentLevel);
		GameObject introGo = Resources.Load(prefabName) as GameObject;
		if (introGo) {
			Instantiate(introGo);
		}
	}

}
