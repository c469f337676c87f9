/*
 * On each footstep animation event, raises a small screen shake event of strength 0.2.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Actor/EarthShaker")]
public class EarthShaker : MonoBehaviour {

	public EarthShaker() {
	}
	
  [AnimationEventCallback]
  public void OnFootstep() {
    EventManager.instance.RaiseEvent(new ScreenShakeEvent(0.2f));
  }
}
