/*
 * Each frame moves this UI element to root's screen position on the main camera. It stays put
 * while root is null.
 */
using UnityEngine;

[AddComponentMenu("Scripts/GUI/UIOverSceneObject")]
public class UIOverSceneObject : MonoBehaviour {

	public Transform root;

	// Update is called once per frame
	void Update () 
	{
		if (root != null)
		{
			Vector3 rootPosition = Camera.main.WorldToScreenPoint(root.position);
			// The z of the screen point is the camera distance.
			transform.position = rootPosition;
		}
	}
}
