/*
 * Shows the explosive tutorial on the canvas at Start, but only if the first explosive item has
 * rounds left. It counts as replayable while that count is unchanged, meaning no explosive has
 * been used yet.
 */
using UnityEngine;

[AddComponentMenu("Scripts/GUI/Tutorial/Explosive")]
public class ExplosiveTutorial : TutorialBase
{
	private Canvas canvas;

	private Ammo explosiveAmmo;
	private int startAmmo;

	private void Start()
	{
		canvas = FindObjectOfType<Canvas>();

		Arsenal arsenal = FindObjectOfType<Arsenal>();
		explosiveAmmo = arsenal.explosiveData.items[0].GetComponent<Ammo>();


		startAmmo = explosiveAmmo.currentAmmo;

		if (explosiveAmmo.currentAmmo > 0)
		{
			PlayTutorial(canvas.transform);
		}
	}

	public override bool ReplayCondition()
	{
		return startAmmo == explosiveAmmo.currentAmmo;
	}
}
