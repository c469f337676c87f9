using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh host, save folder and game statics, as a restarted game would.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string saveFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "defence-tests-" + Guid.NewGuid());
	protected LevelAssets assets;

	protected GameTest()
	{
		Host.Reset();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveFolder);
		RestartGame();
		UnityEngine.Random.InitState(1);
	}

	/// <summary>Forgets the loaded progress and event listeners, as quitting the game does.</summary>
	protected static void RestartGame()
	{
		SetStatic(typeof(PlayerProgressInstance), "progressInstance", null);
		SetStatic(typeof(EventManager), "eventManagerInstance", null);
	}

	static void SetStatic(Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
	}

	protected static PlayerProgressInstance Progress { get { return PlayerProgressInstance.instance; } }

	/// <summary>Loads the example's level 1 scene and closes its intro screen.</summary>
	protected void LoadLevel()
	{
		assets = LevelScene.Register();
		Progress.currentEpisode = 1;
		Progress.currentLevel = 1;
		Host.LoadScene(LevelScene.Name);
		Host.Step();
		Find<Menu>(m => m.name.StartsWith("IntroScreen")).closeBtn.onClick.Invoke();
	}

	protected static T Find<T>(Func<T, bool> match = null) where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(match ?? (x => true));
	}

	protected static void Until(Func<bool> condition, float maxSeconds = 60f)
	{
		for (float t = 0; t < maxSeconds && !condition(); t += 1f / 60f) Host.Step();
		Assert.True(condition(), "condition not reached in " + maxSeconds + " s");
	}

	/// <summary>Taps the screen point of a world position for one frame, as a player does with the mouse.</summary>
	protected static void Tap(Vector3 world)
	{
		Input.SetMouse(Camera.main.WorldToScreenPoint(world), true);
		Host.Step();
		Input.SetMouse(Input.mousePosition, false);
		Host.Step();
	}

	public void Dispose()
	{
		Host.Reset();
		if (Directory.Exists(saveFolder)) Directory.Delete(saveFolder, true);
	}
}
