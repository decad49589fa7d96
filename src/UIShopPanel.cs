using UnityEngine;

/// <summary>
/// The shop (PN_SHOP): coin packs bought through IAPManager, the Christmas sale and the free-coins
/// video offer.
/// </summary>
public class UIShopPanel : UIPanelBase
{
    public static UIShopPanel instance;

    //圣诞礼包的金币飞到这里
    public Transform coinPos;
    //圣诞礼包，买过后隐藏
    public GameObject salePanel;
    //看视频送金币
    public GameObject videoPanel;

    CoinInformation[] packs;

    public override void Awake()
    {
        instance = this;
        panelName = PanelName.PN_SHOP;
    }

    /// <summary>
    /// Finds the packs under the shop, hides the once-only ones already bought and closes the shop.
    /// </summary>
    public override void Init()
    {
        packs = GetComponentsInChildren<CoinInformation>();
        UpdateItemBtnShow();
        gameObject.SetActive(false);
        isInit = true;
    }

    public override void ShowPanel(bool _isShow)
    {
        if (_isShow)
        {
            AnimTool.instance.ScaleOpen(gameObject);
        }
        else
        {
            AnimTool.instance.ScaleClose(gameObject);
        }
    }

    /// <summary>
    /// Gives the contents of every pack sold under this id.
    /// </summary>
    public void BuyCallback(ProductId id)
    {
        for (int i = 0; i < packs.Length; i++)
        {
            if (packs[i].btnProductType == id)
            {
                packs[i].Buy();
            }
        }
    }

    /// <summary>
    /// A once-only pack is no longer offered once IAPManager has counted a purchase of it.
    /// </summary>
    public void UpdateItemBtnShow()
    {
        for (int i = 0; i < packs.Length; i++)
        {
            ProductId id = packs[i].btnProductType;
            if (id.ToString().Contains("once") && PlayerPrefs.GetInt(ProductName.GetProductName(id), 0) > 0)
            {
                packs[i].gameObject.SetActive(false);
            }
        }
    }

    public void ShowVideoPanel(bool _isShow)
    {
        videoPanel.SetActive(_isShow);
    }
}
