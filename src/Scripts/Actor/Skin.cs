/*
 * Holds a skin's preview picture and whether it is still locked.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Actor/Skin")]
public class Skin : MonoBehaviour {
  [System.Serializable]
  public class Visual {
    public Sprite picture;
  }

  public Visual visual;
  public bool locked = true;

	public Skin() {
	}
}
