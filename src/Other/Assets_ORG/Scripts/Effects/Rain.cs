/*
 * Holds the static isRaining flag: set true on Start and false when a Rain component is destroyed.
 */
using UnityEngine;

namespace Enviro {
	[AddComponentMenu("Scripts/Effects/Rain Enviro")]
	public class Rain : MonoBehaviour {
		public Rain() {}

		public static bool isRaining = false;
		// Use this for initialization
		void Start () {
			isRaining = true;
		}

		void OnDestroy() {
			isRaining = false;
		}
	}
}
