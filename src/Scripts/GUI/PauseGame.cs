using UnityEngine;

/// <summary>
/// Pauses the game by stopping the scaled time.
/// </summary>
public static class PauseGame
{
	public static void SetPause( bool pause )
	{
		Time.timeScale = pause ? 0f : 1f;
	}

	public static bool IsPaused()
	{
		return Time.timeScale == 0f;
	}
}
