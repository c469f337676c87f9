/*
 * Achievement asset holding its id, the report count that completes it, and unsaved runtime
 * progress.
 */
using UnityEngine;

public class AchievementData : ScriptableObject {
	public string id;
	public int reportCount;

	[System.NonSerialized]
	public double currenProgress = 0;
	[System.NonSerialized]
	public bool completed = false;

	public AchievementData() {
	}
}
