using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Menus {

[AddComponentMenu("Scripts/GUI/Menus/Item Shop")]

[RequireComponent (typeof (ItemSelectedEventListener))]

public class ItemShop : Menu
{
	public Text itemName;
	public Button buttonBullets;
	public Button buttonUpgrade;
	public AudioClip soundBuy;
	public AudioClip soundMax;
	public UpgradeBar weaponUpgrade;
    public HUD.ItemBar weaponbar;
	public LocalizedStringId textMaxId;
	private string textMax;
	[System.NonSerialized]
	private Item currentItem;
	[RangeAttribute (0, 100)]
	public float chanceOfInvokeOnUnableToBuy = 10;
	public UnityEvent onUnableToBuy;

	void OnUnableToBuy()
	{
		float percentChance = Random.Range (0f, 100f);
		if (percentChance < chanceOfInvokeOnUnableToBuy) {
			onUnableToBuy.Invoke ();
		}
	}

	void Start()
	{
		itemName.text = string.Empty;

        if (weaponbar != null)
        {
            SelectItem(weaponbar.itemData.items[0]);
        }

        textMax = textMaxId.GetString();
		
		OnEnable();
	}

	void OnEnable()
	{
		bool warning = false;
		bool noBullets = false;

		itemName.text = string.Empty;

		if( weaponbar != null )
		{
			Item firstItem = weaponbar.itemData.items[0];
			
			bool locked = firstItem.GetComponent<ItemProgress>().IsLocked();
			if( locked )
			{
				buttonUpgrade.onClick.RemoveAllListeners();
				buttonBullets.onClick.RemoveAllListeners();

				warning = true;
			}
			else
			{
				SelectItem( firstItem );
				noBullets = firstItem.GetComponent<Ammo>() == null;
			}

		}
		else
		{
			warning = true;
		}

		bool displayCenter = ! warning;
		buttonUpgrade.gameObject.SetActive(displayCenter);
		buttonBullets.gameObject.SetActive(displayCenter);
		weaponUpgrade.gameObject.SetActive(displayCenter);

		if( noBullets )
		{
			buttonBullets.gameObject.SetActive( false );
		}
	}

	public void OnItemSelected( Item item )
	{
		SelectItem( item );
	}

	public void SelectItem( Item item )
	{
		currentItem = item;

		buttonUpgrade.onClick.RemoveAllListeners();
		buttonBullets.onClick.RemoveAllListeners();

		Damage damageComp = currentItem.GetComponent<Damage>();
		Duration durationComp = currentItem.GetComponent<Duration>();
		Ammo ammoComp = currentItem.GetComponent<Ammo>();

		if( durationComp != null )
		{
			weaponUpgrade.UpdateData( durationComp.duration.level, durationComp.duration.levels.Length );
			SetUpgradeButton( ref buttonUpgrade, ref durationComp.duration, () => BuyUpgrade(ref buttonUpgrade, ref durationComp.duration) );
		}
		else if( damageComp != null )
		{
			weaponUpgrade.UpdateData( damageComp.damage.level, damageComp.damage.levels.Length );
			SetUpgradeButton( ref buttonUpgrade, ref damageComp.damage, () => BuyUpgrade(ref buttonUpgrade, ref damageComp.damage) );
		}

		if( ammoComp != null )
		{
			if( ammoComp.infiniteAmmo )
			{
				buttonBullets.transform.FindChild("LabelBiggerClip").gameObject.SetActive( true );
				buttonBullets.transform.FindChild("LabelBuyAmmo").gameObject.SetActive( false );
				SetUpgradeButton( ref buttonBullets, ref ammoComp.ammo, () => BuyUpgrade(ref buttonBullets, ref ammoComp.ammo) );
			}
			else
			{
				buttonBullets.transform.FindChild("LabelBuyAmmo").gameObject.SetActive( true );
				buttonBullets.transform.FindChild("LabelBiggerClip").gameObject.SetActive( false );
				SetBuyAmmoButton( ref buttonBullets, () => BuyAmmo(ref buttonBullets) );
			}
		}

		itemName.GetComponent<LocalizedString>().UpdateText( currentItem.uiName );
	}

	private void SetBuyAmmoButton( ref Button button, UnityAction onClick )
	{
		Ammo ammo = currentItem.GetComponent<Ammo>();

		int amount = 1;

		Weapon weapon = currentItem.GetComponent<Weapon>();
		if( weapon != null )
		{
			amount = ammo.GetBuyAmmoAmount();
		}

		int price = ammo.ammoPrice;
		price *= amount;

		string price_string = price.ToString();
		if( ammo.currentAmmo == ammo.maxAmmo )
		{
			price_string = textMax;

			button.GetComponent<AudioSource>().clip = soundMax;
		}
		else
		{
			button.GetComponent<AudioSource>().clip = soundBuy;
		}

		button.transform.FindChild("MoneyText").GetComponent<Text>().text = price_string;

		if( currentItem.GetComponent<Ammo>().CanBuyAmmo(amount) )
		{
			button.onClick.AddListener(onClick);
		}
		else
		{
			button.onClick.AddListener(()=>{
				OnUnableToBuy();
			});
		}
	}

	private void SetUpgradeButton( ref Button button, ref Upgrade upgrade, UnityAction onClick )
	{
		string price_string = string.Empty;


		if( upgrade.levels.Length == 0 )
		{
			price_string = string.Empty;
		}
		else
		if( upgrade.IsMaxLevel() )
		{
			price_string = textMax;

			button.GetComponent<AudioSource>().clip = soundMax;
		}
		else
		{
			price_string = upgrade.NextLevelPrice().ToString();

			button.GetComponent<AudioSource>().clip = soundBuy;
		}

		button.GetComponentInChildren<Text>().text = price_string;

		if( upgrade.levels.Length > 0 && ! upgrade.IsMaxLevel() && upgrade.CanBuyLevel() )
		{
			button.onClick.AddListener(onClick);
		}
		else
		{
			button.onClick.AddListener(()=>{
				OnUnableToBuy();
			});
		}
	}

	private void BuyUpgrade( ref Button button, ref Upgrade upgrade )
	{
		button.onClick.RemoveAllListeners();
		int price = upgrade.NextLevelPrice();
		upgrade.BuyLevel();
		SelectItem( currentItem );

		//raise event to show the animated money flying up
		string str = "-"+price;
		EventManager.instance.RaiseEvent( new TextFadeUpEvent(str, button.transform.position, 20, Color.white));

		AnalyticsHelper.ItemUpgradeUAE( currentItem, upgrade.level );

		//save data
		PlayerProgressInstance.instance.SaveToFile();
	}

	private void BuyAmmo( ref Button button )
	{
		button.onClick.RemoveAllListeners();
		int amount = 1;

		Ammo ammo = currentItem.GetComponent<Ammo>();
		Weapon weapon = currentItem.GetComponent<Weapon>();
		if( weapon != null )
		{
			amount = ammo.GetBuyAmmoAmount();
		}

		if( amount == 0 )
		{
			return;
		}

		ammo.BuyAmmo(amount);
		SelectItem( currentItem );

		//raise event to show the animated money flying up
		string str = "-"+amount*ammo.ammoPrice;
		EventManager.instance.RaiseEvent( new TextFadeUpEvent(str, button.transform.position, 20, Color.white));

		//save data
		PlayerProgressInstance.instance.SaveToFile();
	}

}

} //namespace
