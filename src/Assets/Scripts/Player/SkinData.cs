/*
 * Asset listing the skins Player picks from by saved skin id.
 */
using UnityEngine;

public class SkinData : ScriptableObject {

	public Skin[] skins;

}
