/*
 * Replaces the material on each renderer under the parent whose shader name equals oldMaterialName
 * with changeMaterial. It keeps the originals and puts them back when this component is destroyed;
 * OnDying removes it early.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Effects/MaterialChange")]
public class MaterialChange : MonoBehaviour {

	public Material changeMaterial;
	public string oldMaterialName = "Custom/UnlitRimLight";

	private Renderer [] rend;
	private Material [] mtl;
	
	// Use this for initialization
	void Start () {
		rend = transform.parent.GetComponentsInChildren<Renderer>();
		// mtl is indexed like rend, and null entries mark renderers left untouched so OnDestroy
		// skips them.
		mtl = new Material[rend.Length];

		for (int i = 0; i < rend.Length; i++) {
			if(rend[i].material.shader.name == oldMaterialName)
			{
				mtl [i] = rend [i].material;
				rend [i].material = changeMaterial;
			}
		}
	}

	void OnDying() {
		Destroy(this);
	}
	
	void OnDestroy () {
		for(int i = 0; i < rend.Length; i++)
			if (mtl [i] != null)
				rend [i].material = mtl [i];

	}
}
