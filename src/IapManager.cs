using System;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine;
using UnityEngine.UI;


// Deriving this class from IStoreListener enables it to receive messages from Unity Purchasing.
public class IapManager : MonoBehaviour, IStoreListener
{

    public GameObject buypackCanvas;
    public Text buypackText;
    public Text buypackEarn;
    public MenuManager MManager;
    
    
    public Text bronzeText;
    public Text silverText;
    public Text goldText;
    public Text noadsText;
    
    
    public int buywonCoin;

    /// <summary>
    /// Static so the store connection outlives this component. A later instance then finds it set
    /// and skips initializing again.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    // General product identifiers for the consumable and non-consumable products.
    // Use these handles in the code to reference which product to purchase. Also use these values 
    // when defining the Product Identifiers on the store.
    public static string PRODUCT_BRONZE = "bronzepack";
    public static string PRODUCT_SILVER = "silverpack";
    public static string PRODUCT_GOLD = "goldpack";
    public static string PRODUCT_ADS = "removeads";

    void Start()
    {
        // This overwrites any value set in the Inspector, so a MenuManager must sit on this same
        // GameObject. ProcessPurchase reads coinText and noadsPackbutton from it.
        MManager = GetComponent<MenuManager>();
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier.
        builder.AddProduct(PRODUCT_BRONZE, ProductType.Consumable);
        builder.AddProduct(PRODUCT_SILVER, ProductType.Consumable);
        builder.AddProduct(PRODUCT_GOLD, ProductType.Consumable);
        // As a NonConsumable, ownership is kept by the store, so a restore can deliver this id
        // again through ProcessPurchase.
        builder.AddProduct(PRODUCT_ADS, ProductType.NonConsumable);

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyBronzePack()
    {
        // Expects an AudioManager in the scene. FindObjectOfType searches the scene on every
        // click.
        FindObjectOfType<AudioManager>().soundSfx("button1");

        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(PRODUCT_BRONZE);
    }
    public void BuySilverPack()
    {
        FindObjectOfType<AudioManager>().soundSfx("button1");

        BuyProductID(PRODUCT_SILVER);
    }
    public void BuyGoldPack()
    {
        FindObjectOfType<AudioManager>().soundSfx("button1");

        BuyProductID(PRODUCT_GOLD);
    }
    public void BuyRemoveAds()
    {
        FindObjectOfType<AudioManager>().soundSfx("button1");

        BuyProductID(PRODUCT_ADS);
    }


    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    //
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

        // Runs on a successful initialization. Every id was registered in InitializePurchasing, so
        // WithID finds each one. Price strings come from the store already localized.
        bronzeText.text = m_StoreController.products.WithID(PRODUCT_BRONZE).metadata.localizedPriceString;
        silverText.text = m_StoreController.products.WithID(PRODUCT_SILVER).metadata.localizedPriceString;
        goldText.text = m_StoreController.products.WithID(PRODUCT_GOLD).metadata.localizedPriceString;
        noadsText.text = m_StoreController.products.WithID(PRODUCT_ADS).metadata.localizedPriceString;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Called by Unity Purchasing for each completed or restored transaction, which can also arrive
    /// at a later launch. Ids are compared ordinally, so the case must match the constants exactly.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {

        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_BRONZE, StringComparison.Ordinal))
        {
           

            FindObjectOfType<AudioManager>().soundSfx("gasfx");

            // Coins are kept in PlayerPrefs under "coinKey" as an int, and a missing key reads as
            // 0. Example: 20,000 held plus a bronze pack stores and shows 120,000.
            buywonCoin = PlayerPrefs.GetInt("coinKey");
            buywonCoin = buywonCoin + 100000;
            PlayerPrefs.SetInt("coinKey", buywonCoin);
            MManager.coinText.text = buywonCoin.ToString();

            string[] purchaseTitle = { "You bought a Bronze Pack. Thank you for your purchase.",
                                       "Du hast ein Bronze-Paket gekauft. Danke für Ihren Einkauf.",
                                       "Вы купили бронзовый пакет. Спасибо за покупку.",
                                       "Usted compró un paquete de bronce. Gracias por su compra.",
                                       "Bronz Paket aldınız. Satın aldığınız için teşekkür ederiz."
            };

            string[] purchaseEarnText = { "Your 100,000 P-Coin account has been added.",
                                          "Ihr 100,000 P-Coin-Konto wurde hinzugefügt.",
                                          "Добавлен 100,000 учетных записей P-Coin.",
                                          "Su cuenta de 100,000 P-Coin ha sido agregada.",
                                          "100,000 P-Coin hesabınıza eklendi."
            };
           
            // langKey indexes every message array: 0 English, 1 German, 2 Russian, 3 Spanish, 4
            // Turkish. A new language has to be added at the same index in every array here, in
            // LangGame and in LangMenu, or lookups for it go out of range.
            int langIndex = PlayerPrefs.GetInt("langKey");
            buypackText.text = purchaseTitle[langIndex];
            buypackEarn.text = purchaseEarnText[langIndex];
            buypackCanvas.gameObject.SetActive(true);
            // Invoke looks the method up by its name string, so renaming closeBuycanvas stops the
            // panel from hiding. The panel closes after 5 seconds.
            Invoke("closeBuycanvas", 5f);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_SILVER, StringComparison.Ordinal))
        {
            
            FindObjectOfType<AudioManager>().soundSfx("gasfx");

            buywonCoin = PlayerPrefs.GetInt("coinKey");
            // Silver adds 500,000. Example: 20,000 becomes 520,000.
            buywonCoin = buywonCoin + 500000;
            PlayerPrefs.SetInt("coinKey", buywonCoin);
            MManager.coinText.text = buywonCoin.ToString();

            string[] purchaseTitle = { "You bought a Silver Pack. Thank you for your purchase.",
                                       "Du hast ein Silber-Paket gekauft. Danke für Ihren Einkauf.",
                                       "Вы купили Серебряный пакет. Спасибо за покупку.",
                                       "Usted compró un paquete de plata. Gracias por su compra.",
                                       "Gümüş Paket aldınız. Satın aldığınız için teşekkür ederiz."
            };

            string[] purchaseEarnText = { "Your 500,000 P-Coin account has been added.",
                                          "Ihr 500,000 P-Coin-Konto wurde hinzugefügt.",
                                          "Добавлен 500,000 учетных записей P-Coin.",
                                          "Su cuenta de 500,000 P-Coin ha sido agregada.",
                                          "500,000 P-Coin hesabınıza eklendi."
            };
            
            int langIndex = PlayerPrefs.GetInt("langKey");
            buypackText.text = purchaseTitle[langIndex];
            buypackEarn.text = purchaseEarnText[langIndex];
            buypackCanvas.gameObject.SetActive(true);
            Invoke("closeBuycanvas", 5f);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_GOLD, StringComparison.Ordinal))
        {
            
            FindObjectOfType<AudioManager>().soundSfx("gasfx");

            buywonCoin = PlayerPrefs.GetInt("coinKey");
            // Gold adds 1,000,000. Example: 20,000 becomes 1,020,000.
            buywonCoin = buywonCoin + 1000000;
            PlayerPrefs.SetInt("coinKey", buywonCoin);
            MManager.coinText.text = buywonCoin.ToString();

            string[] purchaseTitle = { "You bought a Gold Pack. Thank you for your purchase.",
                                       "Du hast ein Gold-Paket gekauft. Danke für Ihren Einkauf.",
                                       "Вы купили золотой пакет. Спасибо за покупку.",
                                       "Usted compró un paquete de oro. Gracias por su compra.",
                                       "Altın Paket aldınız. Satın aldığınız için teşekkür ederiz."
            };

            string[] purchaseEarnText = { "Your 1,000,000 P-Coin account has been added.",
                                          "Ihr 1,000,000 P-Coin-Konto wurde hinzugefügt.",
                                          "Добавлен 1,000,000 учетных записей P-Coin.",
                                          "Su cuenta de 1,000,000 P-Coin ha sido agregada.",
                                          "1,000,000 P-Coin hesabınıza eklendi."
            };
           
            int langIndex = PlayerPrefs.GetInt("langKey");
            buypackText.text = purchaseTitle[langIndex];
            buypackEarn.text = purchaseEarnText[langIndex];
            buypackCanvas.gameObject.SetActive(true);
            Invoke("closeBuycanvas", 5f);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_ADS, StringComparison.Ordinal))
        {
            
            FindObjectOfType<AudioManager>().soundSfx("gasfx");

            buywonCoin = PlayerPrefs.GetInt("coinKey");
            // Remove ads also grants a 150,000 coin bonus on top of setting the flag.
            buywonCoin = buywonCoin + 150000;
            PlayerPrefs.SetInt("coinKey", buywonCoin);
            MManager.coinText.text = buywonCoin.ToString();

            // InterstitialAds reads noadsKey == 1 in its Start, so ads stop loading from the next
            // time that component starts.
            PlayerPrefs.SetInt("noadsKey", 1);

            string[] purchaseTitle = { "You bought a Remove Ads Pack. Thank you for your purchase.",
                                       "Sie haben ein Remove Ads-Paket gekauft. Danke für Ihren Einkauf.",
                                       "Вы купили «Удалить рекламный пакет». Спасибо за покупку.",
                                       "Usted compró un paquete de eliminación de anuncios. Gracias por su compra.",
                                       "Bir Reklam Kaldırma Paketi satın aldınız. Satın aldığınız için teşekkür ederiz."
            };

            string[] purchaseEarnText = { "Remove Ads + Bonus: Your 150,000 P-Coin account has been added.",
                                          "Remove Ads-Paket+ Bonus entfernen: Ihr 150,000 P-Coin Konto wurde hinzugefügt.",
                                          "Удалить рекламу + бонус: добавлена ваша 150,000 учетных записей P-Coin.",
                                          "Eliminar Ads + Bonus: se ha agregado su cuenta de 150,000 P-Coin.",
                                          "Reklamlar Kaldırıldı + Bonus: 150,000 P-Coin hesabınıza eklendi."
            };

            int langIndex = PlayerPrefs.GetInt("langKey");

            buypackText.text = purchaseTitle[langIndex];
            buypackEarn.text = purchaseEarnText[langIndex];

            // Hides the remove-ads buy button right away so it is not offered again during this
            // session.
            MManager.noadsPackbutton.gameObject.SetActive(false);

            buypackCanvas.gameObject.SetActive(true);
            Invoke("closeBuycanvas", 5f);
        }

        else
        {
            // Unknown ids still fall through to Complete below, so the store treats them as
            // finished and does not deliver them again.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;

    }

    /// <summary>
    /// Called by name through Invoke from ProcessPurchase.
    /// </summary>
    public void closeBuycanvas()
    {
        buypackCanvas.gameObject.SetActive(false);
    }

    /// <summary>
    /// storeSpecificId is logged, which can differ from the general id when a store maps ids to its
    /// own names.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
