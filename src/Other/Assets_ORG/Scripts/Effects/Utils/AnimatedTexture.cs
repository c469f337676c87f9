/*
 * Plays a sprite-sheet animation by stepping the material's texture offset and scale through a
 * tileU by tileV grid at fps frames per second, optionally on only the U or V axis. When not
 * looping, it destroys its object after the last tile, or hands it to Helpers.DestroyAfterSound
 * first.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Effets/Utils/AnimatedTexture")]
public class AnimatedTexture : MonoBehaviour {
    
	public int tileU = 1;
	public int tileV = 1;
	public enum Apply { applyU, applyV, applyUV };
	public Apply apply = Apply.applyUV;
	public float fps = 24.0f;
	public bool loop = true;
	public bool waitForSound = false;

	private string propertyName = "_MainTex";
	private int lastTileIndex;
	private float startTime;
	private Vector2 size;
	private Renderer texRenderer;
	
	// Use this for initialization
	void Awake () {
		// Last valid tile index: a 4x2 sheet has 8 tiles, numbered 0 to 7.
		lastTileIndex = tileU * tileV - 1;
		size = new Vector2(1.0f / tileU, 1.0f / tileV);
		texRenderer = GetComponent<Renderer>();
		// Showing tile 0 in Awake avoids displaying the whole sheet before the first Update.
		SetTextureOffset(0,0);
	}
	
	private void SetTextureOffset(int u, int v)
	{
		Vector2 tilingOffset = texRenderer.material.GetTextureOffset(propertyName);
		Vector2 tilingScale = texRenderer.material.GetTextureScale(propertyName);

		if (apply == Apply.applyU || apply == Apply.applyUV)
		{
			tilingOffset.x = u*size.x;
			tilingScale.x = size.x;
		}
		
		if (apply == Apply.applyV || apply == Apply.applyUV)
		{
			// Rows count from the top: with tileV 4, size.y is 0.25, so row 0 gets offset 0.75 and
			// row 3 gets offset 0.
			tilingOffset.y = 1.0f-size.y-v*size.y;
			tilingScale.y = size.y;
		}
		
		if (!texRenderer)
			return;

		texRenderer.material.SetTextureOffset(propertyName, tilingOffset);
		texRenderer.material.SetTextureScale(propertyName, tilingScale);
	}
	
	void Start() {
		startTime = Time.time;
	}

	void Update () {
		float time = Time.time - startTime;
		// With fps 24 and a 4x2 sheet, at 0.5 s tileIndex is 12, wrapping to 4, which gives column
		// 0 and row 1.
		int tileIndex = (int)(time * fps);
		int wrappedIndex = tileIndex % (tileU * tileV);

		SetTextureOffset(wrappedIndex % tileU, wrappedIndex / tileU);

		// tileIndex is unwrapped, so this fires once elapsed time passes the last tile.
		if (!loop && tileIndex > lastTileIndex) {
			if (waitForSound)
				Helpers.DestroyAfterSound(gameObject);
			else
				Destroy(gameObject);
		}
	}
}
