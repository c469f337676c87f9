using UnityEngine;
using UnityEngine.UI;

namespace Menus {

[AddComponentMenu("Scripts/GUI/Menus/PotionScreen")]

public class PotionScreen : Menu
{
	public Text textCountdown;
	public int startCountdown = 3;
	[System.NonSerialized]
	private float showTime;
	public UnityEngine.Events.UnityEvent goToLevelMenu;
	public UnityEngine.Events.UnityEvent showPotionIAPMenu;
	public UnityEngine.Events.UnityEvent onResurrect;
	public ItemPool potionItems;

	void Start()
	{
		showTime = Time.realtimeSinceStartup;
	}

    void Update()
	{
		base.Update();

		int value = startCountdown - (int) Mathf.Floor( Time.realtimeSinceStartup - showTime );

		if( value < 0 )
		{
			Hide();
			goToLevelMenu.Invoke();
		}

		textCountdown.text = value.ToString();
	}

	public void Resurrect()
	{
		Item potion = potionItems.items[0];
		Ammo ammo = potion.GetComponent<Ammo>();
		if( ammo.currentAmmo == 0 )
		{
			showPotionIAPMenu.Invoke();
		}
		else
		{
			onResurrect.Invoke();
			VictoryManager victoryMng = FindObjectOfType<VictoryManager>();
			victoryMng.sceneCompleted = false;
		}
	}
}

} //namespace
