/*
 * A catapult tower controller that starts in Idle. When it receives AttackMonster with a non-null
 * monster, it makes that monster the target and switches to the Throw state with the GoToShoot
 * trigger.
 */
using UnityEngine;
using Tower;

[RequireComponent (typeof (Idle))]
[RequireComponent (typeof (Throw))]
[RequireComponent (typeof (SphereCollider))]
[RequireComponent (typeof (StateMachine))]
[RequireComponent (typeof (Damage))]
[AddComponentMenu("Scripts/Tower/AICatapult")]
public class AICatapult : AIBaseTower {

	void Start () {
		StateMachine FSM = GetComponent<StateMachine>();
		FSM.ChangeState(typeof(Idle));
	}
	
	void AttackMonster(Monster monster)
	{
		if (monster == null)
			return;

		target = monster;

		StateMachine FSM = GetComponent<StateMachine>();
		FSM.ChangeState(typeof (Throw), "GoToShoot");
	}
}
