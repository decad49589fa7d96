/*
 * Drives one shop button for a tip item: it shows how many of the item the player owns, or
 * otherwise its coin price, switching to a discounted price and countdown while a timed sale runs.
 * UpdateBtnInfo picks the display and sets CurCost, which DeductMoney later spends when the player
 * has none of the item left. ChickIsOpenSale opens a sale during hour 11 by extending the item's
 * cutoff time in GameData, and ShowTipCutOffTime starts the TipCutOffTime coroutine, which ticks
 * once per second until the cutoff passes and then closes the sale.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ItemBtnInfo : MonoBehaviour {

    public GameObject imageTipObj;
    public GameObject needCoinObj;
    public GameObject cutOffObj;

    public ItemName curItem;

    public Sprite nomalBg;
    public Sprite saleBg;

    /// <summary>
    /// Discount multiplier applied to the normal price; with 0.5 a price of 100 shows as 50.
    /// </summary>
    public float sale = 0.5f;

    private Image thisImage;

    [HideInInspector]
    public int CurCost = -1;//当前按钮的消耗量

    bool isInit = false;
    /// <summary>
    /// Keeps ChickIsOpenSale from extending the cutoff again on every refresh; reset when the
    /// countdown ends.
    /// </summary>
    bool isSaleOpen = false;//限时销售是否开启

    void Awake()
    {
        if (!isInit)
            GetInit();
    }
    void GetInit()
    {
        thisImage = GetComponent<Image>();
        thisImage.sprite = nomalBg;
        isInit = true;
    }
    /// <summary>
    /// 当界面打开时，调用该函数
    /// </summary>
    public void UpdateBtnInfo()
    {
        // GetInit may run from either Awake or here, whichever comes first, so thisImage is set
        // before it is used.
        if (!isInit)
            GetInit();

        int itemCount = 0;
        //拿到对应的物品的拥有的数量
        switch (curItem)
        {
            case ItemName.IN_COIN: 
                break;
            case ItemName.IN_RANK: 
                itemCount = GameData.instance.RandomRangeTip;
                break;
            case ItemName.IN_CHOOSE: 
                itemCount = GameData.instance.ChooseTip;
                break;
            case ItemName.IN_BULB: 
                itemCount = GameData.instance.BulbTip;
                break;
        }
        // Owned items are used before coins, so the count badge replaces any price or sale
        // display.
        if (itemCount > 0)//有提示， 显示对应的数量
        {
            if (!imageTipObj.activeSelf)
                imageTipObj.SetActive(true);
            imageTipObj.GetComponentInChildren<Text>().text = itemCount.ToString();

            if (needCoinObj.activeSelf)
                needCoinObj.SetActive(false);

            if (cutOffObj.activeSelf)
                cutOffObj.SetActive(false);

            if (thisImage.sprite != nomalBg)
                thisImage.sprite = nomalBg;
        }
        else//显示考虑到 限时的问题
        {
            if (!isSaleOpen)
                ChickIsOpenSale();

            if (imageTipObj.activeSelf)
                imageTipObj.SetActive(false);

            // A sale is live while the item's cutoff time still lies ahead; IN_COIN never has one.
            bool isLimit = false; //限时是否打开
            switch (curItem)
            {
                case ItemName.IN_COIN: 
                    break;
                case ItemName.IN_RANK: 
                    if (GameData.instance.GetRunTimeByDate(GameData.instance.rangeTipCutOffTime).TotalSeconds > 0)
                        isLimit = true;
                    break;
                case ItemName.IN_CHOOSE: 
                    if (GameData.instance.GetRunTimeByDate(GameData.instance.chooseTipCutOffTime).TotalSeconds > 0)
                        isLimit = true; 
                    break;
                case ItemName.IN_BULB: 
                    if (GameData.instance.GetRunTimeByDate(GameData.instance.normalTipCutOffTime).TotalSeconds > 0)
                        isLimit = true;
                    break;
            }

            if (isLimit)
            {
                if (thisImage.sprite != saleBg)
                    thisImage.sprite = saleBg;

                if (needCoinObj.activeSelf)
                    needCoinObj.SetActive(false);

                if (!cutOffObj.activeSelf)
                    cutOffObj.SetActive(true);

                // Text index 1 under cutOffObj is the sale price and index 0 the countdown; the
                // normal price is read with includeInactive because needCoinObj was just hidden.
                // The int cast truncates, so 99 at 0.5 gives 49.
                cutOffObj.GetComponentsInChildren<Text>()[1].text = ((int)(int.Parse(needCoinObj.GetComponentInChildren<Text>(true).text) * sale)).ToString();

                // CurCost is read back from the sale text just written, so the amount charged
                // matches what is displayed.
                CurCost = int.Parse(cutOffObj.GetComponentsInChildren<Text>()[1].text);
            }
            else
            {
                if (cutOffObj.activeSelf)
                    cutOffObj.SetActive(false);

                if (!needCoinObj.activeSelf)
                    needCoinObj.SetActive(true);

                // Outside a sale the price is whatever number the needCoinObj label holds; a
                // non-numeric label makes int.Parse throw.
                CurCost = int.Parse(needCoinObj.GetComponentInChildren<Text>().text);
            }
        }
    }
    /// <summary>
    /// 扣钱
    /// </summary>
    public void DeductMoney()
    {
        // Decrements an owned tip if there is one; only when none is owned are coins charged at
        // CurCost.
        bool isCostCoin = true;
        switch (curItem)
        {
            case ItemName.IN_RANK: 
                if (GameData.instance.RandomRangeTip > 0)
                {
                    GameData.instance.RandomRangeTip--;
                    isCostCoin = false;
                }
                break;
            case ItemName.IN_CHOOSE:
                if (GameData.instance.ChooseTip > 0)
                {
                    GameData.instance.ChooseTip--;
                    isCostCoin = false;
                }
                break;
            case ItemName.IN_BULB:
                if (GameData.instance.BulbTip > 0)
                {
                    GameData.instance.BulbTip--;
                    isCostCoin = false;
                }
                break;
        }
        if (isCostCoin)
        {
            if (CurCost != -1)
            {
                GameData.instance.Coin -= CurCost;
                Debug.Log("扣钱成功  扣掉了 " + CurCost);
            }
            else
            {
                Debug.Log("扣钱失败 ，输入的 类型有问题");
            }
        }

        // Refreshes the menu whether or not anything was spent.
        UIMenu.instance.UpdateUI();
    }

    /// <summary>
    /// 显示按钮打折倒计时
    /// </summary>
    public void ShowTipCutOffTime (bool isTrue)
    {
        if (GameData.instance == null) return;

        int itemCount = 0;

        switch (curItem)
        {
            case ItemName.IN_COIN:
                break;
            case ItemName.IN_RANK:
                itemCount = GameData.instance.RandomRangeTip;
                break;
            case ItemName.IN_CHOOSE:
                itemCount = GameData.instance.ChooseTip;
                break;
            case ItemName.IN_BULB:
                itemCount = GameData.instance.BulbTip;
                break;
        }

        // With items owned, the sale display stays hidden regardless of isTrue.
        if (itemCount > 0)
        {
            cutOffObj.SetActive(false);
            GetComponent<Image>().sprite = nomalBg;
        }
        else
        {
            cutOffObj.SetActive(isTrue);

            if (cutOffObj.activeSelf)
                GetComponent<Image>().sprite = saleBg;
            else
                GetComponent<Image>().sprite = nomalBg;
            //显示 显示倒计时
            if (isTrue)
            {
                // Stopping by name first keeps a single countdown running when this is called
                // repeatedly.
                StopCoroutine("TipCutOffTime");
                StartCoroutine("TipCutOffTime");
            }
            else
            {
                UIMenu.instance.UpdateUI();
                // Allows ChickIsOpenSale to open a new sale on a later refresh.
                isSaleOpen = false;
            }
        }
    }
    /// <summary>
    /// 倒计时
    /// </summary>
    /// <returns></returns>
    IEnumerator TipCutOffTime()
    {
        // IN_COIN keeps the current time, having no cutoff of its own.
        System.DateTime tempTime = System.DateTime.Now;

        switch (curItem)
        {
            case ItemName.IN_COIN:
                break;
            case ItemName.IN_RANK:
                tempTime = GameData.instance.rangeTipCutOffTime;
                break;
            case ItemName.IN_CHOOSE:
                tempTime = GameData.instance.chooseTipCutOffTime;
                break;
            case ItemName.IN_BULB:
                tempTime = GameData.instance.normalTipCutOffTime;
                break;
        }
        
        var timeRun = GameData.instance.GetRunTimeByDate(tempTime);
        // Re-reads the remaining time each second and shows it as HH:MM:SS, e.g. 0:05:09 as
        // 00:05:09; Hours ignores whole days. Once it turns negative, ShowTipCutOffTime(false)
        // closes the sale.
        while (timeRun.TotalSeconds >= 0)
        {
            timeRun = GameData.instance.GetRunTimeByDate(tempTime);
            string hour = timeRun.Hours.ToString("00");
            string minute = timeRun.Minutes.ToString("00");
            string second = timeRun.Seconds.ToString("00");
            cutOffObj.GetComponentsInChildren<Text>()[0].text = hour + ":" + minute + ":" + second;
            yield return new WaitForSeconds(1f);
        }
        ShowTipCutOffTime(false);
    }

    /// <summary>
    /// 限时销售 开启  11 - 12 点 是销售限定区域
    /// </summary>
    public void ChickIsOpenSale()
    {
        // Hour of day from the day-of-year minute total: 1500 minutes gives 25 hours, and 25 % 24
        // gives 1.
        int defTotalMin = GameData.instance.GetDayOfYearTotalMinutes(System.DateTime.Now);
        int defHour = defTotalMin / 60;
        defHour %= 24;
        // During hour 11 the cutoff is extended by 30 for RANK and CHOOSE and by 5 for BULB, then
        // the sale display is shown.
        if (defHour == 11)
        {
            switch (curItem)
            {
                case ItemName.IN_RANK:
                    GameData.instance.AddRangeTipCutOffTime(30);
                    break;
                case ItemName.IN_CHOOSE:
                    GameData.instance.AddChooseTipCutOffTime(30);
                    break;
                case ItemName.IN_BULB:
                    GameData.instance.AddBlueTipCutOffTime(5);
                    break;
            }

            //显示 限时销售
            ShowTipCutOffTime(true);
            isSaleOpen = true;
        }
    }
}
