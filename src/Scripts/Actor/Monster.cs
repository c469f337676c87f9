/*
 * Per-monster settings plus a static count of live monsters that must die before the next wave. On
 * dying it drops a coin worth moneyDrop and can pick a random direction to turn toward while the
 * death plays.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Actor/Monster")]
public class Monster : MonoBehaviour {
	/// <summary>
	/// Counted up in Awake and down in OnDestroy, only for monsters with killBeforeNextWave set.
	/// </summary>
	private static int monstersAlive = 0;
	
	public static bool AllMonstersKilled() {
		return monstersAlive == 0;
	}
	
	/// <summary>
	/// Rangers are recognised by having a Ranger.Walk component.
	/// </summary>
	public bool IsRanger() {
		Ranger.Walk rw = GetComponent<Ranger.Walk>();
		return rw != null;
	}

	public int episodeUnlocked;
	public int levelUnlocked;

	public int moneyDrop = 20;
  public int damage = 10;
  public bool keepCorpse = true;
  public bool randomizeDying = true;
  public bool killBeforeNextWave = true;

	public GameObject moneyMesh;
	public Shader shaderWhenKilled;

	private Renderer[] renderers;
	private Collider[] colliders;

	private Vector3 randomTarget = Vector3.zero;

	public Monster() {
	}
	
	/// <summary>
	/// Toggles every child renderer and collider cached in Start, so the monster is invisible and
	/// untouchable while inside.
	/// </summary>
	public void SetInsideInisibleZone(bool value) {
		foreach (Renderer r in renderers) {
			r.enabled = !value;
		}
		foreach (Collider c in colliders) {
			c.enabled = !value;
		}
	}
	
	void OnDying() {
		GameObject moneyObj = Instantiate(moneyMesh, transform.position, Quaternion.identity);
		Coin coinComp = moneyObj.GetComponent<Coin>();
		coinComp.money = moneyDrop;

    if (randomizeDying) {
      Vector2 rand = Random.insideUnitCircle;
      randomTarget = new Vector3(rand.x, 0, rand.y);
      
      if (shaderWhenKilled != null) {
        Renderer r = GetComponentInChildren<Renderer>();
        r.material.shader = shaderWhenKilled;
      }
    }
	}

	void Update() {
		// A zero vector means no direction was chosen, so turning only starts after OnDying picks
		// one.
		if (randomizeDying && randomTarget != Vector3.zero) {
			float rotSpeed = 5.0f;
			Quaternion toRot;
			Helpers.LookAtOverTime(transform, transform.localPosition + randomTarget, rotSpeed, out toRot);
			transform.rotation = toRot;
		}
	}
	
	void Start() {
		renderers = GetComponentsInChildren<Renderer>();
		colliders = GetComponentsInChildren<Collider>();
	}

	void Awake() {
    if (killBeforeNextWave) {
  		++monstersAlive;
    }
	}
	
	void OnDestroy() {
    if (killBeforeNextWave) {
  		--monstersAlive;
    }
	}
}
