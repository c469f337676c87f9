/*
 * Tower attack state that, on the attack animation event, spawns the explosive prefab at the throw
 * anchor facing the tower's rotation and aims it at the target.
 */
using UnityEngine;

namespace Tower {
  [AddComponentMenu("Scripts/AI/StateMachine/States/Tower/Throw")]
	public class Throw : Attack {
    public Transform snapThrow;
    public Explosive explosiveToThrow;
		
		public Throw() { }

    public override void Enter() {
      base.Enter();
    }

    [AnimationEventCallback]
    public void OnAttack() {
      if (!aiTower.target) {
        return;
      }
      GameObject explosiveObj = Instantiate(explosiveToThrow.gameObject, 
                                         snapThrow.position, 
                                         gameObject.transform.rotation);
      Explosive explosive = explosiveObj.GetComponent<Explosive>();
      // Passes a snapshot of the target's position, not the target object.
      explosive.target = aiTower.target.transform.position;
    }

    public override void Exit() {
      base.Exit();
    }
	}
}
