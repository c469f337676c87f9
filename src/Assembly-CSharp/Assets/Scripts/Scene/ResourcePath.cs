using UnityEngine;

/// <summary>
/// Paths of the level prefabs loaded with Resources.
/// </summary>
public static class ResourcePath
{
	public static string LevelDataPrefabName(int episode, int level)
	{
		return "Episode" + episode + "/Level" + level + "/LevelData";
	}

	public static string LevelIntroPrefabName(int episode, int level)
	{
		return "Episode" + episode + "/Level" + level + "/LevelIntro";
	}
}
