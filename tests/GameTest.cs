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
	/// <summary>
	/// A new folder per test, so save files written by one test are never read by the next.
	/// </summary>
	protected readonly string saveFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "defence-tests-" + Guid.NewGuid());
	protected LevelAssets assets;

	protected GameTest()
	{
		Host.Reset();
		// Set before RestartGame, so progress loaded later comes from this test's own folder,
		// which Dispose deletes.
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveFolder);
		RestartGame();
		// A fixed seed makes gift times, group sizes and other random choices repeat from run to
		// run.
		UnityEngine.Random.InitState(1);
	}

	/// <summary>Forgets the loaded progress, event listeners and spawns in progress, as quitting the game does.</summary>
	protected static void RestartGame()
	{
		// Cleared singletons are rebuilt on next use, so no progress or listener carries over from
		// an earlier test.
		SetStatic(typeof(PlayerProgressInstance), "progressInstance", null);
		SetStatic(typeof(EventManager), "eventManagerInstance", null);
		// Otherwise a test that ended mid-spawn would leave the next one seeing a spawn in
		// progress.
		SetStatic(typeof(MonsterSpawner), "spawnersInProgress", 0);
	}

	static void SetStatic(Type type, string field, object value)
	{
		// GetField gives null for a renamed field, so SetValue then throws and every test fails in
		// its constructor.
		type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
	}

	protected static PlayerProgressInstance Progress { get { return PlayerProgressInstance.instance; } }

	/// <summary>Registers the start's scenes and loads the game's first scene, as the game starts.</summary>
	protected void StartGame()
	{
		assets = IntroScene.Register();
		Host.LoadScene(IntroScene.Name);
		Host.Step();
	}

	/// <summary>Loads the start's level scene with a level's data and closes its intro screen.</summary>
	protected void LoadLevel(int level = 1)
	{
		StartGame();
		Progress.currentEpisode = 1;
		Progress.currentLevel = level;
		Host.LoadScene(LevelScene.Name);
		Host.Step();
		Find<Menu>(m => m.name.StartsWith("IntroScreen")).closeBtn.onClick.Invoke();
	}

	/// <summary>Loads the level map with the given level reached.</summary>
	protected void LoadMap(int levelReached = 1)
	{
		StartGame();
		Progress.data.levelReached = levelReached;
		Host.LoadScene(MapScene.Name);
		Host.Step();
	}

	/// <summary>Loads a level without its waves, victory check and gifts (unless kept): a field to place monsters on.</summary>
	protected void LoadArena(int level = 1, bool keepGifts = false)
	{
		StartGame();
		Progress.currentLevel = level;
		Host.LoadScene(LevelScene.Name);
		// Emptied and destroyed before the first Step, so no wave, victory check or gift runs even
		// once.
		Find<GroupContainer>().groups = new MonsterGroup[0];
		UnityEngine.Object.DestroyImmediate(Find<VictoryManager>());
		if (!keepGifts) UnityEngine.Object.DestroyImmediate(Find<GiftManager>());
		Host.Step();
		Find<Menu>(m => m.name.StartsWith("IntroScreen")).closeBtn.onClick.Invoke();
	}

	/// <summary>Puts a monster on a path of the scene at a progress, as the spawners do.</summary>
	protected static Monster Spawn(Monster prefab, string path, float progress)
	{
		Path p = Find<Path>(x => x.name == path);
		GameObject go = UnityEngine.Object.Instantiate(prefab.gameObject, p.GetPos(progress), Quaternion.identity);
		MonsterSpawner.SetupEntityOnPath(go, p, Vector3.zero, progress);
		return go.GetComponent<Monster>();
	}

	/// <summary>A monster standing at a point (it has no path to walk).</summary>
	protected static Monster Stand(Monster prefab, Vector3 position, float health = 30)
	{
		Monster m = UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity);
		m.GetComponent<Health>().health = m.GetComponent<Health>().maxHealth = health;
		return m;
	}

	protected static State StateOf(Component c) { return c.GetComponent<StateMachine>().currentState; }

	protected static T Find<T>(Func<T, bool> match = null) where T : UnityEngine.Object
	{
		// A null match takes the first object of the type.
		return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(match ?? (x => true));
	}

	protected static void Until(Func<bool> condition, float maxSeconds = 60f)
	{
		// Each step is one 1/60 s frame, so 2 seconds allow at most 120 steps; the condition is
		// checked once more after the loop so a timeout fails with a message.
		for (float t = 0; t < maxSeconds && !condition(); t += 1f / 60f) Host.Step();
		Assert.True(condition(), "condition not reached in " + maxSeconds + " s");
	}

	/// <summary>Taps the screen point of a world position for one frame, as a player does with the mouse.</summary>
	protected static void Tap(Vector3 world)
	{
		Input.SetMouse(Camera.main.WorldToScreenPoint(world), true);
		Host.Step();
		// Released at the same point on the next frame, so the input reads as one press and
		// release with no drag.
		Input.SetMouse(Input.mousePosition, false);
		Host.Step();
	}

	public void Dispose()
	{
		// Copied before Reset clears the log, and asserted last so the folder is still deleted
		// when errors fail the test.
		string[] errors = Host.errors.ToArray();
		Host.Reset();
		if (Directory.Exists(saveFolder)) Directory.Delete(saveFolder, true);
		Assert.True(errors.Length == 0, "errors logged: " + string.Join("\n", errors));
	}
}
