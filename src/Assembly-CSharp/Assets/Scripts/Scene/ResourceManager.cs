/*
 * In normal play, loads the prefab for the current episode and level from Resources and
 * instantiates it on Awake; survival mode skips this.
 */
using UnityEngine;

/// <summary>
/// Lazy loading implementation.
/// </summary>
[AddComponentMenu("Scripts/Scene/Resource Manager")]
public class ResourceManager : MonoBehaviour 
{
	void Awake ()
	{
		if (!SurvivalMode.isSurvivalMode) {
			string path = ResourcePath.LevelDataPrefabName(
				PlayerProgressInstance.instance.currentEpisode,
				PlayerProgressInstance.instance.currentLevel
			);
			var prefab = Resources.Load(path) as GameObject;
			Instantiate(prefab);
		}
	}
}
