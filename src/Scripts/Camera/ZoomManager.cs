/*
 * At start, cameras with aspect 1.7 or more, such as 16:9, get the fov_16_9 field of view.
 */
using UnityEngine;

namespace CameraEffects {
	[RequireComponent(typeof(Camera))]
	[AddComponentMenu("Scripts/Camera/Zoom Manager")]
	public class ZoomManager : MonoBehaviour {
		public float fov_16_9 = 50.0f;

		void Start() {
			Camera cam = GetComponent<Camera>();

			//4:3 = 1.33
			//16:9 = 1.77
			if (cam.aspect >= 1.7f) {
				cam.fieldOfView = fov_16_9;
			}
		}
	}
}
