/*
 * General utilities: array shuffling and filling, finding monsters inside a sphere collider, child
 * lookup by name, smoothed turning, screen-to-ground picking and straight or arced interpolation
 * for thrown objects. Only MoveParabolic builds on another helper, MoveLinear.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers shared by the game's scripts.
/// </summary>
public static class Helpers {
    // Height of an explosive's arc for each unit of distance thrown.
    private const float parabolicHeight = 0.25f;

    public static void RandomizeArray(ref int[] array) {
        // Fisher-Yates shuffle; Random.Range with ints excludes its upper bound, so j runs over
        // 0..i and every order is equally likely.
        for (int i = array.Length - 1; i > 0; i--) {
            int j = Random.Range(0, i + 1);
            int tmp = array[i];
            array[i] = array[j];
            array[j] = tmp;
        }
    }

    public static void CreateArray<T>(ref T[] array, int count) where T : new() {
        array = new T[count];
        for (int i = 0; i < count; i++) {
            array[i] = new T();
        }
    }

    public static Monster[] GetMonstersInRange(SphereCollider range) {
        Vector3 scale = range.transform.lossyScale;
        // Scales the radius by the largest absolute axis of the world scale, as Unity sizes a
        // sphere collider: radius 2 on scale (1, 3, 1) searches 6 units around the transformed
        // center.
        float radius = range.radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
        Collider[] colliders = Physics.OverlapSphere(range.transform.TransformPoint(range.center), radius);

        List<Monster> monsters = new List<Monster>();
        foreach (Collider c in colliders) {
            Monster monster = c.GetComponent<Monster>();
            // Only colliders on the monster's own object count, each monster once.
            if (monster != null && !monsters.Contains(monster)) {
                monsters.Add(monster);
            }
        }
        return monsters.ToArray();
    }

    public static Transform FindRecursive(Transform parent, string name) {
        // Depth-first, each child before its subtree; the parent itself is never compared.
        for (int i = 0; i < parent.childCount; i++) {
            Transform child = parent.GetChild(i);
            if (child.name == name) {
                return child;
            }
            Transform found = FindRecursive(child, name);
            if (found != null) {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// One smoothed turning step towards the target; returns the angle (degrees) still left.
    /// </summary>
    public static float LookAtOverTime(Transform trans, Vector3 target, float speed, out Quaternion rotation) {
        Vector3 direction = target - trans.position;
        if (direction.magnitude < 0.0001f) {
            rotation = trans.rotation;
            return 0f;
        }
        Quaternion lookRotation = Quaternion.LookRotation(direction);
        // The rotation is returned, not applied. speed times deltaTime is the share of the
        // remaining turn taken: speed 5 at 0.02 s closes 10% per frame, so the turn eases out.
        rotation = Quaternion.Slerp(trans.rotation, lookRotation, speed * Time.deltaTime);
        return Quaternion.Angle(rotation, lookRotation);
    }

    public static bool HaveParameter(Animator animator, string name) {
        if (animator == null) {
            return false;
        }
        foreach (AnimatorControllerParameter parameter in animator.parameters) {
            if (parameter.name == name) {
                return true;
            }
        }
        return false;
    }

    public static string Reverse(string text) {
        char[] chars = text.ToCharArray();
        System.Array.Reverse(chars);
        return new string(chars);
    }

    /// <summary>
    /// The point on the ground plane through the transform that the camera ray through the screen point hits.
    /// </summary>
    public static Vector3 TouchToMapPosition(Transform trans, Vector3 screenPosition) {
        Ray ray = Camera.main.ScreenPointToRay(screenPosition);
        Plane ground = new Plane(Vector3.up, trans.position);
        float enter;
        // A ray parallel to the plane or pointing away from it misses, giving the transform's
        // position.
        if (ground.Raycast(ray, out enter)) {
            return ray.GetPoint(enter);
        }
        return trans.position;
    }

    public static Vector3 MoveLinear(Vector3 start, Vector3 end, float t) {
        return start + (end - start) * t;
    }

    public static Vector3 MoveParabolic(Vector3 start, Vector3 end, float t) {
        float height = Vector3.Distance(start, end) * parabolicHeight;
        // The arc 4h·t(1-t) is zero at both ends and peaks at h halfway, so a throw 8 units long
        // rises 2 units at t 0.5.
        return MoveLinear(start, end, t) + Vector3.up * (4f * height * t * (1f - t));
    }

    public static void DestroyAfterSound(GameObject gameObject) {
        AudioSource audioSource = gameObject.GetComponent<AudioSource>();
        // Does not start playback; with no source or clip the delay is 0.
        float delay = audioSource != null && audioSource.clip != null ? audioSource.clip.length : 0f;
        Object.Destroy(gameObject, delay);
    }
}
