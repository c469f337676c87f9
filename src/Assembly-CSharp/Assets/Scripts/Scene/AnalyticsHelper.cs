/*
 * Reports level victories, defeats and item upgrades to Unity Analytics as named custom events,
 * each carrying the episode and level numbers or the item and its new level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Sends the game's analytics events.
/// </summary>
public static class AnalyticsHelper
{
	public static void LevelVictoryUAE(int episode, int level)
	{
		Analytics.CustomEvent("LevelVictory", new Dictionary<string, object> { { "episode", episode }, { "level", level } });
	}

	public static void LevelDefeatUAE(int episode, int level)
	{
		Analytics.CustomEvent("LevelDefeat", new Dictionary<string, object> { { "episode", episode }, { "level", level } });
	}

	public static void ItemUpgradeUAE(Item item, int level)
	{
		// The item goes by its object name, not by a reference.
		Analytics.CustomEvent("ItemUpgrade", new Dictionary<string, object> { { "item", item.name }, { "level", level } });
	}
}
