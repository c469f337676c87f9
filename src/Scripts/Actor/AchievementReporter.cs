/*
 * When its object is destroyed, raises a report event for each listed achievement not yet
 * completed.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Actor/Achievement Reporter")]
public class AchievementReporter : MonoBehaviour{
	public AchievementData[] onDead;

	public AchievementReporter() { }

	void OnDestroy() {
		foreach (AchievementData d in onDead) {
			if (!d.completed) {
				EventManager.instance.RaiseEvent(new ReportAchievementEvent(d));
			}
		}
	}
}
