/*
 * Thrown explosive that flies toward target along ObjectMover's path while spinning. After one
 * second it detonates: it spawns its explosion effect, hands it the Damage reference and destroys
 * itself.
 */
using UnityEngine;

[RequireComponent(typeof(ItemUI))]
[RequireComponent(typeof(Ammo))]
[RequireComponent(typeof(Item))]
[AddComponentMenu("Scripts/Player/Explosive")]
[RequireComponent(typeof(ItemProgress))]
public class Explosive : MonoBehaviour {

    public Damage damageReference;

	private ObjectMover mover;

    [HideInInspector]
    public Vector3 target;

    private float startTime;
	private Vector3 start;
    public StateEffect explosion;

	void Start() {
		startTime = Time.time;
		start = transform.position;
		mover = GetComponent<ObjectMover>();
	}

	void Update () {
	    var onEndExplode = false;
		var diff = Time.time - startTime;

		var pos = mover.NextPosition(start, target, diff);
		
        transform.Rotate(new Vector3(180 * Time.deltaTime, 180 * Time.deltaTime, 0));

		// onEndExplode is a local, so it only stops the position update in the frame that
		// detonates; the destroy then ends further updates.
		if (! onEndExplode && diff > 1f) {
			onEndExplode = true;
			BroadcastMessage("OnDetonate");
		}

	    if (! onEndExplode) {
 	    	transform.position = pos;
	    }
	}

    public void OnDetonate() {
	    explosion.parent = transform;
	    // This sets the explosive's own rotation, undoing the spin before the effect starts.
	    explosion.parent.rotation = Quaternion.identity;
	    var go = explosion.Start(transform) as GameObject;
	    if (go != null) {
	        var explosion = go.GetComponent<Explosion>();
	        explosion.damageRef = damageReference;
	    }
		Destroy(gameObject);
	}
}
