/*
 * Moves a bullet from its spawn position toward target, with speed as the travel time in seconds.
 * On the first frame that progress t exceeds 1, it fires the GoToHit trigger and raises a
 * PlayerHitEvent carrying damage, and only once.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Effects/BulletsNPC")]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(SphereCollider))]
[AnimatorTrigger("GoToHit")]
public class BulletsNPC : Effect {

	[HideInInspector]
	public Vector3 target;

	[HideInInspector]
	public int damage;

	[Tooltip("Speed of bullet in seconds - how much time is required to travel the distance.")]
	public float speed = 1f;

	private Vector3 start;
	private float startTime;
	private bool targetReached = false;

	void Start() {
		startTime = Time.time;
		start = transform.position;
	}

	// Update is called once per frame
	void Update () {
		// Progress is elapsed time over speed, so with speed 2 it reaches 0.5 after one second; a
		// speed of 0 gives no finite progress.
		float t = (Time.time - startTime) / speed;

		Vector3 nextPos = Helpers.MoveLinear(start, target, t);

		if (!targetReached)
			transform.position = nextPos;

		if (!targetReached && t > 1) {
			GetComponent<Animator>().SetTrigger("GoToHit");
			targetReached = true;
			OnBulletsHit();
		}
	}

	private void OnBulletsHit() {
		EventManager.instance.RaiseEvent(new PlayerHitEvent(damage));
	}
}
