/*
 * Moves an animated character along a Path, using the animator's root motion as distance.
 * OnAnimatorMove turns each frame's motion into path progress and samples the path there.
 * FixedUpdate then moves and turns the rigidbody to the sampled point, and the animatorMoved flag
 * ensures the body moves only after a new sample. The walk speed reaches the animator through its
 * WalkSpeed parameter. A Monster on the same object, if present, is told whether the current point
 * lies in an invisible zone.
 */
using UnityEngine;

[AddComponentMenu("Scripts/AI/Path Walker")]
public class PathWalker : MonoBehaviour {
    private Animator animator;
    private Monster monster;
    private Rigidbody rbody;

    [Tooltip("The path that will give walking directions.")] public Path path;
    [Tooltip("Offset from the curve.")] public Vector3 offset = Vector3.zero;

    [HideInInspector]  // Current walk progress.
    public float progress;

    public bool loop = false;                   // Will the monster loop from the start of the path when he reach the exit?
    public bool randomizeWalkSpeed = false;     // Should we randomize walk speed?
    public float walkSpeedDeviation;            // Deviation from animation deviation.

    private float pathLength;
    private Path.InternalPointInfo pointData;
    private int segmentReached = 1;
    private bool animatorMoved;

    public float walkSpeed = 1.0f;
    
    public Vector3 GetPosition(float progress) {
        return path.GetPos(progress) + offset;
    }

    void Start() {
        animator = GetComponent<Animator>();
        rbody = GetComponent<Rigidbody>();
        monster = GetComponent<Monster>();
        
        // With randomization, walkSpeed 1 and walkSpeedDeviation 1.5 give a range of 0 to 2.5,
        // because the lower bound is clamped at 0.
        if (Helpers.HaveParameter(animator, "WalkSpeed")) {
            float finalWalkSpeed = walkSpeed;
            if (randomizeWalkSpeed) {
                float min = Mathf.Max(0.0f, walkSpeed - walkSpeedDeviation);
                float max = walkSpeed + walkSpeedDeviation;
                finalWalkSpeed = Random.Range(min, max);
            }
            animator.SetFloat("WalkSpeed", finalWalkSpeed);
        }

        if (path) {
            pathLength = path.internalLength;
        }
    }

    // OnAnimatorMove is called before Update() so don't expect any of the
    // stuff applied in OnAnimatorMove to be applied inside Update():
    // http://forum.unity3d.com/threads/unity-4-3-onanimatormove-is-not-playing-nice-with-other-scripts.243186/#post-1578618
    void OnAnimatorMove() {
        if (path == null || animator == null)
            return;

        // Because OnAnimatorMove is implemented, Unity does not apply root motion itself, so the
        // displacement is used here only as a distance. For example, moving 0.5 units on a path of
        // length 20 adds 0.025 progress. With looping, 1.01 becomes 0.01; without it, progress
        // stops at 1.
        float progressPerUnit = animator.deltaPosition.magnitude;
        float distanceAsProgress = progressPerUnit / pathLength;

        if (progressPerUnit < float.Epsilon)
            return;

        progress += distanceAsProgress;

        if (loop) {
            progress = progress % 1.0f;
        } else {
            progress = Mathf.Clamp(progress, 0.0f, 1.0f);
        }

        pointData = path.GetInternalPointData(progress, segmentReached);
        animatorMoved = true;

        if (animatorMoved && monster != null) {
            monster.SetInsideInisibleZone(path.IsInInvisibleZone(progress));
        }
    }

    void FixedUpdate() {
        if (!animatorMoved)
            return;

        rbody.MovePosition(pointData.pos + offset);

        Quaternion rotation = Quaternion.LookRotation(pointData.dir);
        rbody.MoveRotation(rotation);

        animatorMoved = false;
    }
}
