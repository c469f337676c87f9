/*
 * Priced upgrade track where level counts the levels bought, from 0 to levels.Length, and the last
 * bought level sets the value.
 */
using System;
using UnityEngine;

[Serializable]
public class Upgrade {

	[Serializable]
	public class Level {

		public int value;

		public int price;

	}

	public Level[] levels;

	public int level;

	public bool IsMaxLevel() {
		return level == levels.Length;
	}

    public int NextLevelPrice() {
        int levelNumber = level;
        // At max level the index is clamped, so the last level's price is returned.
        levelNumber = Mathf.Clamp(levelNumber, 0, levels.Length - 1);
        return levels[levelNumber].price;
    }

	public void BuyLevel() {
		int upgradePrice = NextLevelPrice();
		level++;
		level = Mathf.Clamp(level, 0, levels.Length);
		PlayerProgressInstance.instance.data.money -= upgradePrice;
	}

	public bool CanBuyLevel() {
		return PlayerProgressInstance.instance.data.money >= NextLevelPrice();
	}

	public int GetValue() {
		int value = 0;
		if (level > 0) {
			// With values {10, 20, 30}, level 2 returns 20; level 0 returns 0.
			value = levels[level - 1].value;
		}
		return value;
	}

	public int GetFullUpgradePrice() {
		int sum = 0;
		foreach (Level l in levels) {
			sum += l.price;
		}
		return sum;
	}

}
