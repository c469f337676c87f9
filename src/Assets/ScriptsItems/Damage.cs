/*
 * Rolls a damage value between the min and max damage, raised by the damage upgrade. A critical
 * hit, chosen by percent chance, doubles the upgrade bonus only.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Items/Damage")]
public class Damage : MonoBehaviour
{
    public Health.DamageFrom type;
    public int minDamage, maxDamage;
    public Upgrade damage;

    [Range(0, 100)]
    public float criticalHitChance = 10;

    public int GetDamage(ref bool critical)
    {
        int upgradeDamage = 0;

        if (damage != null)
        {
            upgradeDamage = damage.GetValue();
        }

        critical = Random.Range(0.0f, 100.0f) < criticalHitChance;

        if (critical)
        {
            upgradeDamage *= 2;
        }

        // The integer Range excludes its upper bound, hence the +1. With min 5, max 8 and a
        // critical upgrade of 3 doubled to 6, the result is 11 to 14.
        return Random.Range(minDamage + upgradeDamage, maxDamage + upgradeDamage + 1);
    }
}
