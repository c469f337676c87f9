/*
 * Gold gift that spawns a Coin at its position carrying money, 20 by default; it is always
 * available.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Effects/Gift/Gold")]
public class GiftGold : Gift {

	public Coin coin;
	public int money = 20;

	public override void Open() {
		Coin coinInst = Instantiate(coin, transform.position, transform.rotation);
		coinInst.money = money;
	}

	public override bool IsAvailable() {
		return true;
	}
}
