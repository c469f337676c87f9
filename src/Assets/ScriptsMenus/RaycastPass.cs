/*
 * Rejects every UI raycast, so pointer events pass through this graphic.
 */
using UnityEngine;

[AddComponentMenu("Scripts/GUI/Raycast Pass")]
public class RaycastPass : MonoBehaviour, ICanvasRaycastFilter {
	public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
	{
		return false;
	}
}
