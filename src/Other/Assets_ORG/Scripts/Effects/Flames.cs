/*
 * Effect subclass adding nothing beyond completion-triggered self-destruction.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Effects/Flames")]
public class Flames : Effect {
        
}
