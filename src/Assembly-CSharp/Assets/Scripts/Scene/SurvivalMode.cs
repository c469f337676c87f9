/*
 * Runs endless mode. A difficulty value starts at diffStart and grows by diffIncr before each
 * wave, and GenerateGroup asks Calculator for a monster group for one spawner at that difficulty.
 * The static isSurvivalMode flag is read elsewhere and is cleared when this object is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using Balance;

/// <summary>
/// Survival mode.
/// </summary>
public class SurvivalMode : MonoBehaviour {
	
	public GameStructure gameStructure;
	public float diffStart = 0.5f;
	public float diffIncr = 0.1f;
	
	[System.NonSerialized]
	float diff;

	[System.NonSerialized]
	public ScenePathData scenePathData;
	
	Monster[] monsters;
	
	/// <summary>
	/// Used by MonsterSpawner to check SurvivalMode activity.
	/// </summary>
	public static bool isSurvivalMode = false;
	
	public Monster[] GetUnlockedMonsters() {
		List<Monster> list = new List<Monster>();
		foreach (var monster in gameStructure.episodes[0].monsters) {
			// Only monsters from the first episode whose unlock level is at or below levelReached
			// can appear.
			if (monster.levelUnlocked <= PlayerProgressInstance.instance.data.levelReached) {
				list.Add(monster);
			}
		}
		
		return list.ToArray();
	}
	
	// Use this for initialization
	void Start () {
		diff = diffStart;
		monsters = GetUnlockedMonsters();
	}
	
	public void PrepareForNextWave () {
		diff += diffIncr;
	}
	
	public MonsterGroup GenerateGroup (int spawnerIndex) {
		// The difficulty is split across the paths: diff 0.7 with two paths gives 0.35 each.
		// scenePathData is not serialized, so it must be assigned before the first call.
		return Calculator.GenerateGroupWithDiff(diff / scenePathData.pathData.Length, gameStructure, scenePathData.pathData[spawnerIndex], monsters, PlayerProgressInstance.instance.data.episodeReached, PlayerProgressInstance.instance.data.levelReached);
	}
	
	void OnDestroy ()
	{
		isSurvivalMode = false;
	}
	
}
