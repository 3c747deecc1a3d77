using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
#if UNITY_ANDROID
using GooglePlayGames;
using GooglePlayGames.BasicApi;
#endif
public class IAPController : MonoBehaviour, IStoreListener {
    private IStoreController controller;
    private static System.Action<bool> restoreAction;
    private IExtensionProvider extensions;
    public static string identifier1 = "privevex.ts.flip.ball.coins99";
    public static string identifier2 = "privevex.ts.flip.ball.coins299";
    public static string identifier3 = "privevex.ts.flip.ball.coins499";
    public static string identifier4 = "privevex.ts.flip.ball.coins999";
    public static string identifier_special = "privevex.ts.flip.ball.special299";
    public static string identifier_limited = "privevex.ts.flip.ball.sales499";
    public static string identifier_noads = "privevex.ts.flip.ball.noads";

    public static IAPController s_instance;
    public static IAPController Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<IAPController>();
            }
            return s_instance;
        }
    }

    void Awake()
    {
        var module = StandardPurchasingModule.Instance();

        var builder = ConfigurationBuilder.Instance(module);
        builder.AddProduct(identifier1, ProductType.Consumable);

        builder.AddProduct(identifier2, ProductType.Consumable);

        builder.AddProduct(identifier3, ProductType.Consumable);

        builder.AddProduct(identifier4, ProductType.Consumable);

        builder.AddProduct(identifier_special, ProductType.Consumable);

        builder.AddProduct(identifier_limited, ProductType.Consumable);

        builder.AddProduct(identifier_noads, ProductType.NonConsumable);




        UnityPurchasing.Initialize(this, builder);


#if UNITY_ANDROID

        PlayGamesClientConfiguration config = new
        PlayGamesClientConfiguration.Builder()
            .Build();
        PlayGamesPlatform.InitializeInstance(config);

        // Optional: enable debugging output (recommended)
        PlayGamesPlatform.DebugLogEnabled = true;

        PlayGamesPlatform.Activate();

#endif
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        this.controller = controller;

        // Set up our IExtensionProvider
        this.extensions = extensions;

        foreach (Product product in controller.products.all)
        {
            if (product.availableToPurchase)
            {
                string[] strArray = new string[] { product.metadata.localizedTitle, product.metadata.localizedDescription, product.metadata.isoCurrencyCode, product.metadata.localizedPrice.ToString(), product.metadata.localizedPriceString };
            }
        }
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                {
                    Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                    return;
                }
            case InitializationFailureReason.PurchasingUnavailable:
                {
                    return;
                }
            case InitializationFailureReason.NoProductsAvailable:
                {
                    return;
                }
            default:
                {
                    return;
                }
        }
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Debug.Log(string.Concat("Purchase failed: ", i.definition.id));
        Debug.Log(p);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        updateForTransactionWithIdentifier(e.purchasedProduct.definition.id);
        return PurchaseProcessingResult.Complete;
    }

    public void updateForTransactionWithIdentifier(string productIdentifier)
    {


        if (productIdentifier == identifier1)
        {
            BuyCoinOver(500);
            TSAppEventTrackerController.Instance.LogEventPurchase(TSAppEventTrackerController.LOG_PURCHASE_END, 0.99);
            return;

        }
        else if (productIdentifier == identifier2)
        {
            PlayerPrefs.SetInt("SpecialShop", 1);
            GameManager.Instance.SPECIAL_SHOP = PlayerPrefs.GetInt("SpecialShop", 1);
            BuyCoinOver(1650);
            TSAppEventTrackerController.Instance.LogEventPurchase(TSAppEventTrackerController.LOG_PURCHASE_END, 2.99);
            return;

        }
        else if (productIdentifier == identifier3)
        {
            PlayerPrefs.SetInt("SpecialShop", 1);
            GameManager.Instance.SPECIAL_SHOP = PlayerPrefs.GetInt("SpecialShop", 1);
            BuyCoinOver(3000);
            TSAppEventTrackerController.Instance.LogEventPurchase(TSAppEventTrackerController.LOG_PURCHASE_END, 4.99);


            return;
        }
        else if (productIdentifier == identifier4)
        {
            PlayerPrefs.SetInt("SpecialShop", 1);
            GameManager.Instance.SPECIAL_SHOP = PlayerPrefs.GetInt("SpecialShop", 1);
            BuyCoinOver(7500);
            TSAppEventTrackerController.Instance.LogEventPurchase(TSAppEventTrackerController.LOG_PURCHASE_END, 9.99);
            return;
        }

        else if (productIdentifier == identifier_special)
        {
            PlayerPrefs.SetInt("SpecialShop", 1);
            GameManager.Instance.SPECIAL_SHOP = PlayerPrefs.GetInt("SpecialShop", 1);
            BuyCoinOver(2250);
            TSAppEventTrackerController.Instance.LogEventPurchase(TSAppEventTrackerController.LOG_PURCHASE_END, 2.98);
            
            if (TSUIController.Instance.shopPanel.activeInHierarchy)
            {
                ShopPanelController.Instance.script_SalePanelController.RefreshSaleStatus();
            }


            return;
        }
        else if(productIdentifier == identifier_limited)
        {
            PlayerPrefs.SetString("SpecialShop2", string.Format("{0:yyyyMMdd}", System.DateTime.Now));
            GameManager.Instance.SPECIAL_SHOP = PlayerPrefs.GetInt("SpecialShop", 1);
            BuyCoinOver(3750);
            TSAppEventTrackerController.Instance.LogEventPurchase(TSAppEventTrackerController.LOG_PURCHASE_END, 4.98);
            TSUIController.Instance.mainPanel.SendMessage("RefreshSecondGiftDisplay");
        }
        else if(productIdentifier == identifier_noads)
        {
            BuyNoAds();
            RefreshOtherPanel();
            TSAppEventTrackerController.Instance.LogEventPurchase(TSAppEventTrackerController.LOG_PURCHASE_END, 1.99);
        }
    }

    public void BuyCoinOver(int coinCount)
    {
        if (coinCount >= 1650)
        {
            ADSController.Instance.SetNoAds();
            RefreshOtherPanel();
        }
        TSUIController.Instance.HideNewComer();
        GameManager.Instance.AddGoldCount(coinCount);
        TSUIController.Instance.ShowTip(MonoSingleton<LocalizationService>.Instance.GetTextByKey_1("GetCoin", coinCount.ToString()), false,-1);
    }

    public void RefreshOtherPanel()
    {
        if (TSUIController.Instance.shopPanel.activeInHierarchy)
        {
            ShopPanelController.Instance.script_SalePanelController.RefreshSaleStatus();
        }
        if (TSUIController.Instance.gamePanel.activeInHierarchy)
        {
            GamePanelController.Instance.RefreshFreeCountText();
        }
    }

    public void BuyNoAds()
    {
        PlayerPrefs.SetInt("SpecialShop", 1);
        GameManager.Instance.SPECIAL_SHOP = PlayerPrefs.GetInt("SpecialShop", 1);
        ADSController.Instance.SetNoAds();
        TSUIController.Instance.ShowTip(MonoSingleton<LocalizationService>.Instance.GetTextByKey("NoadsSuccess"), true,-1);
    }

    public void RestoreNoAds()
    {
        BuyNoAds();
        RefreshOtherPanel();
    }




    public void Purchase(string CONSUMABLE_PRODUCT_ID)
    {
        if (!Social.localUser.authenticated)
        {
            NorvaZoUtils.Instance.SocialLogin();
            return;
        }
        Debug.Log("xzz  Purchase buy == " + CONSUMABLE_PRODUCT_ID);
        if (CONSUMABLE_PRODUCT_ID == "99")
        {
            controller.InitiatePurchase(IAPController.identifier1);
             TSAppEventTrackerController.Instance.LogEventPurchase(TSAppEventTrackerController.LOG_PURCHASE_START,0.99);
        }
        else if (CONSUMABLE_PRODUCT_ID == "299")
        {
            controller.InitiatePurchase(IAPController.identifier2);
             TSAppEventTrackerController.Instance.LogEventPurchase(TSAppEventTrackerController.LOG_PURCHASE_START, 2.99);
        }

        else if (CONSUMABLE_PRODUCT_ID == "499")
        {
            controller.InitiatePurchase(IAPController.identifier3);
             TSAppEventTrackerController.Instance.LogEventPurchase(TSAppEventTrackerController.LOG_PURCHASE_START, 4.99);
        }
        else if (CONSUMABLE_PRODUCT_ID == "999")
        {
            controller.InitiatePurchase(IAPController.identifier4);
             TSAppEventTrackerController.Instance.LogEventPurchase(TSAppEventTrackerController.LOG_PURCHASE_START, 9.99);
        }
        else if (CONSUMABLE_PRODUCT_ID == "special299")
        {
            controller.InitiatePurchase(IAPController.identifier_special);
            TSAppEventTrackerController.Instance.LogEventPurchase(TSAppEventTrackerController.LOG_PURCHASE_START, 2.98);
        }
        else if (CONSUMABLE_PRODUCT_ID == "sales499")
        {
            controller.InitiatePurchase(IAPController.identifier_limited);
            TSAppEventTrackerController.Instance.LogEventPurchase(TSAppEventTrackerController.LOG_PURCHASE_START, 4.98);
        }
        else if (CONSUMABLE_PRODUCT_ID == "noads")
        {
            controller.InitiatePurchase(IAPController.identifier_noads);
            TSAppEventTrackerController.Instance.LogEventPurchase(TSAppEventTrackerController.LOG_PURCHASE_START, 1.99);
        }

        GameManager.Instance.waitForAds = true;
    }

    public void RestorePurchases()
    {

        if (restoreAction == null)
        {
            restoreAction = (bool result) =>
            {
                if (result)
                {
                    RestoreNoAds();
                }
                else
                {
                }
            };
        }
        extensions.GetExtension<IAppleExtensions>().RestoreTransactions(restoreAction);
    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
