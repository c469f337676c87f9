/*
 * Spawns monster waves on scene paths when the OnSpawn animation event fires, and returns to Idle
 * on OnSpawnCompleted. The paths come from pathsInScene, which AINapoleon fills.
 */
using UnityEngine;
using System.Collections;

namespace Napoleon {
[AddComponentMenu("Scripts/AI/StateMachine/States/Napoleon/Spawn")]
public class Spawn : State {
    public MonsterGroup[] groups;
    public StateEffect spawnEffect;

    [HideInInspector]
    public Path[] pathsInScene;

    [AnimationEventCallback]
    public void OnSpawn() {
        if (pathsInScene.Length == 0) {
            return;
        }

        // The integer Random.Range excludes its top value, so 3 paths give 1 to 3 waves. The waves
        // use the first entries of pathsInScene in array order.
        int randomSpawnCount = Random.Range(1, pathsInScene.Length + 1);
        for (int i = 0; i < randomSpawnCount; i++) {
            StartCoroutine(SpawnCoroutine(i));
        }
    }

    IEnumerator SpawnCoroutine(int pathIndex) {
        Path path = pathsInScene[pathIndex];
        // The spawn point lies between half and nine tenths of the path's rangeZoneStart; for
        // example, 0.4 gives 0.2 to 0.36.
        float spawnProgress = Random.Range(
            path.rangeZoneStart - path.rangeZoneStart * 0.5f,
            path.rangeZoneStart - path.rangeZoneStart * 0.1f
        );

        if (spawnEffect != null) {
            spawnEffect.Start(
                path.GetPos(spawnProgress),
                Quaternion.LookRotation(path.GetDir(spawnProgress))
            );
		}

        int groupIndex = Random.Range(0, groups.Length);
        MonsterGroup group = groups[groupIndex];

        IEnumerator e = MonsterSpawner.SpawnWave(
            group,
            path,
            Vector3.zero,
            1.0f,
            spawnProgress
        );
        // Forwarding each yielded value makes the waits inside SpawnWave pause this coroutine too.
        while (e.MoveNext()) {
            yield return e.Current;
        }

        yield return 0;
    }

    [AnimationEventCallback]
    public void OnSpawnCompleted() {
        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Idle), "GoToIdle");
    }
}
}
