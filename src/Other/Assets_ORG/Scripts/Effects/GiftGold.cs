using UnityEngine;

[AddComponentMenu("Scripts/Effects/Gift/Gold")]
public class GiftGold : Gift {

	public Coin coin;
	public int money = 20;

	public override void Open() {
		Coin coin_i = Instantiate(coin, transform.position, transform.rotation);
		coin_i.money = money;
	}

	public override bool IsAvailable() {
		return true;
	}
}
