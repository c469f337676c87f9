/*
 * A marker component with no code that only makes sure a BoxCollider is present.
 */
using UnityEngine;

[AddComponentMenu(
        "Scripts/Scene/Zones/Explosive")]
[RequireComponent(typeof(BoxCollider))]
public class ZoneExplosive : MonoBehaviour
{
}
