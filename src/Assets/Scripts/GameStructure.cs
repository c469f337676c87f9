using UnityEngine;

/// <summary>
/// The game's episodes: their monsters and the scenes that hold their levels.
/// </summary>
public class GameStructure : ScriptableObject
{
    public EpisodeStructure[] episodes;
}
