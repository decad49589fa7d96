/*
 * Wraps Unity IAP for the game's store. Awake registers every ProductId as a consumable and starts
 * asynchronous initialization, and the store then calls back OnInitialized or OnInitializeFailed.
 * BuyProducts only works after OnInitialized has stored the controller and extension provider in
 * static fields. When the store reports a purchase, ProcessPurchase matches its id to a ProductId,
 * runs Rewards to update the shop UI, coins and a per-product PlayerPrefs counter, then raises
 * del_OnPurchaseComplete. Apple restores and Ask to Buy deferrals go through the Apple extension.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using System;
using DG.Tweening;

/// <summary>
/// Member names double as store product ids: ToString() of each value is the id registered with the
/// store and matched against it, so renaming a member changes the id.
/// </summary>
public enum ProductId
{
    fw_coin1_0p9,
    fw_coin2_2p9,
    fw_coin3_4p9,
    fw_coin4_9p9,
    fw_coin5_21p9,
    fw_coin6_52p9,
    fw_coin7_99p9,

    fw_coin1once_0p9,
    fw_coin2once_1p9,
    fw_coin3once_7p9,
    fw_coin4once_9p9,
    fw_coin5once_14p9,
    fw_coin6once_19p9,
    fw_coin7once_50p0,

    fw_christmas_4p9
}


/// <summary>
/// This needs to be added to an always-active game object.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    public delegate void MyDelegate();
    public event MyDelegate del_OnPurchaseComplete;

    public static IAPManager instance;

    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    private IAppleExtensions m_AppleExtensions;

    /// <summary>
    /// Products registered at initialization and the only ids ProcessPurchase rewards; a ProductId
    /// left out of this list is not registered, so BuyProducts cannot find it.
    /// </summary>
    private ProductId[] ProductsIDs = new ProductId[]
    {
         ProductId.fw_coin1_0p9,
         ProductId.fw_coin2_2p9,
         ProductId.fw_coin3_4p9,
         ProductId.fw_coin4_9p9,
         ProductId.fw_coin5_21p9,
         ProductId.fw_coin6_52p9,
         ProductId.fw_coin7_99p9,

         ProductId.fw_coin1once_0p9,
         ProductId.fw_coin2once_1p9,
         ProductId.fw_coin3once_7p9,
         ProductId.fw_coin4once_9p9,
         ProductId.fw_coin5once_14p9,
         ProductId.fw_coin6once_19p9,
         ProductId.fw_coin7once_50p0,

         ProductId.fw_christmas_4p9
    };

    void EventInit()
    {
    }

    void Awake()
    {
        instance = this;
        //初始化支付组件
        InitializePurchasing();

        // Subscribing the empty EventInit keeps the event non-null, so ProcessPurchase can invoke
        // it without a null check.
        del_OnPurchaseComplete += EventInit;
    }

    public void BuyProducts(ProductId Id)
    {
        if (IsInitialized())
        {
            // Looks the product up by the enum member name, the same string used in AddProduct.
            Product product = m_StoreController.products.WithID(Id.ToString());

            if (product != null && product.availableToPurchase)
            {
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("Purchase is fail: Id is wrong");
            }
        }
        else
        {
            Debug.Log("Purchase is fail, no initialize.");
        }
    }

    /// <summary>
    /// 初始化 与 支付商品设置
    /// </summary>
    public void InitializePurchasing()
    {
        // The store references are static, so a later IAPManager instance skips re-initializing
        // once one has succeeded.
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        for (int i = 0; i < ProductsIDs.Length; i++)
        {
            builder.AddProduct(
                ProductsIDs[i].ToString(),
                ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.  
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    private void OnDeferred(Product item)
    {
        Debug.Log("Purchase deferred: " + item.definition.id);
    }

    private void OnTransactionsRestored(bool success)
    {
        if (success)
        {
            Debug.Log("Transactions restored.");
            if (TipPanel.instance != null)
            {
                TipPanel.instance.ShowTip("Restored Success", 1.5f);
            }
        }
    }

    public void IOSReStore()
    {
        // Requires OnInitialized to have run, since m_AppleExtensions is only set there.
        m_AppleExtensions.RestoreTransactions(OnTransactionsRestored);
    }


    //initialize方法如果执行成功，则调用onInitialized方法，如果失败则调用onInitializedFailed方法。
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.  
        // Overall Purchasing system, configured with products for this application.  
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.  
        m_StoreExtensionProvider = extensions;

        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);
        // On Apple platforms we need to handle deferred purchases caused by Apple's Ask to Buy feature.  
        // On non-Apple platforms this will have no effect; OnDeferred will never be called.  
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Initializ failed: " + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        for (int i = 0; i < ProductsIDs.Length; i++)
        {
            // Ordinal comparison of the store id against each enum name; a purchase whose id
            // matches none is still returned as Complete without any reward.
            if (String.Equals(args.purchasedProduct.definition.id, ProductsIDs[i].ToString(), StringComparison.Ordinal))
            {
                Rewards(ProductsIDs[i]);
                del_OnPurchaseComplete();
            }
        }
        return PurchaseProcessingResult.Complete;
    }

    private void Rewards(ProductId id)
    {
        UIShopPanel.instance.BuyCallback(id);

        // The seasonal pack adds 2000 coins and hides the sale panel only when the coin-collect
        // animation's callback fires, not immediately.
        if (id == ProductId.fw_christmas_4p9)
        {
            AnimTool.instance.CoinCollect(transform.position, UIShopPanel.instance.coinPos.position + Vector3.right * 8, 5, () =>
            {
                GameData.instance.Coin += 2000;
                UIShopPanel.instance.salePanel.SetActive(false);
            }, 10);
        }

        {
            // Counts purchases per product in PlayerPrefs for every id, starting from 0, so a
            // first purchase stores 1; the shop buttons are then refreshed.
            string key = ProductName.GetProductName(id);
            PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + 1);
            UIShopPanel.instance.UpdateItemBtnShow();
        }
    }
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail.  
        Debug.Log(string.Format("'{0}' Purchase is fail: {1}", product.definition.storeSpecificId, failureReason));
    }
    public bool IsGoogleIAP()
    {
        // Compares the store the purchasing module targets; IsAmzIAP below does the same for
        // Amazon.
        return StandardPurchasingModule.Instance().appStore == AppStore.GooglePlay;
    }
    public bool IsAmzIAP()
    {
        return StandardPurchasingModule.Instance().appStore == AppStore.AmazonAppStore;
    }
}
