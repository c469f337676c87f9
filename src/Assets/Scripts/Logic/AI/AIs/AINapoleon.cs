/*
 * Keeps the boss hidden until it is woken. If an object tagged NapoleonStatue exists, Start spawns
 * awakeEffect there, gives it this AILogic as its boss and deactivates the boss. OnBossAwake then
 * moves the boss onto the statue, destroys the statue, reactivates the boss and starts Idle.
 * Without a statue the boss wakes at once. The scene's paths are handed to Napoleon.Spawn first,
 * because spawning picks from them.
 */
using UnityEngine;

[AddComponentMenu("Scripts/AI/Monster/AINapoleon")]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(Monster))]
[RequireComponent(typeof(Health))]
[RequireComponent(typeof(SoundEffects))]

[RequireComponent(typeof(Napoleon.Idle))]
[RequireComponent(typeof(Napoleon.Spawn))]

[RequireComponent(typeof(StateMachine))]
public class AINapoleon : AILogic {
    public Effect awakeEffect;

    private GameObject statue;

    void Start() {
        // Disable napoleon by default
        statue = GameObject.FindWithTag("NapoleonStatue");
        if (statue) {
            AwakeBoss actorAwakeBoss = Instantiate(awakeEffect, statue.transform.position, Quaternion.identity) as AwakeBoss;
            actorAwakeBoss.boss = GetComponent<AILogic>();
        }
        // Deactivating the object does not stop this method, so the lines below still run and
        // store the paths while the boss is inactive.
        gameObject.SetActive(false);

        // Store paths for spawn
        Napoleon.Spawn napoleonSpawn = GetComponent<Napoleon.Spawn>();
        napoleonSpawn.pathsInScene = FindObjectsOfType(typeof(Path)) as Path[];

        // Napoleon without platform or without manager of Actor Boss
        // Activate by default
        if (!statue) {
            OnBossAwake();
        }
    }
    
    void OnBossAwake() {
        // Moduke Napoleon on platform
        if (statue) {
            transform.position = statue.transform.position;
            transform.rotation = statue.transform.rotation;
        }
        Destroy(statue);

        // Activate Napoleon
        gameObject.SetActive(true);
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Napoleon.Idle));
    }
}
