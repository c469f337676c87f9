/*
 * On Start raises a screen shake at the default scale of 1 and a screen flash in flashColor.
 */
using UnityEngine;

[AddComponentMenu("Scripts/EventSystem/Explosion Event Raiser")]
public class ExplosionEventRaiser : MonoBehaviour {

	public Color flashColor;

	// Use this for initialization
	void Start () {
		EventManager.instance.RaiseEvent(new ScreenShakeEvent());
		EventManager.instance.RaiseEvent(new ScreenFlashEvent(flashColor));
	}

}
