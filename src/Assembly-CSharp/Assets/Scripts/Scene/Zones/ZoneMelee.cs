/*
 * When a collider carrying a Monster enters this trigger, sends OnEnterMeleeZone to that object
 * and its children; the message needs no receiver.
 */
using UnityEngine;

/// <summary>
/// Zone melee changes Monster's behavior.
/// </summary>
[AddComponentMenu(
        "Scripts/Scene/Zones/Melee")]
[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(Rigidbody))]
public class ZoneMelee : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if (other.GetComponent<Monster>() != null) {
			other.gameObject.BroadcastMessage("OnEnterMeleeZone", SendMessageOptions.DontRequireReceiver);
		}
	}
}
