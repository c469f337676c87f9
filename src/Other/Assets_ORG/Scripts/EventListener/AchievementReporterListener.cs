/*
 * Forwards each ReportAchievementEvent's data as an OnReportAchievement message to this object and
 * its children.
 */
using UnityEngine;

[AddComponentMenu("Scripts/EventListener/AchievementReporter")]
public class AchievementReporterListener : EventListener<ReportAchievementEvent> {
	public override void OnEvent(ReportAchievementEvent e) {
		BroadcastMessage("OnReportAchievement", e.data);
	}
}
