/*
 * Serializable record of a scene's name, starting level number and path data.
 */
using System;

[Serializable]
public class SceneStructure
{
    public string sceneName;
    public int levelStart;
    public Balance.ScenePathData pathInScene;
}
