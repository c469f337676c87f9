/*
 * Sets up Unity IAP once, on an object that persists across scene loads. It registers every id
 * from the ProductsIAP asset: gold and potion packs as consumables, skins as non-consumables. It
 * keeps the controller and extensions it receives, and passes each purchase callback to whichever
 * ShopIAP is present at that moment.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class StoreBinder : MonoBehaviour, IStoreListener
{
    public ProductsIAP products;

    [HideInInspector]
    public IStoreController storeController;
    [HideInInspector]
    public IExtensionProvider storeExtension;

    void Start ()
    {
        DontDestroyOnLoad(this.gameObject);

        Init();
    }

    private void Init()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        
        foreach (ProductsIAP.ConsumableIAP product in products.iapGoldProductIds)
        {
            builder.AddProduct(product.id, ProductType.Consumable);
        }

        foreach (ProductsIAP.ConsumableIAP product in products.iapPotionProductIds)
        {
            builder.AddProduct(product.id, ProductType.Consumable);
        }

        foreach (ProductsIAP.SkinIAP product in products.iapSkinIds)
        {
            builder.AddProduct(product.id, ProductType.NonConsumable);
        }

        // Initialization is asynchronous. storeController stays null until OnInitialized runs, so
        // IsInitialized is false until then.
        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized()
    {
        return storeController != null && storeExtension != null;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        storeExtension = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // On failure both references stay null, so later BuyIAP calls only log that the system is
        // not initialized.
        Debug.Log("ShopIAP::OnInitializeFailed: " + error.ToString());
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        // FindObjectOfType is called at each callback, so a ShopIAP must exist in the loaded scene
        // when the store replies.
        FindObjectOfType<ShopIAP>().OnPurchaseFailed(product, reason);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        return FindObjectOfType<ShopIAP>().ProcessPurchase(e);
    }

    public void RestorePurchases()
    {
        FindObjectOfType<ShopIAP>().RestorePurchases();
    }
}
