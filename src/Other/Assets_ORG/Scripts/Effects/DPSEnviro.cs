/*
 * Damage zone with three independently enabled modes. On Start it attaches a copy of actorEffect
 * to each Monster in range. On trigger enter it attaches one to the entering Monster. While a
 * collider stays inside, it damages that collider's Health by damagePerSecond times frame time.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Effects/DPSEnviro")]
public class DPSEnviro : MonoBehaviour {

	public SphereCollider range;

	public Effect actorEffect;

	public int damagePerSecond;

	public Health.DamageFrom damageType;

	public bool applyOnStart = false;
	public bool applyOnTriggerEnter = false;
	public bool applyOnTriggerStay = false;

	// Use this for initialization
	void Start () {

		// The Start mode runs only with applyOnStart set and an assigned actorEffect.
		if (!applyOnStart)
			return;
				
		if (actorEffect != null) {
			Monster[] monsters = Helpers.GetMonstersInRange(range);
			
			foreach (Monster m in monsters) {
				CreateActorDPS(m);
			}
		}
	}

	private void CreateActorDPS(Monster monster) {
		GameObject o = Instantiate(actorEffect.gameObject, monster.transform.position, monster.transform.rotation);
		// Parenting the copy to the monster makes it follow that monster, and DPSActor-style
		// effects find it through transform.parent.
		o.transform.SetParent(monster.transform);
	}

	void OnTriggerEnter(Collider other) {

		if (!applyOnTriggerEnter)
			return;

		Monster monster = other.gameObject.GetComponent<Monster>();

		if (monster != null && actorEffect != null) {
			CreateActorDPS(monster);
		}
	}

	void OnTriggerStay(Collider other) {

		if (!applyOnTriggerStay)
			return;

		Health health =  other.GetComponent<Health>();

		if (health) {
			health.ApplyDamage(damagePerSecond * Time.deltaTime, damageType);
		}
	}
}
