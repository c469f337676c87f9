/*
 * Turns control points into a smooth cubic Bezier spline and answers position, direction and
 * nearest-point queries on it. Segment and GetPointBezier work in a segment parameter t in 0..1
 * that gives each segment an equal share, whatever its length. Sample walks that curve once into a
 * polyline with running distances, and the progress-based queries use that polyline, so their
 * progress is a fraction of length. The polyline is built on first use and kept, so later edits to
 * the children or points go unseen.
 */
using UnityEngine;

/// <summary>
/// Bezier spline that monsters walk. It passes through its control points (the child transforms,
/// or the point list when there are no children); progress runs 0..1 along its length.
/// </summary>
[AddComponentMenu("Scripts/AI/Path")]
public class Path : MonoBehaviour {
    public struct InternalPointInfo {
        public Vector3 pos;
        public Vector3 dir;
    }

    [Tooltip("Control points used when the path has no child transforms.")]
    public Vector3[] points;
    [Tooltip("Samples taken on each curve segment.")]
    public int samplesPerSegment = 20;

    [Tooltip("Progress window where rangers stop and gifts drop.")]
    public float rangeZoneStart = 0.4f;
    public float rangeZoneEnd = 0.8f;
    [Tooltip("Progress window where monsters are hidden (tunnels).")]
    public float invisibleZoneStart;
    public float invisibleZoneEnd;
    public Color color = Color.white;

    private Vector3[] samples;
    private float[] sampleDistances;

    public float internalLength {
        get {
            Sample();
            return sampleDistances[sampleDistances.Length - 1];
        }
    }

    public float SplineLength {
        get { return internalLength; }
    }

    private Vector3[] ControlPoints() {
        if (transform.childCount == 0) {
            return points;
        }
        Vector3[] result = new Vector3[transform.childCount];
        for (int i = 0; i < result.Length; i++) {
            result[i] = transform.GetChild(i).position;
        }
        return result;
    }

    // Segment i runs from point i to point i+1; its handles follow the neighbours (Catmull-Rom tangents).
    private void Segment(float t, out Vector3 p0, out Vector3 p1, out Vector3 p2, out Vector3 p3, out float u) {
        Vector3[] c = ControlPoints();
        int segments = c.Length - 1;
        // Needs at least two control points. With four points (three segments), t = 0.5 gives
        // scaled 1.5, segment 1 and u 0.5; t = 1 gives scaled 3, clamped to segment 2 with u 1, so
        // the curve ends on the last point.
        float scaled = Mathf.Clamp01(t) * segments;
        int i = Mathf.Min(Mathf.FloorToInt(scaled), segments - 1);
        u = scaled - i;
        p0 = c[i];
        p3 = c[i + 1];
        // At the ends the missing neighbour clamps to the segment's own end point, so the end
        // handles lie along its chord.
        p1 = p0 + (p3 - c[Mathf.Clamp(i - 1, 0, segments)]) / 6f;
        p2 = p3 - (c[Mathf.Clamp(i + 2, 0, segments)] - p0) / 6f;
    }

    public Vector3 GetPointBezier(float t) {
        Vector3 p0, p1, p2, p3;
        float u;
        Segment(t, out p0, out p1, out p2, out p3, out u);
        float v = 1f - u;
        return p0 * (v * v * v) + p1 * (3f * v * v * u) + p2 * (3f * v * u * u) + p3 * (u * u * u);
    }

    public Vector3 GetDirectionBezier(float t) {
        Vector3 p0, p1, p2, p3;
        float u;
        Segment(t, out p0, out p1, out p2, out p3, out u);
        float v = 1f - u;
        // Derivative of the cubic, not normalized; its size grows with segment length.
        return (p1 - p0) * (3f * v * v) + (p2 - p1) * (6f * v * u) + (p3 - p2) * (3f * u * u);
    }

    private void Sample() {
        if (samples != null) {
            return;
        }
        // Three segments at 20 each give 61 samples at t = 0, 1/60, ..., 1; index 0 keeps distance
        // 0.
        int count = (ControlPoints().Length - 1) * samplesPerSegment + 1;
        samples = new Vector3[count];
        sampleDistances = new float[count];
        for (int i = 0; i < count; i++) {
            samples[i] = GetPointBezier((float)i / (count - 1));
            if (i > 0) {
                sampleDistances[i] = sampleDistances[i - 1] + Vector3.Distance(samples[i - 1], samples[i]);
            }
        }
    }

    // Index of the sample that starts the piece holding the given distance, searching on from the hint.
    private int FindSegment(float distance, int segmentHint) {
        // A hint past the target restarts from the first piece, or else the walk steps forward, so
        // passing the last index keeps forward queries short. With distances 0, 1, 2, 3 and target
        // 2.5 it returns 2.
        int i = Mathf.Clamp(segmentHint, 0, samples.Length - 2);
        if (sampleDistances[i] > distance) {
            i = 0;
        }
        while (i < samples.Length - 2 && sampleDistances[i + 1] < distance) {
            i++;
        }
        return i;
    }

    public InternalPointInfo GetInternalPointData(float progress, int segmentReached) {
        Sample();
        float distance = Mathf.Clamp01(progress) * internalLength;
        int i = FindSegment(distance, segmentReached);
        float piece = sampleDistances[i + 1] - sampleDistances[i];
        // A zero-length piece, from repeated control points, yields its start point.
        float t = piece > 0f ? (distance - sampleDistances[i]) / piece : 0f;
        InternalPointInfo info;
        info.pos = Vector3.Lerp(samples[i], samples[i + 1], t);
        info.dir = (samples[i + 1] - samples[i]).normalized;
        return info;
    }

    public Vector3 GetPos(float progress) {
        return GetInternalPointData(progress, 0).pos;
    }

    public Vector3 GetDir(float progress) {
        return GetInternalPointData(progress, 0).dir;
    }

    public bool IsInInvisibleZone(float progress) {
        // Half-open window; with both bounds left at 0 it is never true.
        return progress >= invisibleZoneStart && progress < invisibleZoneEnd;
    }

    public float GetDistanceToPath(Vector3 point, out float progress) {
        Sample();
        float best = float.MaxValue;
        progress = 0f;
        for (int i = 0; i < samples.Length - 1; i++) {
            Vector3 piece = samples[i + 1] - samples[i];
            float sqr = Vector3.Dot(piece, piece);
            // Projects the point onto each piece, clamped to its ends; the first closest piece
            // wins ties, and its progress is the interpolated distance over the total length.
            float t = sqr > 0f ? Mathf.Clamp01(Vector3.Dot(point - samples[i], piece) / sqr) : 0f;
            float distance = Vector3.Distance(point, samples[i] + piece * t);
            if (distance < best) {
                best = distance;
                progress = Mathf.Lerp(sampleDistances[i], sampleDistances[i + 1], t) / internalLength;
            }
        }
        return best;
    }

    void OnDrawGizmos() {
        Gizmos.color = color;
        for (float t = 0f; t <= 1f; t += 0.01f) {
            Gizmos.DrawSphere(GetPointBezier(t), 0.1f);
        }
    }
}
