/*
 * On Start copies the configured color and start and end distances into the scene-wide fog
 * settings.
 */
using UnityEngine;

namespace Enviro {
	[AddComponentMenu("Scripts/Effects/Fog Enviro")]
	public class Fog : MonoBehaviour {

		public Color color;
		public float start;
		public float end;

		void Start () {
			RenderSettings.fogColor = color;
			RenderSettings.fogStartDistance = start;
			RenderSettings.fogEndDistance = end;
		}
	}
}
