/*
 * Tracks an item's total rounds and the rounds loaded in its clip. It also handles buying rounds
 * with player money and two ways of reloading. currentAmmo includes the rounds already in the
 * clip, because Shoot lowers both counts.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Items/Ammo")]
public class Ammo : MonoBehaviour
{
    public enum ReloadType
    {
        FillClip,
        OneByOne
    }

    [Tooltip("Maximum ammunitions for this weapon. For Weapons this is max Bullets and for Explosives this is max Projectiles.")]
    public int maxAmmo;
    [Tooltip("Used for Shotgun.")]
    public bool infiniteAmmo = false;
    public int currentAmmo;

    [Tooltip("For Weapons this is the size of the clip. For explosives this must be equal to maxAmmo since there are no clips.")]
    public int maxAmmoInClip;
    [HideInInspector]
    public int currentAmmoInClip;

    public ReloadType reloadType;

    // You can buy ammo for gold.
    [Tooltip("The price for one Explosive Projectile or Weapon Bullet.")]
    public int ammoPrice;

    public Upgrade ammo;

    /// <summary>
    /// Clip capacity is the base clip size plus the ammo upgrade value; for example, 5 plus 1 gives
    /// 6.
    /// </summary>
    public int GetMaxBullets()
    {
		return maxAmmoInClip + ammo.GetValue();
    }

    /// <summary>
    /// Offers to fill up to maxAmmo, but at most one clip. With maxAmmo 30 and clip size 10, a
    /// player holding 27 gets 3 and a player holding 5 gets 10.
    /// </summary>
    public int GetBuyAmmoAmount()
    {
        int bullets = maxAmmo - currentAmmo;
        bullets = Mathf.Clamp(bullets, 0, maxAmmoInClip);
        return bullets;
    }

    /// <summary>
    /// False if the purchase would push the total over maxAmmo, or if the player's money is below
    /// the total price.
    /// </summary>
    public bool CanBuyAmmo(int amount)
    {
        return !(currentAmmo + amount > maxAmmo || PlayerProgressInstance.instance.data.money < ammoPrice * amount);
    }

    public void GiveAmmoGift(int amount)
	{
		currentAmmo += amount;
		currentAmmo = Mathf.Clamp(currentAmmo, 0, maxAmmo);
	}

    /// <summary>
    /// Subtracts the price without testing the balance, so it relies on a prior CanBuyAmmo check.
    /// </summary>
    public void BuyAmmo(int amount)
    {
        currentAmmo += amount;
        PlayerProgressInstance.instance.data.money -= ammoPrice * amount;
    }

    /// <summary>
    /// True whenever at least one round is loaded, not only when the clip is full.
    /// </summary>
    public bool IsFullBarrel()
    {
        return currentAmmoInClip > 0;
    }

    public void Shoot()
    {
        if (currentAmmoInClip > 0)
			currentAmmoInClip--;

        if (currentAmmo > 0)
            currentAmmo--;
    }

    public bool CanRealod()
    {
        if (infiniteAmmo)
        {
            return true;
        }

        return currentAmmo > 0;
    }

    public bool NeedReload()
    {
        // A reload is needed only while the clip is below capacity and there are unloaded rounds,
        // or ammo is infinite.
        return currentAmmoInClip < GetMaxBullets() && (infiniteAmmo || currentAmmoInClip < currentAmmo);
    }

    public void Reload()
    {
        if (!NeedReload())
            return;

        if (!CanRealod())
            return;

		if (currentAmmoInClip < GetMaxBullets())
		{
			if (reloadType == ReloadType.OneByOne)
			{
				++currentAmmoInClip;
			}
			else
			{
				// FillClip loads as many as the total allows. With capacity 6 and 4 rounds left,
				// the clip becomes 4, whereas OneByOne adds a single round per call.
				int maxBullets = GetMaxBullets();
				int bullets = Mathf.Min(maxBullets, currentAmmo);
				currentAmmoInClip = bullets;
			}
		}
    }
}
