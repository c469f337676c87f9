/*
 * Starts survival mode once the player's reached level meets unlockedOnLevelReached, and otherwise
 * shows a notification. It picks a random scene from the first episode among those already passed.
 * It loads that scene and creates a persistent SurvivalMode object that carries the game data and
 * that scene's path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SurvivalModeStarter : MonoBehaviour
{
    public GameStructure gameData;
    public SceneManager sceneManager;
	public int unlockedOnLevelReached;
	public Menu lockedNotification;

	private bool IsLocked()
	{
		// For example, with unlockedOnLevelReached 5, a player at level 4 is still locked.
		return PlayerProgressInstance.instance.data.levelReached < unlockedOnLevelReached;
	}

	private string[] GetAvailableScenes()
	{
		List<string> availableScenes = new List<string>();

		foreach (SceneStructure scene in gameData.episodes[0].scenes)
		{
			// The comparison is strict, so a scene with levelStart 3 becomes available only at
			// levelReached 4.
			if (PlayerProgressInstance.instance.data.levelReached > scene.levelStart)
			{
				availableScenes.Add(scene.sceneName);
			}
		}

		return availableScenes.ToArray();
	}

	public void StartSurvivalMode()
    {
		if (IsLocked())
		{
			lockedNotification.Show();
			
			return;
		}
		
		string[] availableScenes = GetAvailableScenes();
		
		int randomIndex = UnityEngine.Random.Range(0, availableScenes.Length);
		string scene = availableScenes[randomIndex];
		sceneManager.LoadLevelSurvivalMode(scene);
		
		GameObject surivalModeObject = new GameObject("survivalMode", typeof(SurvivalMode));
		
		SurvivalMode survivalMode = surivalModeObject.GetComponent<SurvivalMode>();
		SurvivalMode.isSurvivalMode = true;
		
		survivalMode.gameStructure = gameData;
		
		// If several scenes share the chosen name, the path of the last one wins.
		for (int i = 0; i < gameData.episodes[0].scenes.Length; ++i)
		{
			if (scene.Equals(gameData.episodes[0].scenes[i].sceneName))
			{
				survivalMode.scenePathData = gameData.episodes[0].scenes[i].pathInScene;
			}
		}
		
		// Keeps the object alive into the level loaded above, where it tells the game to run in
		// survival mode.
		GameObject.DontDestroyOnLoad(surivalModeObject);
	}
}
