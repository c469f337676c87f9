/*
 * Tracks an actor's hit points, fires its hit and death animator triggers, and keeps an on-screen
 * health bar over it. In ApplyDamage, death raises a dying event, broadcasts OnDying and disables
 * path walking, while non-lethal hits show and refresh the bar. The Dead animation callback
 * finishes the death, keeping the corpse or destroying the object according to the Monster
 * settings.
 */
using UnityEngine;
using HUD;

[AnimatorTrigger("GoToDeadExplosion")]
[AnimatorTrigger("GoToTakeHit")]
[AnimatorTrigger("GoToDead")]
[AddComponentMenu("Scripts/Actor/Health")]
public class Health : MonoBehaviour {
	public enum DamageFrom {
		Bullets,
		Explosive,
    Fire,
    ElSparks,
    Poison,
    NoTakeHit,
	}

	[Tooltip("Health points.")]
	public float maxHealth = 100;

	[Tooltip("Current Health points.")]
	public float health = 100;

	private Animator animator;
	public MonsterHealthbar healthbar;
	private MonsterHealthbar healthbarInst;

	public Health() {}

	public bool IsAlive() {
		return health > 0;
	}

	public void Heal(float amount) {
		health += amount;
		health = Mathf.Clamp(health, 0, maxHealth);
	}

  public void ApplyDamage(float damage, DamageFrom damageFrom) {
		// Already dead actors ignore further damage, so death handling runs once.
		if (health <= 0) {
			return;
		}

		health -= damage;
		bool healthZero = health <= 0;

		if (healthZero) {
			// Without an Animator the dying event, the OnDying broadcast and the death trigger are
			// all skipped; only the bar is hidden.
			if (animator != null) {
				EventManager.instance.RaiseEvent(new MonsterKilledEvent(MonsterKilledState.Dying));
        BroadcastMessage("OnDying", SendMessageOptions.DontRequireReceiver);

        if (damageFrom != DamageFrom.Explosive) {
          animator.SetTrigger("GoToDead");
        } else if (damageFrom == DamageFrom.Explosive) {
          animator.SetTrigger("GoToDeadExplosion");
        }
				
				PathWalker pw = GetComponent<PathWalker>();
				if (pw) {
					pw.enabled = false;
				}
			}
			
			if (healthbarInst) {
				healthbarInst.Hide();
			}
		} else {
			if (healthbarInst) {
        // Hit reactions only play when a health bar exists and the damage came from bullets or
        // explosives.
        if (animator != null && (damageFrom == DamageFrom.Bullets || damageFrom == DamageFrom.Explosive)) {
  				animator.SetTrigger("GoToTakeHit");
        }
				healthbarInst.Show();
				UpdateHealthbar();
				healthbarInst.AddDamageForTextFadeUp(damage);
			}
		}
	}

	public void Kill() {
		// Deals exactly the remaining health, so health reaches 0 and the normal death path runs.
		ApplyDamage(health, DamageFrom.Bullets);
	}

  [AnimationEventCallback]
  public void Dead() {
    EventManager.instance.RaiseEvent(new MonsterKilledEvent(MonsterKilledState.Dead));
    
    if (healthbarInst) {
			Destroy(healthbarInst.gameObject);
		}
    
		Monster m = GetComponent<Monster>();
		if (m != null) {
			if (m.keepCorpse) {
				DestroyComponents();
			} else {
				Destroy (gameObject);
			}
		}

    gameObject.AddComponent<Corpse>();
  }

	private void DestroyComponents() {
		Destroy(GetComponent<AILogic>());

		// Destroys every MonoBehaviour on the object, this component included.
		MonoBehaviour[] mbs = GetComponents<MonoBehaviour>();
		foreach (MonoBehaviour mb in mbs) {
			Destroy(mb);
		}

    Destroy(GetComponent<Animator>());
    Destroy(GetComponent<Collider>());

    Transform rushCloud = transform.FindChild("NpcBerserker");
    if (rushCloud != null) {
      Destroy(rushCloud.gameObject);
    }
	}
	
	void Start () {
		animator = GetComponent<Animator>();

		if (healthbar) {
			Canvas canvas = ObjectAccessor<Canvas>.instance;
			Transform parent = Helpers.FindRecursive(canvas.transform, "HealthbarParent");
			
			healthbarInst = Instantiate(healthbar);
			healthbarInst.transform.SetParent(parent, false);

			UpdateHealthbar();
		}
	}

	void UpdateHealthbar() {
		// The bar is only moved while visible; its screen position is the actor's world position
		// projected by the main camera.
		if (Camera.main && healthbarInst && healthbarInst.IsVisible()) {
			Vector3 worldPosition = Camera.main.WorldToScreenPoint (transform.position);
			healthbarInst.transform.position = worldPosition;
			healthbarInst.SetHealth(health / maxHealth);
		}
	}

	void Update() {
		UpdateHealthbar();
	}
}
