using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Menus/IAPItem")]

public class IAPItem : MonoBehaviour
{
	public enum IAPType
	{
		Gold,
		Potion
	}

	public ShopIAP iapShop;
    public Text text;
	public Button buyButton;
	public Text amount;
	public int productIndex;
	public IAPType type;
	private bool initialized;

	private void Init()
	{
		ProductsIAP.ConsumableIAP[] products = null;
		if( type == IAPType.Gold )
		{
			products = iapShop.products.iapGoldProductIds;
		}
		else if( type == IAPType.Potion )
		{
			products = iapShop.products.iapPotionProductIds;
		}

		bool result;
		string price = iapShop.GetProductPrice(products[productIndex].id, out result);
		if (result) {
			text.text = price;
		}
		text.transform.FindChild("BuyText").gameObject.SetActive(result);
		amount.text = products[productIndex].amount.ToString("N0");
		buyButton.interactable = result;

		if (result) {
			buyButton.onClick.AddListener(()=>{
				iapShop.BuyIAP(products[productIndex].id);
			});
			initialized = true;
		}

		//find the fetching price text
		Transform t = buyButton.transform.FindChild ("FetchingPrice");
		Text fetchingPriceText = t.GetComponent<Text> ();

		fetchingPriceText.gameObject.SetActive (!result);
	}

	void OnEnable()
	{
		if( ! initialized )
		{
			Init();
		}
	}

	void Update()
	{
		if( ! initialized )
		{
			Init();
		}
	}
}
