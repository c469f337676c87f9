/*
 * Spawns the saved skin as a child of the player and gives it an AIPlayer and weapon meshes.
 * Animation moves to the skin: its controller is copied and the player's own Animator disabled.
 */
using UnityEngine;

[RequireComponent(typeof(Health))]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(SphereCollider))]
[AddComponentMenu("Scripts/Player/Player")]
public class Player : MonoBehaviour {

    public SkinData skinData;

	private GameObject currentSkin;

	public AudioSource weaponsAudioSource;

    void Awake() {
        SpawnSkin(PlayerProgressInstance.instance.data.skinId);
    }

    public void SpawnSkin( int skinId ) {
        if (currentSkin) {
            // DestroyImmediate removes the old skin and the weapon meshes under it before new snap
            // points are searched.
            DestroyImmediate(currentSkin);
        }

        currentSkin = Instantiate(skinData.skins[skinId].gameObject, transform.position, transform.rotation);
        currentSkin.transform.parent = transform;
        currentSkin.AddComponent<AIPlayer>();

		GetComponent<Arsenal>().InitWeaponsMeshes();

        Animator skinAnimator = currentSkin.GetComponent<Animator>();
        Animator playerAnimator = GetComponent<Animator>();
        skinAnimator.runtimeAnimatorController = playerAnimator.runtimeAnimatorController;
        playerAnimator.enabled = false;
    }

}
