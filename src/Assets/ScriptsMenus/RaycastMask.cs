using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/RaycastMask")]
[RequireComponent(typeof(Image))]
[RequireComponent(typeof(RectTransform))]
public class RaycastMask : MonoBehaviour, ICanvasRaycastFilter {

	Sprite _sprite; // Sprite used for this mask
	
	void Start() {
		// Get the sprite used for this mask
		_sprite = GetComponent<Image>().sprite;
	}

	public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) {

        // Without a sprite no point counts as a hit.
        if(_sprite == null)
        {
            return false;
        }

		RectTransform r = (RectTransform)transform;

        Vector2 localPos;

        RectTransformUtility.ScreenPointToLocalPointInRectangle(r, sp, eventCamera,out localPos);

		// This functions gets the normalized position in a rect from a world position
        Vector2 scalevector = new Vector2(
            (localPos.x + r.pivot.x * r.rect.width) / r.rect.width,
            (localPos.y + r.pivot.y * r.rect.height) /  r.rect.height
            );
        
        // This function is used to read the texture data from a cropped spritesheet 
		Rect spritemap = _sprite.textureRect;
        // textureRect adds the sprite's offset inside a shared atlas texture.
        int w = Mathf.FloorToInt(spritemap.x + spritemap.width * scalevector.x);
        int h = Mathf.FloorToInt(spritemap.y + spritemap.height * scalevector.y);

        try
        {   float Alfa = _sprite.texture.GetPixel(w, h).a;
			// Only pixels with non-zero alpha accept clicks.
			return Alfa > 0;
    }
    catch (UnityException ex)
    {
        Debug.LogError("Mask texture not readable, set your sprite to Texture Type 'Advanced' and check 'Read/Write Enabled'");
        Debug.LogError(ex.Message);
        // Removing the filter means the error is logged only once. After that the image is
        // hit-tested without the alpha check.
        Destroy(this);
    }
    return false;

	}
}
