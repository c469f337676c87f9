/*
 * Jitters the camera around the position it had at Start for shakingTime seconds after each shake
 * request, with offset size shakingScale times the request's scale.
 */
using UnityEngine;
using System.Collections;

namespace CameraEffects {
	[RequireComponent(typeof(Camera))]
	[RequireComponent(typeof(ScreenShakeListener))]
	[AddComponentMenu("Scripts/Camera/Shake")]
	public class Shake : MonoBehaviour {
    [Tooltip("Shaking time in seconds.")]
    public float shakingTime = 0.2f;
    [Tooltip("Shaking magnitude factor for Unit Sphere randomization.")]
    public float shakingScale = 0.2f;
    private float eventScale = 0.0f;

		private Vector3 basePosition;
		private bool shakeEnabled;

		void Start () {
			basePosition = transform.position;
		}

		public void OnScreenShake(float scaleEvent) {
			eventScale = scaleEvent;
			StartCoroutine(ShakeCoroutine());
		}

		IEnumerator ShakeCoroutine() {
			shakeEnabled = true;
      yield return new WaitForSeconds(shakingTime);
			shakeEnabled = false;
			yield return 0;
		}

    void Update () {
			if (shakeEnabled && !PauseGame.IsPaused()) {
				Vector3 rand = Random.insideUnitSphere;
				// E.g. default scale 0.2 and event 0.2 give offsets within 0.04 units each frame.
				rand *= shakingScale * eventScale;
				transform.position = basePosition + rand;
			} else {
				// Pausing or the end of the shake snaps the camera back to its base position.
				transform.position = basePosition;
			}
    }
  }
}
