/*
 * Camera post-effect that, when asked to flash, tints the rendered image with the given color for
 * 0.1 seconds; the color's alpha sets the blend amount in the shader.
 */
using UnityEngine;
using System.Collections;

namespace CameraEffects {
	[RequireComponent(typeof(Camera))]
	[RequireComponent(typeof(ScreenFlashListener))]
	[AddComponentMenu("Scripts/Camera/ScreenFlash")]
	public class ScreenFlash : MonoBehaviour {
		public Shader shader;
		private Material material;

		private bool flashScreen;
		private Color color;

		public ScreenFlash() {
		}

		void Start() {
			material = new Material(shader);
		}

		public void OnScreenFlash(Color clr) {
			color = clr;
			StartCoroutine(FlashCoroutine());
		}

		IEnumerator FlashCoroutine() {
			flashScreen = true;
			yield return new WaitForSeconds(0.1f);
			flashScreen = false;
			yield return 0;
		}

		/// <summary>
		/// Outside a flash the frame is copied through unchanged, so the effect costs only a blit.
		/// </summary>
		private void OnRenderImage(RenderTexture source, RenderTexture dest) {
			if (flashScreen) {
				material.SetFloat("_bwBlend", color.a);
				material.SetColor("_color", color);
				Graphics.Blit(source, dest, material);
			} else {
				Graphics.Blit(source, dest);
			}
		}
	}
}
