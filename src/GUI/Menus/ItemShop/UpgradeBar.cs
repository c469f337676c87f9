/*
 * Stores the current and maximum upgrade counts, then destroys and rebuilds the stack's children
 * through GUIUtils.Stack on each UpdateData call.
 */
using UnityEngine;

namespace Menus
{
    [AddComponentMenu("Scripts/GUI/Menus/UpgradeBar")]
    public class UpgradeBar : GUIUtils.Stack
    {
        public Sprite full;
        public Sprite empty;
        public GameObject prefab;

		[HideInInspector]
        public int maxUpgrades;
        [HideInInspector]
        public int currentUpgrades;

        public void UpdateData(int current, int max)
        {
            maxUpgrades = max;
            currentUpgrades = current;
			DestroyChild();
            // Half the full sprite's texture width is passed, divided as integers: a texture 65
            // pixels wide gives 32.
            CreateStackChild(currentUpgrades, maxUpgrades, full.texture.width / 2, prefab, full, empty, false);
			UpdateStackChild(currentUpgrades, maxUpgrades);
		}
    }
}
