/*
 * Turns completed store purchases into game rewards, using the product lists in a ProductsIAP
 * asset. Gold packs add money, potion packs add ammo to the first potion item, and skins are
 * unlocked. StoreBinder forwards the store callbacks to ShopIAP and holds the store controller,
 * which ShopIAP reads for prices and purchases. BuyIAP shows statusMenu before starting a
 * purchase, and either the success path or the failure path hides it again.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Asset that lists the product ids. StoreBinder registers these ids with the store, and ShopIAP
/// matches incoming purchases against them.
/// </summary>
public class ProductsIAP : ScriptableObject
{
    [Serializable]
    public class ConsumableIAP
    {
        public string id;
        public int amount;
    }

    [Serializable]
    public class SkinIAP
    {
        public Skin skin;
        public string id;
    }

    public ConsumableIAP[] iapGoldProductIds;

    public ConsumableIAP[] iapPotionProductIds;

    public SkinIAP[] iapSkinIds;
}

public class ShopIAP : MonoBehaviour
{

	public ProductsIAP products;

    public ItemPool potionItems;

	public Menu statusMenu;
	public Menu iapSucceeded;
	public Menu iapFailed;

    public Menus.Home skinMenu;

    private StoreBinder storeBinder;

    void Awake()
    {
        storeBinder = FindObjectOfType<StoreBinder>();
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        // The log shows the store-specific id, which can differ from the product id used in
        // ProcessPurchase.
        Debug.Log(string.Format("ShopIAP::OnPurchaseFailed: Product: '{0}'; Reason:'{1}'", product.definition.storeSpecificId.ToString(), reason.ToString()));

        statusMenu.Hide();
        iapFailed.Show();
    }

    /// <summary>
    /// The id is checked against all three lists. Within each list only the first matching entry
    /// grants its reward, but an id listed in several lists is granted once per list.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {

        foreach (ProductsIAP.ConsumableIAP product in products.iapGoldProductIds)
        {
            if (String.Equals(e.purchasedProduct.definition.id, product.id, StringComparison.Ordinal))
            {
                PlayerProgressInstance.instance.CollectMoney(product.amount);
                PlayerProgressInstance.instance.SaveToFile();

                break;
            }
        }

        foreach (ProductsIAP.ConsumableIAP product in products.iapPotionProductIds)
        {

            if (String.Equals(e.purchasedProduct.definition.id, product.id, StringComparison.Ordinal))
            {
                // The potion amount goes to the Ammo component of the pool's first item, whatever
                // the pool holds.
                Item potionItem = potionItems.items[0];

                Ammo potionAmmo = potionItem.GetComponent<Ammo>();

                potionAmmo.currentAmmo += product.amount;

                PlayerProgressInstance.instance.SaveToFile();

                break;
            }
        }

        foreach (ProductsIAP.SkinIAP item in products.iapSkinIds)
        {
            if (String.Equals(e.purchasedProduct.definition.id, item.id, StringComparison.Ordinal))
            {
                item.skin.locked = false;

                PlayerProgressInstance.instance.SaveToFile();

                skinMenu.ManageButtons();

                break;
            }
        }

        // This runs even when the id matched no list, so an unknown product still shows the
        // success menu.
        statusMenu.Hide();
        iapSucceeded.Show();

        // Complete tells Unity IAP that the purchase is finished, so it is not delivered to
        // ProcessPurchase again.
        return PurchaseProcessingResult.Complete;
    }

	/// <summary>
	/// Matches on the store-specific id, not the product id that BuyIAP uses. result is false, with
	/// an empty string, when the store is not ready or no product matches.
	/// </summary>
	public string GetProductPrice(string id, out bool result)
	{
		if (storeBinder == null || storeBinder.storeController == null)
		{
			result = false;
			return string.Empty;
		}

		foreach (var product in storeBinder.storeController.products.all)
		{
			if (product.definition.storeSpecificId.ToString().Equals(id))
			{
				result = true;
				return product.metadata.localizedPriceString;
			}
		}

		result = false;
		return string.Empty;
	}

	public void BuyIAP(string id)
    {
        // Any exception in the lookup or the purchase start is logged and swallowed, including the
        // one raised when no StoreBinder was found in Awake.
        try
        {
            if (!storeBinder.IsInitialized())
            {
                Debug.Log("ShopIAP::BuyIAP Purchase System not initialized!");

                return;
            }

            Product product = storeBinder.storeController.products.WithID(id);

            if (product == null)
            {
                Debug.Log("ShopIAP::BuyIAP cannot find Product with id: " + id);

                return;
            }

            if (!product.availableToPurchase)
            {
                Debug.Log("ShopIAP::BuyIAP Product not avaliable for purchase, id: " + id);

                return;
            }

			// The status menu stays visible until ProcessPurchase or OnPurchaseFailed hides it.
			statusMenu.Show();

            storeBinder.storeController.InitiatePurchase(product);
        }
        catch(Exception e)
        {
            Debug.Log("ShopIAP::BuyIAP failed! " + e);
        }
    }

    public void RestorePurchases()
    {
        if (!storeBinder.IsInitialized())
        {
            Debug.Log("ShopIAP::BuyIAP Purchase System not initialized!");

            return;
        }

        // Restoring runs only on the iPhone player, and the method does nothing on other
        // platforms. Restored products come back through ProcessPurchase.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Debug.Log("RestorePurchases started");

			statusMenu.Show();

            IAppleExtensions apple = storeBinder.storeExtension.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((bool result) =>
            {
                if (result)
                {  
                    Debug.Log("RestorePurchases Succeeded!");
                }
                else
                {
                    Debug.Log("RestorePurchases Failed!");
                }

				statusMenu.Hide();

                return;
            });
        }
    }
}
