/*
 * Fires a spread of projectiles with distance-scaled inaccuracy and recoil that builds per shot.
 * Calls go BeforeShoot, Shoot, AfterShoot. BeforeShoot decays recoil by the time since the last
 * shot, Shoot spawns the muzzle effect and superBullets bullet effects around the target, and
 * AfterShoot adds recoil.
 */
using System;
using UnityEngine;

[RequireComponent( typeof(Item) )]
[RequireComponent( typeof(ItemProgress) )]
[RequireComponent( typeof(ItemUI) )]
[AddComponentMenu("Scripts/Player/Weapon")]
public class Weapon : MonoBehaviour {

    [Serializable]
    public class Visual {

        public GameObject mesh;

        public string snapTransformName;

        public Effect shootFireEffect;

        public string shotFireTransName;

        [NonSerialized]
        public Transform shotFireTrans;

        public Bullets bulletsEffect;
        
        public Sprite bulletFull;

        public Sprite bulletEmpty;

        public AudioClip shoot;

        public AudioClip reload;
    
    }

	[Tooltip("Distance at which the spread is equal to the Weapon.spread property. This is used to make weapons less accurate at long range")]
	public float spreadDistance = 10;

	public float spread;

	public int superBullets = 3;

    public float rateOfFire = 1;

	public bool useKickback = true;

    public bool useRandSeed;

    public int randSeed;

    [NonSerialized]
	private float recoilForce;
    [NonSerialized]
	private float lastShotTime;

	public Visual visual;

	public float GetSpread(float distance) {
        // With spread 2 and spreadDistance 10, a target 20 away gives 4, then 2 at recoilForce
        // 0.5; with kickback on and zero recoil the shot is exact.
        var spread = this.spread * (distance / spreadDistance);

		if (useKickback) {
			spread *= recoilForce;
		}
		return spread;
	}

	public void PlayShootSound(AudioSource audioSource) {
		audioSource.PlayOneShot( visual.shoot );
	}

    public void PlayReloadSound(AudioSource audioSource) {
		audioSource.PlayOneShot( visual.reload );
	}

	public void BeforeShoot() {
		float speed = 1f;
		float delta = Time.time - lastShotTime;
		// Recoil falls by one per second: at 0.25 after a shot, a second shot 0.1 s later aims
		// with 0.15.
		recoilForce -= delta * speed;
		recoilForce = Mathf.Clamp01( recoilForce );
	}

	public void Shoot(Transform trans, Vector3 target) {
		if (visual.shootFireEffect != null) {
			Instantiate(visual.shootFireEffect.gameObject, visual.shotFireTrans.position, trans.rotation);	
		}

        // The global random state is saved and restored, so seeding here leaves other random users
        // unchanged.
        UnityEngine.Random.State beforeState = UnityEngine.Random.state;
	    if (useRandSeed) {
            UnityEngine.Random.InitState(randSeed);
	    }

		for (int i = 0; i < superBullets; i++) {
            GameObject go = Instantiate(visual.bulletsEffect.gameObject, visual.shotFireTrans.position, trans.rotation);
			Bullets bullets = go.GetComponent<Bullets>();
			bullets.weaponDamage = GetComponent<Damage>();

			float dist = Vector3.Distance(trans.position, target);
			// Only x and y of a unit-sphere point are used, so the offset is at most the spread,
			// laid on the ground x/z plane.
			Vector2 offset = UnityEngine.Random.onUnitSphere * GetSpread(dist);
			Vector3 bulletTarget = target;
			bulletTarget.x += offset.x;
			bulletTarget.z += offset.y;

			go.BroadcastMessage("SetTarget", bulletTarget);
        }

	    if (useRandSeed) {
            UnityEngine.Random.state = beforeState;
	    }
    }

	public void AfterShoot() {
		recoilForce += 0.25f;
		recoilForce = Mathf.Clamp01( recoilForce );
		lastShotTime = Time.time;
	}

	public void InitWeapon() {
		Ammo ammo = GetComponent<Ammo>();
		if (ammo != null) {
            while (ammo.CanRealod() && ammo.NeedReload()) {
                ammo.Reload();
            }
		}
	}
	
}
