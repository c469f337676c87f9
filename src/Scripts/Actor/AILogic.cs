/*
 * Empty marker component that also forces a Rigidbody onto its object.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Actor/AILogic")]
[RequireComponent(typeof(Rigidbody))]
public class AILogic : MonoBehaviour {

	public AILogic() {
	}
}
