/*
 * Keeps a single progress object, created and filled from the save the first time instance is
 * read. Besides the serialized data it mirrors item ammo, upgrade levels and skin locks, which
 * live on ItemPool and SkinData assets loaded with Resources: SaveToFile copies them into data by
 * list position before writing, and LoadFromFile copies them back. Both rely on AllItems and
 * AllSkins giving the same order each time.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's progress, loaded from the save on first use.
/// </summary>
public class PlayerProgressInstance {

    private static PlayerProgressInstance progressInstance;

    public static PlayerProgressInstance instance {
        get {
            if (progressInstance == null) {
                progressInstance = new PlayerProgressInstance();
                progressInstance.LoadFromFile();
            }
            return progressInstance;
        }
    }

    /// <summary>
    /// Stays at the defaults (episode 1, level 1) when no save exists.
    /// </summary>
    public PlayerProgressData data = new PlayerProgressData();

    // The level being played, set by LevelMilestone.
    public int currentEpisode = 1;
    public int currentLevel = 1;

    // Money won in this level.
    public int moneyLevel;

    /// <summary>
    /// Adds to both the saved total and this level's tally.
    /// </summary>
    public void CollectMoney(int amount) {
        data.money += amount;
        moneyLevel += amount;
    }

    public void OnLevelCompleted() {
        // Only finishing the furthest level reached advances it: with levelReached 3, winning
        // level 3 moves it to 4 and raises the event for (1, 3), while replaying level 2 changes
        // nothing. episodeReached is left as it is.
        if (currentEpisode != data.episodeReached || currentLevel != data.levelReached) {
            return;
        }
        data.levelReached++;
        EventManager.instance.RaiseEvent(new LevelRechedEvent(currentEpisode, currentLevel));
    }

    private static List<Item> AllItems() {
        List<Item> items = new List<Item>();
        // An item in several pools is kept once, at its first position.
        foreach (ItemPool pool in Resources.LoadAll<ItemPool>("")) {
            foreach (Item item in pool.items) {
                if (!items.Contains(item)) {
                    items.Add(item);
                }
            }
        }
        return items;
    }

    private static List<Skin> AllSkins() {
        List<Skin> skins = new List<Skin>();
        foreach (SkinData skinData in Resources.LoadAll<SkinData>("")) {
            skins.AddRange(skinData.skins);
        }
        return skins;
    }

    private static int UpgradeLevel(Upgrade upgrade) {
        // A missing upgrade saves as level 0, and loading skips it.
        return upgrade != null ? upgrade.level : 0;
    }

    private static void SetUpgradeLevel(Upgrade upgrade, int level) {
        if (upgrade != null) {
            upgrade.level = level;
        }
    }

    public void SaveToFile() {
        List<Item> items = AllItems();
        data.items = new ItemData[items.Count];
        for (int i = 0; i < items.Count; i++) {
            Ammo ammo = items[i].GetComponent<Ammo>();
            Damage damage = items[i].GetComponent<Damage>();
            Duration duration = items[i].GetComponent<Duration>();
            data.items[i] = new ItemData();
            // Items lacking a component save zeros for its fields.
            data.items[i].currentAmmo = ammo != null ? ammo.currentAmmo : 0;
            data.items[i].ammoLevel = ammo != null ? UpgradeLevel(ammo.ammo) : 0;
            data.items[i].damageLevel = damage != null ? UpgradeLevel(damage.damage) : 0;
            data.items[i].durationLevel = duration != null ? UpgradeLevel(duration.duration) : 0;
        }

        List<Skin> skins = AllSkins();
        data.skinsLocked = new bool[skins.Count];
        for (int i = 0; i < skins.Count; i++) {
            data.skinsLocked[i] = skins[i].locked;
        }

        Serializer.Save(data);
    }

    private void LoadFromFile() {
        if (!Serializer.SaveExists()) {
            return;
        }
        // The loaded values are then written onto the shared item and skin assets themselves.
        data = Serializer.Load();

        List<Item> items = AllItems();
        // Stops at the shorter list, so items beyond the saved count keep their asset values.
        for (int i = 0; i < items.Count && i < data.items.Length; i++) {
            Ammo ammo = items[i].GetComponent<Ammo>();
            if (ammo != null) {
                ammo.currentAmmo = data.items[i].currentAmmo;
                SetUpgradeLevel(ammo.ammo, data.items[i].ammoLevel);
            }
            Damage damage = items[i].GetComponent<Damage>();
            if (damage != null) {
                SetUpgradeLevel(damage.damage, data.items[i].damageLevel);
            }
            Duration duration = items[i].GetComponent<Duration>();
            if (duration != null) {
                SetUpgradeLevel(duration.duration, data.items[i].durationLevel);
            }
        }

        List<Skin> skins = AllSkins();
        for (int i = 0; i < skins.Count && i < data.skinsLocked.Length; i++) {
            skins[i].locked = data.skinsLocked[i];
        }
    }
}
