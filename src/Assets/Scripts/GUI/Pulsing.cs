/*
 * Grows and shrinks the object around the scale it had at Start, using unscaled time so it keeps
 * moving when the time scale is zero. Unless startAtTime0 is set, it starts at a random phase.
 */
using UnityEngine;

[AddComponentMenu("Scripts/GUI/Pulsing")]
public class Pulsing : MonoBehaviour
{
    private float time;
    public float duration = 12;
    public float scale = 0.2f;
    public bool startAtTime0 = false;
    private Vector3 baseScale;
    void Start()
    {
        baseScale = transform.localScale;
        if (!startAtTime0)
        {
            time = Random.Range(0, duration);
        }
    }
    void Update()
    {
        time += Time.unscaledDeltaTime;
        // PingPong rises by 1/duration per second up to scale and then falls back. With the
        // defaults it reaches 1.2 times the base scale after 2.4 seconds.
        transform.localScale = baseScale * (1 + Mathf.PingPong(time / duration, scale));
    }
}
