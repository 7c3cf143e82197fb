/*
 * Sets up Unity IAP for three consumable star packs and a non-consumable ad removal, and turns
 * completed purchases into stars or an ad-free state. The store controller is kept only if the
 * device was online when initialization finished, and the public entry points check connectivity
 * and that controller before acting. Ad removal is tracked locally through the PlayerPrefs keys
 * "Restored" and "RestoreButton", while the product's receipt is read to restore or confirm it.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class _Manager_4_IAP : _Singleton<_Manager_4_IAP>, IStoreListener
{
    private IStoreController storeController;
    private IExtensionProvider extensionProvider;

    /// <summary>
    /// Product ids, used unchanged for both Google Play and the Apple App Store.
    /// </summary>
    public string Star_Pack_A = "da_iap_star_a";
    public string Star_Pack_B = "da_iap_star_b";
    public string Star_Pack_C = "da_iap_star_c";

    public string No_AD = "da_iap_noad";

    void Start()
    {
        // When offline at launch, the store is not initialized in this session and every purchase
        // call returns false.
        if (_Manager_9_CheckInternet._Instance._CheckConnection() == false)
            return;

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(Star_Pack_A, ProductType.Consumable, new IDs { { Star_Pack_A, GooglePlay.Name }, { Star_Pack_A, AppleAppStore.Name } });
        builder.AddProduct(Star_Pack_B, ProductType.Consumable, new IDs { { Star_Pack_B, GooglePlay.Name }, { Star_Pack_B, AppleAppStore.Name } });
        builder.AddProduct(Star_Pack_C, ProductType.Consumable, new IDs { { Star_Pack_C, GooglePlay.Name }, { Star_Pack_C, AppleAppStore.Name } });
        builder.AddProduct(No_AD, ProductType.NonConsumable, new IDs { { No_AD, GooglePlay.Name }, { No_AD, AppleAppStore.Name } });

        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController sc, IExtensionProvider ep)
    {
        // If the connection dropped during setup, the controllers stay null and CheckInit keeps
        // failing.
        if (_Manager_9_CheckInternet._Instance._CheckConnection() == false)
            return;

        storeController = sc;
        extensionProvider = ep;
    }

    public void OnInitializeFailed(InitializationFailureReason reason)
    {
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        var Product = args.purchasedProduct.definition.id;

        if (Product == Star_Pack_A)
        {
            // Star pack sizes: A gives 100, B gives 200, C gives 300.
            _Data._Instance._AddStar(100);
        }
        else if (Product == Star_Pack_B)
        {
            _Data._Instance._AddStar(200);
        }
        else if (Product == Star_Pack_C)
        {
            _Data._Instance._AddStar(300);
        }
        else if (Product == No_AD)
        {
            // Ad removal only takes effect here when "RestoreButton" is set; it then hides the
            // banner, marks the device as "Restored" and clears the flag so this runs once.
            if (PlayerPrefs.HasKey("RestoreButton") == true)
            {
                _Manager_5_Ads._Instance._HideBanner();
                PlayerPrefs.SetString("Restored", "Restored");
                PlayerPrefs.DeleteKey("RestoreButton");
            }
        }

        // Complete tells Unity IAP the purchase is finished and needs no further delivery.
        return PurchaseProcessingResult.Complete;
    }

    private bool CheckInit()
    {
        if (_Manager_9_CheckInternet._Instance._CheckConnection() == false)
            return false;

        return (storeController != null && extensionProvider != null);
    }

    private bool Purchase(string id)
    {
        if (CheckInit() == false)
            return false;

        // Once "Restored" is set, no product at all can be bought through this path, star packs
        // included.
        if (PlayerPrefs.HasKey("Restored") == true)
            return false;

        var product = storeController.products.WithID(id);

        if (product == null)
            return false;
        if (product.availableToPurchase == false)
            return false;

        // An ad removal that already has a receipt is not bought again; consumables can be.
        if (product.hasReceipt == true)
            if (id == No_AD)
                return false;

        storeController.InitiatePurchase(product);

        return true;
    }

    public bool _RestorePurchase()
    {
        if (_Manager_9_CheckInternet._Instance._CheckConnection_withPopup() == false)
            return false;

        if (PlayerPrefs.HasKey("Restored") == true)
            return false;

        if (storeController == null)
            return false;

        var product = storeController.products.WithID(No_AD);

        if (product == null)
            return false;
        if (product.availableToPurchase == false)
            return false;

        // Restoring needs an existing ad-removal receipt; the method then sets "Restored" and asks
        // the ads manager to recheck the banner.
        if (product.hasReceipt == false)
            return false;

        PlayerPrefs.SetString("Restored", "Restored");
        _Manager_5_Ads._Instance._Check_RemoveAds_Banner();

        return true;
    }

    public bool Purchase_RemoveAds()
    {
        if (_Manager_9_CheckInternet._Instance._CheckConnection_withPopup() == false)
            return false;

        return Purchase(No_AD);
    }

    /// <summary>
    /// Answers from the store receipt rather than from "Restored", and reports false whenever the
    /// device is offline or the store is not initialized.
    /// </summary>
    public bool Check_AdsRemoved()
    {
        if (_Manager_9_CheckInternet._Instance._CheckConnection() == false)
            return false;

        if (storeController == null)
            return false;

        var product = storeController.products.WithID(No_AD);

        if (product == null)
            return false;
        if (product.availableToPurchase == false)
            return false;

        if (product.hasReceipt == false)
            return false;

        return true;
    }
}
