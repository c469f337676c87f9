/*
 * Waits until a HealthbarParent exists under the canvas and the spawner reports wave 1. It then
 * attaches the tutorial to the first Monster found and ends once that monster gains a Corpse
 * component. It never replays.
 */
using UnityEngine;

[AddComponentMenu("Scripts/GUI/Tutorial/Shooting")]
public class ShootingTutorial : TutorialBase
{
	private SpawningManager spawningManager;
	private Transform tutorialParent;
	private GameObject monsterObject;
	private Canvas canvas;

	private bool created = false;

	public override bool ReplayCondition()
	{
		return false;
	}

	public override bool TerminateCondition()
	{
		if (created && monsterObject)
		{
			Corpse corpse = monsterObject.GetComponent<Corpse>();

			if (corpse != null)
			{
				return true;
			}
		}

		return false;
	}

	private void Start ()
	{
		spawningManager = FindObjectOfType<SpawningManager>();
		canvas = FindObjectOfType<Canvas>();
	}

	void Update()
	{
		// The lookup is retried every frame until the healthbar parent exists.
		if (tutorialParent == null)
		{
			tutorialParent = Helpers.FindRecursive(canvas.transform, "HealthbarParent");
		}

		if (tutorialParent == null)
		{
			return;
		}

		// The created flag makes the tutorial start only once, even while wave 1 continues.
		if (!created && spawningManager.currentWave == 1)
		{
			Monster monster = FindObjectOfType<Monster>();

			if (monster)
			{
				PlayTutorialOverObject(tutorialParent.transform, monster.transform);

				monsterObject = monster.gameObject;

				created = true;
			}
		}


	}

}
