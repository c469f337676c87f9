/*
 * Abstract base for components that compute a position from start, end and progress t.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Effects/Utils/Basic Mover")]
public abstract class ObjectMover : MonoBehaviour {

	public abstract Vector3 NextPosition(Vector3 start, Vector3 end, float t);
	

}
