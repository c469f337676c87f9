using UnityEngine;

[AddComponentMenu("Scripts/Effects/Gift/Health")]
public class GiftHealth : Gift {

	public Medpack medpack;

	public override void Open() {
		Medpack medpack_i = Instantiate(medpack, transform.position, transform.rotation) as Medpack;
	}

	public override bool IsAvailable() {
		ItemProgress progress = GetComponent<ItemProgress>();
		return !progress.IsLocked();
	}
}
