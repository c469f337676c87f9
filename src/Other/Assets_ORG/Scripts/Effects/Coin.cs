/*
 * Effect holding a money amount that an animation event adds to player progress.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Effects/Coin")]
public class Coin : Effect {

	public int money;

	[AnimationEventCallback]
	public void OnMoneyTake() {
		PlayerProgressInstance.instance.CollectMoney(money);
	}
}
