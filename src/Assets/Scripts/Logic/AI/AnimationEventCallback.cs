/*
 * Method marker attribute with no members; nothing shown reads it.
 */
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Method)]
public sealed class AnimationEventCallback : System.Attribute {

}
