/*
 * Health gift that spawns a Medpack at its position; it is available only while this object's
 * ItemProgress is unlocked.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Effects/Gift/Health")]
public class GiftHealth : Gift {

	public Medpack medpack;

	public override void Open() {
		Instantiate(medpack, transform.position, transform.rotation);
	}

	public override bool IsAvailable() {
		ItemProgress progress = GetComponent<ItemProgress>();
		return !progress.IsLocked();
	}
}
