using UnityEngine;
using UnityEngine.UI;

namespace Menus {

[AddComponentMenu("Scripts/GUI/Menus/Item Info Menu")]

public class ItemInfoMenu : Menu
{
    public Image image;
    public Text description;
	public Text itemName;
	public Text unlockedEpisode;
	public Text unlockedLevel;

	public void PreparePresentItemMenu( Sprite icon, LocalizedStringId name, LocalizedStringId description )
	{
		image.sprite = icon;
		itemName.text = name.GetString();
		this.description.text = description.GetString();
	}

	public void PrepareUnlockInfoMenu( LocalizedStringId name, int episode, int level )
	{
		itemName.text = name.GetString();
		unlockedEpisode.text = episode.ToString();
		unlockedLevel.text = level.ToString();
	}
}

} //namespace
