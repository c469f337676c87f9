/*
 * A punching tower controller that starts in Idle. When it receives AttackMonster with a non-null
 * monster, it makes that monster the target and switches to the Punch state through the GoToShoot
 * trigger.
 */
using UnityEngine;
using Tower;

[RequireComponent (typeof (Idle))]
[RequireComponent (typeof (StateMachine))]
[RequireComponent (typeof (SphereCollider))]
[RequireComponent (typeof (Punch))]
[RequireComponent (typeof (Damage))]
[AddComponentMenu("Scripts/Tower/AIPunching")]
public class AIPunching : AIBaseTower {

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
		FSM.ChangeState(typeof (Punch), "GoToShoot");
	}
}
