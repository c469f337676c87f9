/*
 * Each frame draws a damage roll and applies it, scaled by frame time, to the parent's Health,
 * ignoring the critical flag.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Effects/El Sparks")]
public class ElSparks : MonoBehaviour {

	public Damage damage;

	private Health health;

	void Start () {
		health = transform.parent.GetComponent<Health>();
	}

	// Update is called once per frame
	void Update () {
		bool critical = false;
		int damageDone = damage.GetDamage(ref critical);
		health.ApplyDamage(damageDone * Time.deltaTime, damage.type);

	}
}
