/*
 * On Awake, ensures the main camera has the shake, screen flash and zoom components, adding only
 * those missing and giving the flash its shader.
 */
using UnityEngine;

namespace CameraEffects {
	[AddComponentMenu("Scripts/Camera/Setup")]
	public class Setup : MonoBehaviour{
		public Shader screenFlashShader;

		public Setup() {
		}

		void Awake() {
			if (Camera.main) {
				if (Camera.main.GetComponent<Shake>() == null) {
					Camera.main.gameObject.AddComponent<Shake>();
				}
				// An existing ScreenFlash keeps its own shader.
				if (Camera.main.GetComponent<ScreenFlash>() == null) {
					ScreenFlash scrFlash = Camera.main.gameObject.AddComponent<ScreenFlash>();
					scrFlash.shader = screenFlashShader;
				}
				if (Camera.main.GetComponent<ZoomManager>() == null) {
					Camera.main.gameObject.AddComponent<ZoomManager>();
				}
			}
		}
	}
}
