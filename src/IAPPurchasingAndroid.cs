/*
 * Runs Unity IAP purchases. InitPurchasing registers every item id in ItemsData.itemsInfo as a
 * consumable, builds a receipt validator and starts Unity IAP with this object as listener, so
 * ItemsData must be loaded first or no products are registered. OnPurchaseItem starts a purchase
 * and stores the callback; Unity IAP then reports through ProcessPurchase, which checks the
 * receipt, or OnPurchaseFailed, and the stored callback gets the result either way. A valid
 * purchase sets a persisted flag in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.Purchasing;


public class IAPPurchasingAndroid : MonoBehaviour , IStoreListener, IPurchasing {

    public bool AlreadyPurchase {
        get {
            return PlayerPrefs.GetInt("ZSAlreadyPurchase", 0) == 1;
        }
        // Assigning false writes nothing, so once set the flag can't be cleared through this
        // property.
        set {
            if (value == true) {
                PlayerPrefs.SetInt("ZSAlreadyPurchase", 1);
            }

        }
    }


    private static IAPPurchasingAndroid _Instance;

    // Unity IAP objects
    private static IStoreController m_StoreController;
    private IAppleExtensions m_AppleExtensions;
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// Set true by OnInitialized and false by OnInitializeFailed.
    /// </summary>
    bool InternetAvailable = false;

    UnityEngine.Purchasing.Security.CrossPlatformValidator validator;

    public void Initial() {
        InitPurchasing();
    }


    public void InitPurchasing() {
        var module = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(module);
        if (ItemsData.itemsInfo != null) {
            foreach (var item in ItemsData.itemsInfo) {
                Debug.Log(item.Value.itemID);
                builder.AddProduct(item.Value.itemID, ProductType.Consumable);
            }
        }
        // Receipts are checked against the Google Play and Apple tangle data and the app's bundle
        // identifier; IsReceiptValid uses this.
        validator = new UnityEngine.Purchasing.Security.CrossPlatformValidator(UnityEngine.Purchasing.Security.GooglePlayTangle.Data(), UnityEngine.Purchasing.Security.AppleTangle.Data(), Application.identifier);
        UnityPurchasing.Initialize(this, builder);
    }
    public event System.Action<bool> OnBuyProductEvent;
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        SDKController.SDKLog("初始化成功", "IAP");
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        m_StoreController = controller;
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();

        // On Apple platforms we need to handle deferred purchases caused by Apple's Ask to Buy feature.
        // On non-Apple platforms this will have no effect; OnDeferred will never be called.
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

        InternetAvailable = true;
    }

    #region Init IAP

    public void OnInitializeFailed(InitializationFailureReason error) {
        SDKController.SDKLog("初始化失败 - " + error.ToString(), "IAP");

        // Purchasing set-up has not succeeded. Check error for reason.
        InternetAvailable = false;
        switch (error) {
            case InitializationFailureReason.AppNotKnown:
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                break;

            case InitializationFailureReason.NoProductsAvailable:
                break;
        }
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r) {
        SDKController.SDKLog("购买失败", "IAP");

        if (OnBuyProductEvent != null) {
            OnBuyProductEvent.Invoke(false);
        }
    }

    void OnDeferred(Product item) {
        // Purchase deferred: the request must be approved before it completes (see Ask to Buy).
        // No action required from the user at this time.
        Debug.Log("购买延迟");
    }

    #endregion

    #region If purchased
    public void OnPurchaseItem(string itemID, System.Action<bool> callBack) {
        SDKController.SDKLog("发起购买:" + itemID, "IAP");
        // m_StoreController is only set in OnInitialized, so store initialization must have
        // succeeded before any purchase.
        m_StoreController.InitiatePurchase(itemID);
        this.OnBuyProductEvent = callBack;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
        if (!IsReceiptValid(e.purchasedProduct)) {
            SDKController.SDKLog("购买失败", "IAP");
            if (OnBuyProductEvent != null) {
                OnBuyProductEvent.Invoke(false);
            }
            // Complete tells Unity IAP the transaction is finished even though the receipt was
            // rejected, so it isn't delivered again.
            return PurchaseProcessingResult.Complete;
        }

        SDKController.SDKLog("购买成功", "IAP");
        OnPurchaseSuccess();

        if (OnBuyProductEvent != null) {
            OnBuyProductEvent.Invoke(true);
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseSuccess() {
        AlreadyPurchase = true;

    }

    /// <summary>
    /// Players other than Android, iPhone and macOS, such as the editor, skip the check and pass.
    /// On those three, a receipt passes when any validated entry's product ID equals the
    /// store-specific or the generic product ID; a missing receipt, a missing validator or a
    /// validation exception fails it.
    /// </summary>
    private bool IsReceiptValid(Product product) {
        if (Application.platform != RuntimePlatform.Android &&
            Application.platform != RuntimePlatform.IPhonePlayer &&
            Application.platform != RuntimePlatform.OSXPlayer) {
            return true;
        }
        if (validator == null || product == null || !product.hasReceipt) {
            return false;
        }
        try {
            var result = validator.Validate(product.receipt);
            foreach (var receipt in result) {
                if (receipt.productID == product.definition.storeSpecificId || receipt.productID == product.definition.id) {
                    return true;
                }
            }
            return false;
        } catch (UnityEngine.Purchasing.Security.IAPSecurityException) {
            return false;
        }
    }
    #endregion
}
