/*
 * Shows the tutorial under the second child of the Weapons transform on the canvas. It ends once
 * OnItemSelected receives an item with a Weapon component, and it never replays.
 */
using UnityEngine;

public class WeaponSwitchTutorial : TutorialBase
{
	private Canvas canvas;
	private bool weaponSwitched;

	public override bool ReplayCondition()
	{
		return false;
	}

	public override bool TerminateCondition()
	{
		return weaponSwitched;
	}

	public void OnItemSelected(Item item)
	{
		if (item.GetComponent<Weapon>() != null)
		{
			weaponSwitched = true;
		}
	}

	private void Start()
	{
		canvas = FindObjectOfType<Canvas>();

		Transform arsenalItems = Helpers.FindRecursive(canvas.transform, "Weapons");
		RectTransform recoil = arsenalItems.transform.GetChild(1) as RectTransform;

		PlayTutorial(recoil);
	}
}
