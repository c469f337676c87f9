/*
 * Checks each frame whether the level has ended. Defeat comes when the player's health is gone.
 * Victory needs every enabled spawner finished, no Monster or Coin objects left, and the
 * level-reached listener done presenting unlocked items. Either outcome raises LevelCompletedEvent
 * plus an analytics event and sets sceneCompleted, which stops further checks. Level start and end
 * events are raised on Start and OnDestroy.
 */
using UnityEngine;

/// <summary>
/// Victory manager checks health and kill monsters to detect victory or defeat.
/// </summary>
[AddComponentMenu(
        "Scripts/Scene/Victory Manager")]
public class VictoryManager : MonoBehaviour
{
	private Collider defeatZone;
	private MonsterSpawner[] spawnersInScene;
	private Health playerHealth;
	
	[System.NonSerialized]
	public bool sceneCompleted;
	
	private void ExitToLevelMenu(bool victory)
	{
		sceneCompleted = true;
		EventManager.instance.RaiseEvent(new LevelCompletedEvent(victory));
		if (victory) {
			AnalyticsHelper.LevelVictoryUAE(PlayerProgressInstance.instance.currentEpisode, PlayerProgressInstance.instance.currentLevel);
		} else {
			AnalyticsHelper.LevelDefeatUAE(PlayerProgressInstance.instance.currentEpisode, PlayerProgressInstance.instance.currentLevel);
		}
	}
	
	private void ShowPotionMenu()
	{

	}
	
	private void Start()
	{	
		spawnersInScene = FindObjectsOfType<MonsterSpawner>();
		var player = FindObjectOfType<Player>();
		playerHealth = player.GetComponent<Health>();
		EventManager.instance.RaiseEvent(new LevelStartEvent());
	}
	
	void OnDestroy ()
	{
		EventManager.instance.RaiseEvent(new LevelEndEvent());
	}
	
	private void Update()
	{
		// After an outcome is reported, nothing more is checked, so the completion event fires
		// only once.
		if (sceneCompleted) return;
		
		// Defeat.
		if (!playerHealth.IsAlive()) {
			ExitToLevelMenu(false);
			return;
		}
		
		// Victory. Player is still alive.
		// Check that all spawners has completed their levels.
		bool spawnersCompleted = true;
		foreach (var spawner in spawnersInScene) {
			// Disabled spawners do not hold up victory.
			if (spawner.enabled && !spawner.Completed()) {
				spawnersCompleted = false;
				break;
			}
		}
		if (!spawnersCompleted) {
			return;
		}
		// Check that all monsters has been killed.
		Monster[] monsters = FindObjectsOfType<Monster>();
		if (monsters.Length > 0) {
			return;
		}
		// Coins left on the ground also block victory, so they must be picked up first.
		Coin[] coins = FindObjectsOfType<Coin>();
		if (coins.Length > 0) {
			return;
		}
		
		PlayerProgressInstance.instance.OnLevelCompleted();
		
		LevelReachedEventListener eventLis = FindObjectOfType<LevelReachedEventListener>();
		// Victory is held back until the listener reports that the unlocked items have been shown;
		// this check repeats on later frames.
		if (!eventLis.UnlockedItemsPResented()) return; 
		
		ExitToLevelMenu(true);
	}
}
