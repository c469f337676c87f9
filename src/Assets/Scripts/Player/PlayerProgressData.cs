using System;
using UnityEngine;

/// <summary>
/// The player's saved progress.
/// </summary>
[Serializable]
public class PlayerProgressData {

    [Serializable]
    public class EnergyData {
        public int currentEnergy;
        public DateTime lastEnergyRefillStart;
    }

    [Serializable]
    public class SettingsData {
        public bool musicOn = true;
        public bool sfxOn = true;
        public int languageIndex;
    }

    public int episodeReached = 1;
    public int levelReached = 1;
    public int money;
    public int skinId;
    public InfoBannerProgress[] monsterInfo;
    public EnergyData energyData = new EnergyData();
    public SettingsData settings = new SettingsData();

    // State of the item and skin prefabs, in the order of the ItemPool and SkinData assets.
    public ItemData[] items = new ItemData[0];
    public bool[] skinsLocked = new bool[0];
}
