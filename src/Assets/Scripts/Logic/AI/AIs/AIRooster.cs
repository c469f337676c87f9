/*
 * Places the character on the scene path nearest to Rooster.Walk's explosivePosition and sends it
 * walking toward that point. Init runs before the first state change, so the TargetPathWalker
 * already has its stop progress and target when Rooster.Walk enters.
 */
using UnityEngine;

[AddComponentMenu("Scripts/AI/Rooster/AIRooster")]
[RequireComponent(typeof(TargetPathWalker))]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(SphereCollider))]

[RequireComponent(typeof(StateMachine))]
[RequireComponent(typeof(Rooster.Walk))]
[RequireComponent(typeof(Rooster.Throw))]
public class AIRooster : MonoBehaviour {
    public Transform explosiveParent;

    private void Init() {
        Rooster.Walk walkState = GetComponent<Rooster.Walk>();
        Vector3 targetPos = walkState.explosivePosition;

        Path[] paths = FindObjectsOfType<Path>();
        float minDistance = float.MaxValue;
        Path closestPath = null;
        float targetProgress = 0.0f;

        // Keeps the path with the smallest distance, and stores its out value as the walker's stop
        // progress. Because the comparison is strict, a tie keeps the earlier path.
        foreach (Path path in paths) {
            float pathLength = 0.0f;
            float distance = path.GetDistanceToPath(targetPos, out pathLength);
            if (distance < minDistance) {
                minDistance = distance;
                closestPath = path;
                targetProgress = pathLength;
            }
        }

        // The entity is set up at progress 0.99 with no offset, and the LookAt below turns it
        // against the path direction at that same progress.
        MonsterSpawner.SetupEntityOnPath(gameObject, closestPath, Vector3.zero, 0.99f);

        TargetPathWalker pathWalker = gameObject.GetComponent<TargetPathWalker>();
        pathWalker.atProgress = targetProgress;
        pathWalker.target = walkState.explosivePosition;

        gameObject.transform.LookAt(gameObject.transform.position + closestPath.GetDir(0.99f) * -1.0f);
    }

    void Start() {
        Init();

        StateMachine fsm = GetComponent<StateMachine>();
        fsm.ChangeState(typeof(Rooster.Walk));
    }
}
