// Host-side first scene of the game, built in code the way the Unity scene holds it: IntroManager, which sends a
// first start to level 1 (whose LevelIntro is the intro) and later starts to the level map, and the objects the
// game keeps across scenes (the store binder and the achievements). Register makes every scene of the game.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

public static class IntroScene
{
	public const string Name = "Intro";

	/// <summary>Makes the game's assets and registers every scene, as the Unity build holds them.</summary>
	public static LevelAssets Register()
	{
		LevelAssets a = LevelScene.Register();
		MapScene.Register(a);
		ViewerScene.Register(a);
		Host.RegisterScene(Name, () => Scene(a));
		return a;
	}

	static void Scene(LevelAssets a)
	{
		new GameObject("EventSystem", typeof(EventSystem));
		new GameObject("Localization", typeof(LocalizationManager)).GetComponent<LocalizationManager>().languageData = a.languages;
		var sceneManager = new GameObject("SceneManager", typeof(global::SceneManager)).GetComponent<global::SceneManager>();
		sceneManager.loadingMessage = Str("Strings/Loading");
		new GameObject("StoreBinder", typeof(StoreBinder)).GetComponent<StoreBinder>().products = a.products;
		GameObject achievements = new GameObject("Achievements", typeof(AchievementManager), typeof(AchievementReporterListener));
		achievements.GetComponent<AchievementManager>().achievementData = new[] { a.killer };

		IntroManager intro = new GameObject("IntroManager", typeof(IntroManager)).GetComponent<IntroManager>();
		UnityAction firstLevel = () => {
			PlayerProgressInstance.instance.currentEpisode = 1;
			PlayerProgressInstance.instance.currentLevel = 1;
			sceneManager.LoadLevel(LevelScene.Name);
		};
		intro.proceedToIntro.AddListener(firstLevel);
		intro.proceedToFirstLevel.AddListener(firstLevel);
		intro.proceedToMainMenu.AddListener(() => sceneManager.LoadScene(MapScene.Name));

		GameObject canvas = new GameObject("Canvas", typeof(Canvas));
		UI(canvas, "Intro", new Vector2(Screen.width / 2, 300), new Vector2(160, 50), typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(intro.ProceedToComics);
		UI(canvas, "Play", new Vector2(Screen.width / 2, 200), new Vector2(160, 50), typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(intro.ProceedToGame);
	}
}
