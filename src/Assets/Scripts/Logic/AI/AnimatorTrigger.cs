/*
 * Class attribute that names an animator trigger; AllowMultiple lets one class list several.
 */
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
public sealed class AnimatorTrigger : System.Attribute {
	public string name;

	public AnimatorTrigger(string name) {
		this.name = name;
	}
}
