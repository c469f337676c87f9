// Stand-in for Unity's Camera: a perspective projection between the world and screen pixels.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		float aspectRatio;

		public float fieldOfView { get; set; } = 60f;
		public float aspect { get { return aspectRatio > 0 ? aspectRatio : (float)Screen.width / Screen.height; } set { aspectRatio = value; } }
		/// <summary>
		/// This is always the full screen width in this stub; Unity gives the width of the camera's
		/// viewport rectangle.
		/// </summary>
		public int pixelWidth { get { return Screen.width; } }

		public static Camera main
		{
			get {
				foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled && c.tag == "MainCamera") return c;
				return null;
			}
		}

		float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float z = Math.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
			float nx = local.x / (z * TanHalf * aspect), ny = local.y / (z * TanHalf);
			return new Vector3((nx + 1) / 2 * Screen.width, (ny + 1) / 2 * Screen.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / Screen.width * 2 - 1, ny = position.y / Screen.height * 2 - 1;
			Vector3 dir = new Vector3(nx * TanHalf * aspect, ny * TanHalf, 1);
			return new Ray(transform.position, transform.rotation * dir);
		}
	}
}
