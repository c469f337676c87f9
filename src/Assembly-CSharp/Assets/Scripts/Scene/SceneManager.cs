/*
 * Wraps Unity scene loading in three public methods. Each one sets a flag and then loads a scene
 * by name. Once the flag is set, OnGUI covers the whole screen with a box showing a localized
 * loading message.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Scene/Scene Manager")]
public class SceneManager : MonoBehaviour
{	
	public LocalizedStringId loadingMessage;
	private string loadingStr;
	
	private bool loading;
	
	/// <summary>
	/// Loads the scene.
	/// </summary>
	/// <param name="name">Name.</param>
	public void LoadScene(string name)
	{
		loading = true;
		UnityEngine.SceneManagement.SceneManager.LoadScene(name);
	}
	
	/// <summary>
	/// Loads the level.
	/// </summary>
	/// <param name="name">Name.</param>
	public void LoadLevel(string name)
	{
		loading = true;
        UnityEngine.SceneManagement.SceneManager.LoadScene(name);
    }
	

	public void LoadLevelSurvivalMode(string name)
	{
		loading = true;
		UnityEngine.SceneManagement.SceneManager.LoadScene(name);
	}
	
	
	void Awake ()
	{
		// The message is resolved once here, not on every GUI pass.
		loadingStr = loadingMessage.GetString();
	}
	
	
	void OnGUI()
	{
		// The shown code never sets loading back to false, so the box stays up until this object
		// goes away with the scene.
		if (loading) {
			var style = new GUIStyle(GUI.skin.box);
			style.alignment = TextAnchor.LowerCenter;
			style.fontSize = 24;
			style.fontStyle = FontStyle.Bold;
			style.normal.textColor = Color.white;
			GUI.Box(new Rect(0f, 0f, Screen.width, Screen.height), loadingStr, style);
		}
	}

}
