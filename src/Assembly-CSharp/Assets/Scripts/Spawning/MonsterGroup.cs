using UnityEngine;

/// <summary>
/// MonsterType is a monster & number of this monster.
/// </summary>
[System.Serializable]
public class MonsterType
{
    /// <summary>
    /// Monster prefab.
    /// </summary>
    [Tooltip("Monster prefab.")]
    public Monster entity;
	
    /// <summary>
    /// Number of monsters from this type.
    /// </summary>
    [Tooltip("Number of monsters from this type.")]
    public int count;
}

/// <summary>
/// Monster group is: Types of monsters & Time between monster spawning & index of Wave.
/// Alll monster groups must be setted from GroupContainer / MonsterSpawner.
/// </summary>
[System.Serializable]
public class MonsterGroup
{
    /// <summary>
    /// Group of monsters that are part of the Monster Group.
    /// </summary>
    [Tooltip("Group of monsters that are part of the Monster Group.")]
    public MonsterType[] monsters;
	
    /// <summary>
    /// Time interval between individaual monster spawning in the Group.
    /// </summary>
    [Tooltip("Time interval between individaual monster spawning in the Group.")]
    public float monsterSpawnInterval;
	
    /// <summary>
    /// Indx of the wave that contains the monster group.
    /// </summary>
    [Tooltip("Indx of the wave that contains the monster group.")]
    public int waveIndex;
}
