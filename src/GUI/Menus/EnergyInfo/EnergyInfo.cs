using UnityEngine;
using UnityEngine.UI;

namespace Menus {

[AddComponentMenu("Scripts/GUI/Menus/EnergyInfo")]

public class EnergyInfo : Menu
{
	public Energy energyCmp;
	public Text refillIn;
	public Text countdown;
	public RectTransform refillOption;
	public Button refillButton;

	void Update()
    {
		base.Update();

		if( energyCmp.energy == energyCmp.maxEnergy )
		{
			refillIn.enabled = false;
			countdown.enabled = false;
		}
		else
		{
			refillIn.enabled = true;
			countdown.enabled = true;
			System.TimeSpan time = new System.TimeSpan( 0, 0, (int) energyCmp.refillTime);
			System.TimeSpan dif = System.DateTime.Now - PlayerProgressInstance.instance.data.energyData.lastEnergyRefillStart;
			time -= dif;
			countdown.text = time.Minutes + ":" + time.Seconds.ToString("D2");
		}

		refillOption.gameObject.SetActive( energyCmp.energy == 0 );
		if( refillOption.gameObject.activeInHierarchy )
		{
			//find the text inside the button
			Transform t = refillButton.gameObject.transform.FindChild("MoneyText");
			Text moneyText = t.GetComponent<Text>();

			moneyText.text = energyCmp.refillPrice.ToString();
		}
	}

	public void RefillNow()
	{
		if( energyCmp.refillPrice > PlayerProgressInstance.instance.data.money )
		{
			return;
		}

		PlayerProgressInstance.instance.data.money -= energyCmp.refillPrice;
		energyCmp.RefillNow();
		//raise event to show the animated money flying up
		string str = "-"+energyCmp.refillPrice.ToString();
		EventManager.instance.RaiseEvent( new TextFadeUpEvent(str, refillButton.transform.position, 20, Color.white));
		PlayerProgressInstance.instance.SaveToFile();
	}
}

} //namespace
