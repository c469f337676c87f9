/*
 * A mage tower controller that starts in Idle. When it receives AttackMonster with a non-null
 * monster, it sets that monster as the target and enters Magic through the GoToShoot trigger.
 */
using UnityEngine;
using Tower;

[AddComponentMenu("Scripts/Tower/AIMage")]
[RequireComponent (typeof (StateMachine))]
[RequireComponent (typeof (Magic))]
[RequireComponent (typeof (SphereCollider))]
[RequireComponent (typeof (Idle))]
public class AIMage : AIBaseTower {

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
		FSM.ChangeState(typeof (Magic), "GoToShoot");
	}
}
