/*
 * A gun tower controller that starts in Idle. When it receives AttackMonster with a non-null
 * monster, it sets the target, enters Shoot through GoToShoot, and then hands Shoot this tower's
 * range collider.
 */
using UnityEngine;
using Tower;

[RequireComponent (typeof (Shoot))]
[RequireComponent (typeof (Idle))]
[RequireComponent (typeof (Damage))]
[RequireComponent (typeof (SphereCollider))]
[RequireComponent (typeof (StateMachine))]
[AddComponentMenu("Scripts/Tower/AITower")]
public class AITower : AIBaseTower {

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
		FSM.ChangeState(typeof (Shoot), "GoToShoot");
		Shoot shoot = GetComponent<Shoot>();
		shoot.rangeCollider = rangeCollider;
	}
}
