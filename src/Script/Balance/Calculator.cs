/*
 * GenerateGroupWithDiff takes the best damage per second from GetWeaponData, among weapons
 * unlocked at the given episode and level, and the mean WalkTime of the candidate monsters. Their
 * product times diff is a health budget. The budget is filled by random draws, which are then
 * counted per type and given a spawn interval.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Balance
{
	/// <summary>
	/// Generates monster groups whose difficulty follows a difficulty factor.
	/// A group's difficulty is its monsters' total health against the damage the player's weapons
	/// can deal while the monsters walk the path to the end of its range zone.
	/// </summary>
	public static class Calculator
	{
		// Seconds of one shot cycle of the player (PlayerAI.Shoot waits 0.583 / rateOfFire).
		const float shotCycle = 0.583f;
		const int maxMonsters = 100;

		static WeaponData GetWeaponData(int episodeReached, int levelReached)
		{
			WeaponData weaponData = new WeaponData();
			Arsenal arsenal = Object.FindObjectOfType<Arsenal>();
			if (arsenal == null) {
				return weaponData;
			}
			foreach (Item item in arsenal.weaponData.items) {
				Weapon weapon = item.GetComponent<Weapon>();
				Damage damage = item.GetComponent<Damage>();
				if (weapon == null || damage == null || item.GetComponent<ItemProgress>().IsLocked(episodeReached, levelReached)) {
					continue;
				}
				float averageDamage = (damage.minDamage + damage.maxDamage) / 2f;
				// Example: damage 10 to 20 averages 15; with superBullets 2 and rateOfFire 1, 15 ×
				// 2 / 0.583 ≈ 51.5, rounded up to 52.
				int dps = Mathf.CeilToInt(averageDamage * weapon.superBullets * weapon.rateOfFire / shotCycle);
				if (dps > weaponData.dps) {
					weaponData.dps = dps;
				}
			}
			return weaponData;
		}

		static float WalkTime(Monster monster, PathData pathData)
		{
			Data data = monster.GetComponent<Data>();
			float velocity = data != null && data.averageVelocity > 0f ? data.averageVelocity : 1f;
			// Example: length 20, rangeZoneEnd 0.5 and velocity 2 give 5 seconds; missing Data, or
			// a velocity of 0 or less, counts as 1.
			return pathData.length * pathData.rangeZoneEnd / velocity;
		}

		public static MonsterGroup GenerateGroupWithDiff(float diff, GameStructure gameStructure, PathData pathData, Monster[] monsters, int episodeReached, int levelReached)
		{
			WeaponData weaponData = GetWeaponData(episodeReached, levelReached);
			float walkTime = 0f;
			foreach (Monster monster in monsters) {
				walkTime += WalkTime(monster, pathData) / monsters.Length;
			}
			weaponData.dpsTime = walkTime;
			float healthBudget = diff * Mathf.Max(1, weaponData.dps) * weaponData.dpsTime;

			int[] counts = new int[monsters.Length];
			float health = 0f;
			int total = 0;
			// One monster is always drawn, then more until the summed maxHealth reaches the budget
			// or 100 are drawn; a budget of 100 with 40-health monsters gives three.
			while (monsters.Length > 0 && total < maxMonsters && (total == 0 || health < healthBudget)) {
				int index = Random.Range(0, monsters.Length);
				counts[index]++;
				total++;
				health += monsters[index].GetComponent<Health>().maxHealth;
			}

			List<MonsterType> types = new List<MonsterType>();
			for (int i = 0; i < monsters.Length; i++) {
				if (counts[i] > 0) {
					MonsterType type = new MonsterType();
					type.entity = monsters[i];
					type.count = counts[i];
					types.Add(type);
				}
			}

			MonsterGroup group = new MonsterGroup();
			group.monsters = types.ToArray();
			// A 5 s walk and 3 monsters give 5 / 3 / 2 ≈ 0.83 s; 0.2 s is the floor.
			group.monsterSpawnInterval = Mathf.Max(0.2f, walkTime / Mathf.Max(1, total) / 2f);
			return group;
		}
	}
}
