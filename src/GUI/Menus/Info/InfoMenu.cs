using UnityEngine;
using UnityEngine.UI;

namespace Menus {

[AddComponentMenu("Scripts/GUI/Menus/Info Menu")]

[RequireComponent (typeof (ShowInfoBannerListener))]

public class InfoMenu : Menu
{
    public Image image;
    public Text text;
    public Text reward;
    
	[HideInInspector]
	public InfoBanner info
    {
        set
        {
            image.sprite = value.image;
            text.text = value.info.GetString();
            reward.text = value.target.GetComponent<Monster>().moneyDrop.ToString();
            value.progress.shown = true;
        }
    }
}

} //namespace
