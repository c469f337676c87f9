// The start: plays the host's part for one level. It builds and loads the level's scene, steps frames
// and taps the nearest monster on screen as a player would, printing what the game does until the level ends.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		if (Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") == null)
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "DefenceExample"));
		Console.WriteLine("Save folder: " + Application.persistentDataPath);
		UnityEngine.Random.InitState(args.Length > 0 ? int.Parse(args[0]) : 7);

		LevelScene.Register();
		PlayerProgressInstance progress = PlayerProgressInstance.instance;
		Console.WriteLine("Progress: episode " + progress.data.episodeReached + ", level " + progress.data.levelReached + ", money " + progress.data.money);
		progress.currentEpisode = 1;
		progress.currentLevel = 1;

		Host.LoadScene(LevelScene.Name);
		int kills = 0;
		bool? victory = null;
		EventManager.instance.AddListener<MonsterKilledEvent>(e => { if (e.state == MonsterKilledState.Dead) Console.WriteLine("  kill #" + ++kills); });
		EventManager.instance.AddListener<WaveClearedEvent>(e => Console.WriteLine("  wave cleared"));
		EventManager.instance.AddListener<LevelRechedEvent>(e => Console.WriteLine("Level reached: episode " + e.episode + ", level " + e.level + " completed"));
		EventManager.instance.AddListener<LevelCompletedEvent>(e => victory = e.victory);

		SpawningManager spawning = UnityEngine.Object.FindObjectOfType<SpawningManager>();
		Health player = UnityEngine.Object.FindObjectOfType<Player>().GetComponent<Health>();
		int wave = -1, money = -1;
		float health = -1;
		for (int frame = 0; frame < 60 * 600 && victory == null; frame++) {
			Menu intro = UnityEngine.Object.FindObjectsOfType<Menu>().FirstOrDefault(m => m.name.StartsWith("IntroScreen"));
			if (intro != null && frame == 30) {
				Console.WriteLine("Intro shown; the player closes it");
				intro.closeBtn.onClick.Invoke();
			}
			Menus.ItemInfoMenu info = UnityEngine.Object.FindObjectOfType<Menus.ItemInfoMenu>();
			if (info != null) {
				Console.WriteLine("Unlocked item presented: " + info.itemName.text + "; the player closes it");
				info.closeBtn.onClick.Invoke();
			}
			TapNearestMonster(frame);
			Host.Step();
			if (spawning.currentWave != wave) Console.WriteLine("Wave " + (wave = spawning.currentWave) + "/" + spawning.waveCount);
			if (progress.data.money != money) Console.WriteLine("  money " + (money = progress.data.money));
			if (player.health != health) Console.WriteLine("  player health " + (health = player.health));
		}
		for (int frame = 0; frame < 10; frame++) Host.Step();

		Console.WriteLine(victory == true ? "Victory!" : victory == false ? "Defeat." : "The level did not end.");
		PlayerProgressData saved = Serializer.SaveExists() ? Serializer.Load() : new PlayerProgressData();
		Console.WriteLine("Saved progress: episode " + saved.episodeReached + ", level " + saved.levelReached + ", money " + saved.money + ", skin " + saved.skinId);
		foreach (string error in Host.errors.Distinct()) Console.WriteLine("Error logged: " + error);
		return victory == null ? 1 : 0;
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
}
