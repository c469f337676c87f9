/*
 * Each frame applies damagePerSecond, scaled by frame time, to the Health of the parent's Monster.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Effects/DPSActor")]
public class DPSActor : MonoBehaviour {

	public int damagePerSecond;

	public Health.DamageFrom damageType;

	private Monster monster;

	void Start () {
		// The Monster is looked up once, so a parent without one makes Update do nothing.
		monster = transform.parent.GetComponent<Monster>();
	}

	void Update () {
		if (monster != null) {
			Health health = monster.GetComponent<Health>();
			health.ApplyDamage(damagePerSecond * Time.deltaTime, damageType);
		}

	}
}
