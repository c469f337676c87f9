// Stand-in for Unity's asset types: they keep the state they are given; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class Shader : Object { }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class RenderTexture : Texture { }

	public class Texture2D : Texture
	{
		readonly Dictionary<long, Color> pixels = new Dictionary<long, Color>();

		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		public Color GetPixel(int x, int y)
		{
			return pixels.TryGetValue(((long)x << 32) | (uint)y, out Color c) ? c : Color.clear;
		}

		public void SetPixel(int x, int y, Color color) { pixels[((long)x << 32) | (uint)y] = color; }

		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; set; }
		public Rect textureRect { get; set; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; }

		public Shader shader { get; set; }

		T Get<T>(string name, T fallback) { return properties.TryGetValue(name, out object v) ? (T)v : fallback; }

		public Vector2 GetTextureOffset(string name) { return Get(name + ".offset", Vector2.zero); }
		public Vector2 GetTextureScale(string name) { return Get(name + ".scale", new Vector2(1, 1)); }
		public void SetTextureOffset(string name, Vector2 value) { properties[name + ".offset"] = value; }
		public void SetTextureScale(string name, Vector2 value) { properties[name + ".scale"] = value; }
		public void SetColor(string name, Color value) { properties[name] = value; }
		public void SetFloat(string name, float value) { properties[name] = value; }
	}

	public class Mesh : Object
	{
		public Bounds bounds { get; set; }
		/// <summary>
		/// RecalculateBounds does nothing in this stub, so bounds keeps whatever was last assigned;
		/// Unity recomputes it from the mesh vertices.
		/// </summary>
		public void RecalculateBounds() { }
	}

	[Serializable]
	public class AnimationClip : Object
	{
		public float frameRate { get; set; } = 30f;
		public float length { get; set; }
	}
}
