/*
 * Makes a dead body sink out of view: after a random 10 to 25 second wait it moves the object
 * straight down over 20 seconds, then destroys it.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("Scripts/Actor/Corpse")]
public class Corpse : MonoBehaviour {

  private Vector3 sinkPosition;
  private Vector3 startPosition;
  private float sinkStart;
  private bool startSink;

  private float sinkTime = 20.0f;
  private float minWaitBeforeSink = 10.0f;
  private float maxWaitBeforeSink = 25.0f;

  public Corpse() {
	}

  private void Start() {
    Mesh mesh = GetComponentInChildren<MeshFilter> ().mesh;
    mesh.RecalculateBounds ();
    startPosition = transform.position;
    sinkPosition = startPosition;
    // The drop depth is taken from the z size of the mesh bounds, measured in mesh space.
    sinkPosition.y -= mesh.bounds.size.z;

    StartCoroutine (SinkTimedown ());
  }

  IEnumerator SinkTimedown() {
    float waitBeforeSink = Random.Range (minWaitBeforeSink, maxWaitBeforeSink);
    yield return new WaitForSeconds (waitBeforeSink);

    sinkStart = Time.time;
    startSink = true;
  }

  private void Update() {
    if (startSink) {
      // Goes past 1 after sinkTime, e.g. 25 s in gives 1.25, which triggers the destroy.
      float percent = (Time.time - sinkStart) / sinkTime;
      transform.position = Helpers.MoveLinear(startPosition, sinkPosition, percent);

      if (percent > 1.0f) {
        Destroy(gameObject);
      }
    }
  }
}
