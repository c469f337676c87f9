/*
 * Places the tutorial under HealthbarParent so it follows the scene's TowerMilestone. It ends when
 * the milestone is destroyed, since a destroyed Unity object compares equal to null.
 */
using UnityEngine;

public class TowerCreateTutorial : TutorialBase
{
	private TowerMilestone milestone;

	public override bool ReplayCondition()
	{
		return false;
	}

	public override bool TerminateCondition()
	{
		return milestone == null;
	}

	void Start()
	{
		Canvas canvas = FindObjectOfType<Canvas>();
		Transform healthParent = Helpers.FindRecursive(canvas.transform, "HealthbarParent");

		milestone = FindObjectOfType<TowerMilestone>();

		if (healthParent && milestone)
		{
			PlayTutorialOverObject(healthParent, milestone.transform);
		}
	}
}
