/*
 * Component that only stores an average velocity value for other code.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Actor/Data")]
public class Data : MonoBehaviour {
  public float averageVelocity;

	public Data() {
	}
}
