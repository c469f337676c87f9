// Stand-in for Unity's rendering components and settings: they keep their state; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// A plain field, whereas reading Unity's Renderer.material gives the renderer its own copy
		/// of the material.
		/// </summary>
		public Material material;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public static class RenderSettings
	{
		public static Color fogColor { get; set; }
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; }

		static RenderSettings() { Reset(); }

		/// <summary>Each scene applies its own settings: a loaded scene starts from Unity's defaults.</summary>
		internal static void Reset()
		{
			fogColor = new Color(0.5f, 0.5f, 0.5f);
			fogStartDistance = 0;
			fogEndDistance = 300;
		}
	}

	public static class Graphics
	{
		public static Material lastBlitMaterial;
		public static void Blit(Texture source, RenderTexture dest) { lastBlitMaterial = null; }
		/// <summary>
		/// Only records the material, whereas Unity would draw source into dest.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat) { lastBlitMaterial = mat; }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { }
		public TextAnchor alignment { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	public class GUISkin
	{
		public GUIStyle box { get; set; } = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();

		/// <summary>The text of the last box drawn, for the host to read.</summary>
		public static string lastBoxText;

		public static void Box(Rect position, string text, GUIStyle style) { lastBoxText = text; }
	}
}
