/*
 * Handles in-app purchases through Unity IAP. Start reads the no-ad flag from the scene
 * controller, caches components and registers six products, five consumable and one
 * non-consumable, each with the same ID on the Apple and Google stores. When the store reports
 * ready, OnInitialized keeps the controller and, for any non-consumable that has a receipt, turns
 * ads off. ProcessPurchase validates each receipt through BackEnd, grants items through ItemFun by
 * product ID and reports the purchase as complete.
 */
using System;
using UnityEngine.Purchasing;
using UnityEngine;

public class Purchaser : MonoBehaviour, IStoreListener
{
    public GameObject Property;
    public GameObject ItemM;
    public GameObject AdM;
    public GameObject ItemAlert;

    private Property property;
    private ItemFun itemfun;
    private Alert itemalert;
    /// <summary>
    /// True once ads are off; read and set by OnInitialized and ProcessPurchase so the ad screen
    /// change runs at most once per instance.
    /// </summary>
    public bool noad;

    /// <summary>
    /// Static, so a store initialized by one instance is seen by later ones and
    /// InitializePurchasing returns early for them.
    /// </summary>
    private static IStoreController storeController;
    private static IExtensionProvider extensionProvider;

    private IGooglePlayStoreExtensions m_GooglePlayExtensions;
    private ADmanager adm;

    public const string productId1 = "01_coin30";
    public const string productId2 = "01_gem30";
    public const string productId3 = "01_energy30";
    public const string productId4 = "02_chobo";
    public const string productId5 = "02_expert";
    public const string productId6 = "03_noad";

    void Start()
    {
        if (GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneController>().noad)
        {
            noad = true;
        }
        
        property = Property.GetComponent<Property>();
        itemfun = ItemM.GetComponent<ItemFun>();
        // Initialization is asynchronous; adm and itemalert, set below, are read only in the store
        // callbacks.
        InitializePurchasing();

        adm = AdM.GetComponent<ADmanager>();
        itemalert = ItemAlert.GetComponent<Alert>();
    }

    /// <summary>
    /// Both parts are set together in OnInitialized, so both are null until the store is ready.
    /// </summary>
    private bool IsInitialized()
    {
        return storeController != null && extensionProvider != null;
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }


        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());


        // The IDs map gives each store the same product ID string.
        builder.AddProduct(productId1, ProductType.Consumable, new IDs()
        {

            {productId1, "AppleAppStore"},
            {productId1, GooglePlay.Name},
        });
        

        builder.AddProduct(productId2, ProductType.Consumable, new IDs()
           {

                {productId2, "AppleAppStore"},
                {productId2, GooglePlay.Name},
           });

        builder.AddProduct(productId3, ProductType.Consumable, new IDs()
           {

                {productId3, "AppleAppStore"},
                {productId3, GooglePlay.Name},
           });

        builder.AddProduct(productId4, ProductType.Consumable, new IDs()
           {

                {productId4, "AppleAppStore"},
                {productId4, GooglePlay.Name},
           });

        builder.AddProduct(productId5, ProductType.Consumable, new IDs()
           {

                {productId5, "AppleAppStore"},
                {productId5, GooglePlay.Name},
           });

        // The only non-consumable; the store keeps its receipt, which is why OnInitialized checks
        // for it.
        builder.AddProduct(productId6, ProductType.NonConsumable, new IDs()
           {

                {productId6, "AppleAppStore"},
                {productId6, GooglePlay.Name},
           });



        UnityPurchasing.Initialize(this, builder);
    }


    /// <summary>
    /// Only starts the purchase. The outcome arrives later in ProcessPurchase or OnPurchaseFailed,
    /// and any exception here is logged rather than thrown.
    /// </summary>
    public void BuyProductID(string productId)
    {
        try
        {
            if (IsInitialized())
            {
                Product product = storeController.products.WithID(productId);

                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

                    storeController.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (Exception e){Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);}
    }


    public void RestorePurchase()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring is done only on Apple platforms; restored purchases are delivered through
        // ProcessPurchase.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = extensionProvider.GetExtension<IAppleExtensions>();

            // Begin the asynchronous process of restoring purchases.
            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }

        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    public void OnInitialized(IStoreController sc, IExtensionProvider ep)
    {
        Debug.Log("OnInitialized : PASS");

        storeController = sc;
        extensionProvider = ep;

        m_GooglePlayExtensions = ep.GetExtension<IGooglePlayStoreExtensions>();


        m_GooglePlayExtensions.GetProductJSONDictionary();

        // Any product with a receipt is checked, but only the non-consumable type changes
        // anything.
        foreach (var item in sc.products.all)
        {
            if (item.receipt != null)
            {

                if(item.definition.type == ProductType.NonConsumable)
                {
                    // The ad screen change is called only if ads were still on and the banner is
                    // done; noad is set either way.
                    if(!noad)
                    {
                        if (adm.bannerdone)
                        {
                            adm.Adscreeanchange();
                        }
                    }
                    noad = true;
                }
            }
        }

    }

    public void OnInitializeFailed(InitializationFailureReason reason)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + reason);
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {

        string p_File = "receiptDescription";
        // The Google receipt check is used for every purchase, with p_File passed as the
        // description.
        var validationResult = BackEnd.Backend.Receipt.IsValidateGooglePurchase(args.purchasedProduct.receipt, p_File); //구글 영수증 검증 요청!
        Debug.Log(validationResult);

        Debug.Log(validationResult.IsSuccess() + "실패냐성공이냐");

        if (validationResult.IsSuccess())
        {
            Debug.Log("일단 영수증검증은 성공");
            //영수증 검증 성공, 결재 성공 후 처리 프로세스
            Debug.Log(args.purchasedProduct.definition.id);
            // Ordinal comparison means the ID must match exactly, including case.
            if (string.Equals(args.purchasedProduct.definition.id, productId1, StringComparison.Ordinal))
            {
                // Amounts per product: coin30 gives 10000 coins, gem30 25 gems, energy30 25
                // energy, chobo 10000 coins, 50 gems and 25 energy, expert 100000 coins, 250 gems
                // and 250 energy.
                itemfun.Getitemcoin(10000);
            }
            else if (string.Equals(args.purchasedProduct.definition.id, productId2, StringComparison.Ordinal))
            {
                itemfun.Getitemgem(25);
            }
            else if (string.Equals(args.purchasedProduct.definition.id, productId3, StringComparison.Ordinal))
            {
                itemfun.Getitemenergy(25);
            }
            else if (string.Equals(args.purchasedProduct.definition.id, productId4, StringComparison.Ordinal))
            {
                itemfun.Getitemcoin(10000);
                itemfun.Getitemgem(50);
                itemfun.Getitemenergy(25);
            }
            else if (string.Equals(args.purchasedProduct.definition.id, productId5, StringComparison.Ordinal))
            {
                itemfun.Getitemcoin(100000);
                itemfun.Getitemgem(250);
                itemfun.Getitemenergy(250);
            }
            else if (string.Equals(args.purchasedProduct.definition.id, productId6, StringComparison.Ordinal))
            {

                if (!noad)
                {
                    if (adm.bannerdone)
                    {
                        adm.Adscreeanchange();
                    }
                }
                noad = true;

            }

        }
        else
        {
            // Reached when validation fails; nothing is granted on this path.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Every product except the no-ad one shows the item alert, on both the success and the
        // failure path.
        if (args.purchasedProduct.definition.id != productId6)
        {
            ItemAlert.SetActive(true);
            itemalert.FadeIn();
        }
        // Complete tells Unity IAP the purchase is finished, so the store does not deliver it
        // again.
        return PurchaseProcessingResult.Complete;
    }





}
