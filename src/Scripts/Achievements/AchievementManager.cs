/*
 * Persistent object that authenticates the local user with the social platform, then loads the
 * player's achievements. It copies their progress and completion into the matching AchievementData
 * assets by id. Progress reports are ignored until authentication succeeds.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

[AddComponentMenu("Scripts/Achievements/Achievement Manager")]
public class AchievementManager : MonoBehaviour{
	public AchievementData[] achievementData;

	private IAchievement[] iachievements;
	private bool initialized = false;


	public AchievementManager() { }


	void Awake() {
		DontDestroyOnLoad(gameObject);
	}

	void Start() {
		Social.localUser.Authenticate(ProcessAuthentication);
	}


	void ProcessAuthentication(bool success) {
		initialized = success;
		if (initialized) {
			Social.LoadAchievements(ProcessLoadedAchievements);
		}
	}

	void ProcessLoadedAchievements(IAchievement[] achievements) {
		iachievements = achievements;

		foreach (IAchievement a in achievements) {
			foreach (AchievementData d in achievementData) {
				if (a.id == d.id) {
					d.currenProgress = a.percentCompleted;
					d.completed = a.completed;
					break;
				}
			}
		}
	}

	private void OnReportAchievement(AchievementData data) {
		if (!initialized) {
			return;
		}

		// Each report adds an equal share, e.g. reportCount 3 gives about 33.33 per report; if the
		// remainder to 100 is under half a share, progress snaps to 100 so rounding cannot leave
		// it at 99.99.
		double percent = 100.0f / data.reportCount;
		data.currenProgress = Mathf.Clamp((float)(data.currenProgress + percent), 0, 100);
		if (100.0f - data.currenProgress < percent / 2) {
			data.currenProgress = 100;
		}

		Social.ReportProgress(data.id, data.currenProgress, ReportAchievementCallback);

		if (Mathf.Abs(100.0f - (float)data.currenProgress) < float.Epsilon) {
			data.completed = true;
		}

		if (data.completed) {
			GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
		}
	}

	void ReportAchievementCallback(bool result) {
	}
}
