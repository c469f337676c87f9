// The start: plays the host's part for the whole game and a scripted player. It registers the game's scenes, loads
// the first one and proceeds as a player would: a first start goes to level 1, a later start to the level map; in a
// level it taps the nearest monster until the level ends and presses the level menu's button back to the map; on the
// map it taps the current milestone, until the last level is won or the energy runs out. It prints what the game does.
using System;
using System.Linq;
using Menus;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const int LastLevel = 3;

	public static int Main(string[] args)
	{
		if (Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") == null)
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "DefenceExample"));
		Console.WriteLine("Save folder: " + Application.persistentDataPath);
		UnityEngine.Random.InitState(args.Length > 0 ? int.Parse(args[0]) : 7);

		IntroScene.Register();
		Host.LoadScene(IntroScene.Name);
		Host.Step();
		Console.WriteLine(Serializer.SaveExists() ? "A saved game: the player presses Play" : "First start: the player presses Play");
		UnityEngine.Object.FindObjectOfType<IntroManager>().ProceedToGame();
		Host.Step();

		for (int scenes = 0; scenes < 20; scenes++) {
			if (Host.loadedScene == LevelScene.Name) {
				PlayLevel();
			} else if (Host.loadedScene != MapScene.Name || !PlayFromMap()) {
				break;
			}
		}

		PlayerProgressData saved = Serializer.SaveExists() ? Serializer.Load() : new PlayerProgressData();
		Console.WriteLine("Saved progress: episode " + saved.episodeReached + ", level " + saved.levelReached + ", money " + saved.money + ", skin " + saved.skinId);
		foreach (string error in Host.errors.Distinct()) Console.WriteLine("Error logged: " + error);
		Console.WriteLine("Ended on the scene " + Host.loadedScene);
		return Host.loadedScene == MapScene.Name && Host.errors.Count == 0 ? 0 : 1;
	}

	/// <summary>Prints the milestones and taps the current one; false when the game is won or no energy is left.</summary>
	static bool PlayFromMap()
	{
		Host.Run(0.5f);
		PlayerProgressInstance progress = PlayerProgressInstance.instance;
		Energy energy = UnityEngine.Object.FindObjectOfType<Energy>();
		Console.WriteLine("Level map: energy " + energy.energy + "/" + energy.maxEnergy + ", money " + progress.data.money);
		LevelMilestone current = null;
		foreach (LevelMilestone m in UnityEngine.Object.FindObjectsOfType<LevelMilestone>().OrderBy(m => m.levelIndex)) {
			bool isCurrent = m.levelIndex == progress.data.levelReached;
			Console.WriteLine("  level " + m.levelIndex + ": " + (isCurrent ? "current" : m.enabled ? "unlocked" : "locked"));
			if (isCurrent) current = m;
		}
		if (current == null) {
			Console.WriteLine("The last level is won.");
			return false;
		}

		Console.WriteLine("The player taps level " + current.levelIndex);
		Tap(Camera.main.WorldToScreenPoint(current.transform.position));
		for (int frame = 0; frame < 120 && Host.loadedScene == MapScene.Name; frame++) Host.Step();
		EnergyInfo info = UnityEngine.Object.FindObjectOfType<EnergyInfo>();
		if (info != null) {
			Host.Step();
			Console.WriteLine("No energy left: refill in " + info.countdown.text + ", or now for " + info.energyCmp.refillPrice + " money");
			return false;
		}
		return true;
	}

	/// <summary>Plays a level until it ends, then presses the level menu's button.</summary>
	static void PlayLevel()
	{
		PlayerProgressInstance progress = PlayerProgressInstance.instance;
		Console.WriteLine("Level " + progress.currentLevel + (SurvivalMode.isSurvivalMode ? " (survival)" : ""));
		int kills = 0;
		bool? victory = null;
		EventManager.instance.AddListener<MonsterKilledEvent>(e => { if (e.state == MonsterKilledState.Dead) kills++; });
		EventManager.instance.AddListener<WaveClearedEvent>(e => Console.WriteLine("  wave cleared"));
		EventManager.instance.AddListener<LevelRechedEvent>(e => Console.WriteLine("  level reached: episode " + e.episode + ", level " + e.level + " completed"));
		EventManager.instance.AddListener<LevelCompletedEvent>(e => victory = e.victory);

		SpawningManager spawning = UnityEngine.Object.FindObjectOfType<SpawningManager>();
		Health player = UnityEngine.Object.FindObjectOfType<Player>().GetComponent<Health>();
		int wave = -1, money = -1;
		float health = -1;
		for (int frame = 0; frame < 60 * 600 && victory == null; frame++) {
			Menu intro = UnityEngine.Object.FindObjectsOfType<Menu>().FirstOrDefault(m => m.name.StartsWith("IntroScreen"));
			if (intro != null && frame > 30) {
				Console.WriteLine("  intro shown; the player closes it");
				intro.closeBtn.onClick.Invoke();
			}
			ItemInfoMenu info = UnityEngine.Object.FindObjectOfType<ItemInfoMenu>();
			if (info != null) {
				Console.WriteLine("  unlocked item presented: " + info.itemName.text + "; the player closes it");
				info.closeBtn.onClick.Invoke();
			}
			TapNearestMonster(frame);
			Host.Step();
			if (spawning.currentWave != wave) Console.WriteLine("  wave " + (wave = spawning.currentWave) + "/" + spawning.waveCount);
			if (progress.data.money != money) Console.WriteLine("  money " + (money = progress.data.money));
			if (player.health != health) Console.WriteLine("  player health " + (health = player.health));
		}
		Console.WriteLine("  " + kills + " kills; " + (victory == true ? "victory!" : victory == false ? "defeat." : "the level did not end."));
		LevelCompleted completed = null;
		for (int frame = 0; frame < 60 * 10 && completed == null; frame++) {
			Host.Step();
			completed = UnityEngine.Object.FindObjectOfType<LevelCompleted>();
		}
		if (completed == null) return;
		Console.WriteLine("  level menu: money " + completed.money.text + "; the player presses its button");
		completed.ProceedToMenu();
		Host.Step();
	}

	/// <summary>Taps (mouse) the screen point of the nearest living monster a few times a second.</summary>
	static void TapNearestMonster(int frame)
	{
		Monster target = UnityEngine.Object.FindObjectsOfType<Monster>()
			.Where(m => m.GetComponent<Health>().IsAlive() && m.transform.position.z < 30)
			.OrderBy(m => m.transform.position.z).FirstOrDefault();
		bool tap = target != null && frame % 15 == 0;
		Vector3 point = tap ? Camera.main.WorldToScreenPoint(target.transform.position + Vector3.up) : Input.mousePosition;
		Input.SetMouse(point, tap);
	}

	/// <summary>The event system's part of a tap on the screen: the button under the point is clicked.</summary>
	static void Tap(Vector3 point)
	{
		Button button = UnityEngine.Object.FindObjectsOfType<Button>()
			.FirstOrDefault(b => b.interactable && b.GetComponent<RectTransform>() && RectTransformUtility.RectangleContainsScreenPoint(b.GetComponent<RectTransform>(), point));
		if (button != null) button.onClick.Invoke();
	}
}
