/*
 * Serializable record of one episode's monsters and scene structures.
 */
using System;

[Serializable]
public class EpisodeStructure
{
    public Monster[] monsters;
    public SceneStructure[] scenes;
}
