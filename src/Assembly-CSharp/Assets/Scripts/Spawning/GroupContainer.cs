using UnityEngine;

/// <summary>
/// Wave container.
/// Stores waves data, all monster groups in all scene.
/// On game start MonsterSpawners parses this container & sets the groups.
/// </summary>
[AddComponentMenu(
        "Scripts/Spawning/Wave Container")]
public class GroupContainer : MonoBehaviour
{
	/// <summary>
	/// All groups in scene.
	/// </summary>
	public MonsterGroup[] groups;
}
