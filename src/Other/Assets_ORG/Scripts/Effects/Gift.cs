/*
 * Abstract gift whose OpenGift fires the GoToOpen trigger and calls the subclass's Open at most
 * once, guarded by opened.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Effects/Gift")]
public abstract class Gift : Effect {

	private bool opened;

	public abstract void Open();
	public abstract bool IsAvailable();

	private void OpenGift() {
		if (opened)
			return;

		opened = true;

		GetComponent<Animator>().SetTrigger("GoToOpen");
		Open();
	}
}
