/*
 * MonoBehaviour with no fields or behavior of its own.
 */
using UnityEngine;


[AddComponentMenu("Scripts/Effects/Flames")]
public class FlamesEnviro : MonoBehaviour {
    
}
