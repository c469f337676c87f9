using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tower targeting base. Trigger events keep a list of the monsters inside the tower's trigger,
/// and a monster that enters while there is no target causes an AttackMonster broadcast, which
/// subclasses handle by setting target and switching state. A target that leaves is cleared.
/// TryToShoot first drops destroyed monsters, then offers the earliest-entered one still listed.
/// </summary>
public class AIBaseTower : MonoBehaviour {

	public SphereCollider rangeCollider;
	List<Monster> monstersInRange;

	[HideInInspector]
	public Monster target;

	void Awake()
	{
		monstersInRange = new List<Monster>();
		target = null;
	}

	void OnTriggerEnter(Collider other)
	{
		Monster monster = other.GetComponent<Monster>();
		if (monster != null)
		{
			monstersInRange.Add(monster);
			if (target == null)
				BroadcastMessage("AttackMonster", monster);
		}
	}

	void OnTriggerExit(Collider other)
	{
	    Monster monster = other.GetComponent<Monster>();
		if (monster != null)
		{
			monstersInRange.Remove(monster);
			if (monster == target)
				target = null;
		}
	}

	void RemoveMissingMonsters()
	{
		// Iterating backwards keeps the remaining indices valid during removal, and the null check
		// also matches destroyed Unity objects.
		for (int i = monstersInRange.Count - 1; i >= 0; i--)
		{
			if (monstersInRange[i] == null)
			{
				monstersInRange.RemoveAt(i);
			}
		}
	}

	public void TryToShoot()
	{
		RemoveMissingMonsters();
		if (monstersInRange.Count != 0)
		{			
			BroadcastMessage("AttackMonster", monstersInRange[0]);
		}
	}
	
	public void LookAtTarget()
	{
		if (target != null)
		{
			Quaternion targetRotation;
			Vector3 position = new Vector3(target.transform.position.x, transform.position.y, target.transform.position.z);
			Helpers.LookAtOverTime(transform, position, 6, out targetRotation);
			transform.rotation = targetRotation;
		}
	}
}
