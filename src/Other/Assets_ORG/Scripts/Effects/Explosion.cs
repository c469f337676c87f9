/*
 * One-shot blast resolved entirely in Start. Every overlapping collider whose object has a Health
 * takes damage, optionally limited to monsters, and then receives an OnActorHit broadcast.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Effects/Explosion")]
[RequireComponent(typeof(SphereCollider))]
public class Explosion : Effect {

	[HideInInspector]
	public Damage damageRef;
	public bool monstersOnly;
	public bool instantKill;

	// Use this for initialization
	void Start () {

		if (!damageRef)
			damageRef = GetComponent<Damage>();

		SphereCollider collider = GetComponent<SphereCollider>();

		Collider[] c = Physics.OverlapSphere(collider.transform.position, collider.radius);

		foreach (Collider other in c) {
			GameObject o = other.gameObject;

			if (monstersOnly && o.GetComponent<Monster>() == null)
				continue;

			Health health = o.GetComponent<Health>();

			if (health != null) {

				float damage = 0;

				// Instant kill applies maxHealth. Otherwise damage falls off linearly with
				// distance: a roll of 40 at half the radius gives 40*(1-0.5)=20, and at or beyond
				// the radius the clamp gives 0.
				if (instantKill) {
					damage = health.maxHealth;
				} else {
					float dist = Vector3.Distance(collider.transform.position, o.transform.position);
					float normalizedDist = dist/collider.radius;
					normalizedDist = Mathf.Clamp01(normalizedDist);

					bool critical = false;
					int d = damageRef.GetDamage(ref critical);

					damage = d*(1 - normalizedDist);
				}

				health.ApplyDamage(damage, damageRef.type);

				o.BroadcastMessage("OnActorHit", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

}
