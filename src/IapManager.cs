/*
 * Runs in-app purchases through Unity IAP and has the game server verify each one. InitializeStore
 * registers the shop's products and waits for the store's callbacks. StartPurchase records the
 * purchase in the static pendingRequest and starts the store flow. ProcessPurchase sends the
 * receipt for verification and holds the transaction open. The verify callbacks then confirm it
 * and report the result. While a purchase is running, an IAP input block is shown, and each
 * outcome dispatches DestroyBlockT1 to remove it.
 */
using App.Resources;
using TALRAREL;
using TALRAREL.Data;
using TALRAREL.Network;
using TALRAREL.IAP;
using TALRAREL.Event;
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;
using Unity.Services.Core;
using Unity.Services.Core.Environments;
using UnityEngine;
using UnityEngine.Purchasing;
public class IapManager : MonoBehaviour, IStoreListener
{
    private IStoreController storeController;// The Unity Purchasing system.
    private IExtensionProvider extensionProvider;// The store-specific Purchasing subsystems.
    /// <summary>
    /// Set by OnInitialized and by the one-argument OnInitializeFailed; the coroutine in
    /// InitializeStore yields until it turns true.
    /// </summary>
    private bool initFinished = false;
    /// <summary>
    /// Holds one purchase at a time. StatusCode carries the shop item index, Url the store product
    /// id, and ContentType the receipt string sent for verification.
    /// </summary>
    private static NetworkRequest pendingRequest = null;
    /// <summary>
    /// Set in Awake; the static methods reach the store and the callbacks through it.
    /// </summary>
    private static IapManager instance;
    public string environment = StringTable.GetString8430();
    private struct IAPDataSet
    {
        public string Google_Key;
        public string IOS_Key;
    }

    /// <summary>
    /// Keyed by shop item Idx and filled by InitializeStore. Dictionary.Add throws on a repeated
    /// Idx, so the same items can't be registered twice.
    /// </summary>
    private static Dictionary<int, IAPDataSet> iapDataSets = new Dictionary<int, IAPDataSet>();

    /// <summary>
    /// Kept from ProcessPurchase so the verify callbacks can confirm that same product.
    /// </summary>
    private PurchaseEventArgs pendingPurchase;
    private void Awake()
    {
        instance = this;
        // Not awaited; service initialization continues in the background.
        UnityServices.InitializeAsync(new InitializationOptions().SetEnvironmentName(environment));
    }

    public void OnInitializeFailed(InitializationFailureReason error, string message)
    {
        UnityEngine.Debug.Log(message);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        string strReceipt = StringTable.GetString127();

        // A purchase that arrives without a request from StartPurchase is closed without server
        // verification; returning Complete tells Unity IAP to finish the transaction.
        if (null == pendingRequest)
        {
            GlobalEventSystem.Instance.Dispatch<BlockEnum>(eEventType.DestroyBlockT1, BlockEnum.IAP);
            GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString8419(), null, null, null));

            return PurchaseProcessingResult.Complete;
        }

        pendingRequest.ContentType = strReceipt;

        pendingPurchase = e;

        NetworkClient.Send(RequestFactory.CreatePurchaseVerifyRequest(pendingRequest.StatusCode, pendingRequest.ContentType, OnVerifySuccess, OnVerifyError));

        // Pending keeps the transaction open until a verify callback calls ConfirmPendingPurchase.
        return PurchaseProcessingResult.Pending;
    }
    public static void StartPurchase(int productIdx, OnResponseSuccess onSuccess = null, OnResponseError onError = null)
    {
        // The block is raised before any check, so each early return below must dispatch
        // DestroyBlockT1.
        GlobalEventSystem.Instance.Dispatch<BlockEnum>(eEventType.MakeBlockT1, BlockEnum.IAP);

        if (false == iapDataSets.TryGetValue(productIdx, out IAPDataSet data))
        {
            UnityEngine.Debug.LogError(StringTable.GetString8420() + productIdx);

            GlobalEventSystem.Instance.Dispatch<BlockEnum>(eEventType.DestroyBlockT1, BlockEnum.IAP);

            GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString8421(), null, null, null));

            return;
        }

        if (null == instance || null == instance.storeController || null == instance.extensionProvider)
        {
            UnityEngine.Debug.LogError(StringTable.GetString8422());

            GlobalEventSystem.Instance.Dispatch<BlockEnum>(eEventType.DestroyBlockT1, BlockEnum.IAP);

            GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString8423(), null, null, null));

            return;
        }

        // A new request replaces any earlier one that is still stored.
        pendingRequest = new NetworkRequest();

        pendingRequest.StatusCode = productIdx;
        // The store's product id of this shop item: the id InitializeStore registered for it.
        pendingRequest.Url = string.IsNullOrWhiteSpace(data.Google_Key) ? data.IOS_Key : data.Google_Key;

        pendingRequest.ErrorHandler = onError;
        pendingRequest.SuccessHandler = onSuccess;

        // The outcome comes back through ProcessPurchase or OnPurchaseFailed.
        instance.storeController.InitiatePurchase(pendingRequest.Url);
    }
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        UnityEngine.Debug.LogWarning(StringTable.GetString8424() + error);

        GlobalEventSystem.Instance.Dispatch<DialogOptions>(eEventType.OneButtonT1, new DialogOptions(StringTable.GetString8425(), null, null, null));

        initFinished = true;
    }
    public static IEnumerator InitializeStore(GemShopData[] shopItems)
    {
        // Needs Awake to have run first, because the store callbacks are delivered to instance.
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Maps each store product id to the platforms that use it. For example, an item with
        // Google_Key "gem_100" and the same IOS_Key ends up as one entry flagged Google|IOS, so it
        // is registered as a single product.
        Dictionary<string, eIAPPlatformType> platforms = new Dictionary<string, eIAPPlatformType>();

        foreach (GemShopData shopData in shopItems)
        {
            if (false == string.IsNullOrWhiteSpace(shopData.Google_Key))
            {
                // Add throws if two shop items share a Google key.
                platforms.Add(shopData.Google_Key, eIAPPlatformType.Google);
            }
            if (false == string.IsNullOrWhiteSpace(shopData.IOS_Key))
            {
                if (platforms.ContainsKey(shopData.IOS_Key))
                {
                    platforms[shopData.IOS_Key] |= eIAPPlatformType.IOS;
                }
                else
                {
                    platforms.Add(shopData.IOS_Key, eIAPPlatformType.IOS);
                }
            }
            iapDataSets.Add(shopData.Idx, new IAPDataSet { Google_Key = shopData.Google_Key, IOS_Key = shopData.IOS_Key });
        }

        foreach (KeyValuePair<string, eIAPPlatformType> item in platforms)
        {
            IDs ids = new IDs();
            if (item.Value.HasFlag(eIAPPlatformType.Google))
            {
                ids.Add(item.Key, new string[] { StringTable.GetString8417() });
            }
            if (item.Value.HasFlag(eIAPPlatformType.IOS))
            {
                ids.Add(item.Key, new string[] { StringTable.GetString8418() });
            }
            // Every product is registered as consumable, so it can be bought again.
            builder.AddProduct(item.Key, ProductType.Consumable, ids);
        }

        UnityPurchasing.Initialize(instance, builder);

        // Only OnInitialized and the one-argument OnInitializeFailed set this flag.
        yield return new WaitUntil(() => instance.initFinished);
    }
    private void OnVerifyError(TALRAREL.Data.eErrorSymbol error)
    {
        GlobalEventSystem.Instance.Dispatch<TALRAREL.Data.BlockEnum>(TALRAREL.Event.eEventType.DestroyBlockT1, TALRAREL.Data.BlockEnum.IAP);

        // The purchase is confirmed even on a verification error, so the store stops holding the
        // transaction.
        storeController.ConfirmPendingPurchase(pendingPurchase.purchasedProduct);

        if (null == pendingRequest.ErrorHandler)
        {
            NetworkClient.ShowError(error);
        }
        else
        {
            pendingRequest.ErrorHandler.Invoke(error);
        }

        // Cleared so that a later ProcessPurchase without StartPurchase takes the no-request
        // branch.
        pendingRequest = null;
    }
    public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, PurchaseFailureReason failureReason)
    {
        GlobalEventSystem.Instance.Dispatch<TALRAREL.Data.BlockEnum>(TALRAREL.Event.eEventType.DestroyBlockT1, TALRAREL.Data.BlockEnum.IAP);
        // The caller's error handler is used when one was given; otherwise the generic error
        // display is shown.
        if (null == pendingRequest.ErrorHandler)
        {
            NetworkClient.ShowError(TALRAREL.Data.eErrorSymbol.IAPPURCHASEFAIL);
        }
        else
        {
            pendingRequest.ErrorHandler.Invoke(TALRAREL.Data.eErrorSymbol.IAPPURCHASEFAIL);
        }
    }
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;

        extensionProvider = extensions;

        initFinished = true;
    }
    private void OnVerifySuccess(JToken response)
    {
        // Finishes the store transaction once the server has accepted the receipt. It then
        // requests the post-purchase update and signals a successful buy.
        storeController.ConfirmPendingPurchase(pendingPurchase.purchasedProduct);

        NetworkClient.Send(RequestFactory.CreatePostPurchaseRequest());

        GlobalEventSystem.Instance.Dispatch(eEventType.ShowBuySuccess);

        GlobalEventSystem.Instance.Dispatch<TALRAREL.Data.BlockEnum>(TALRAREL.Event.eEventType.DestroyBlockT1, TALRAREL.Data.BlockEnum.IAP);
    }
}
