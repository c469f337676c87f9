/*
 * Empty marker component that carries no data or behaviour.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Actor/Trooper")]
public class Trooper : MonoBehaviour {
	public Trooper() {}
}
