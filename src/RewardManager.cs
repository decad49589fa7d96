/*
 * Keeps one sprite per reward type as a scene-wide instance and grants rewards into GameData. A
 * reward is granted either at once, or after an icon flies from a given position to
 * CoinAndScorePanel, with GameData changed only when that flight completes. Counted types add num
 * to the matching GameData counter. The 50CutOff types pass canUseTime to the matching
 * Add...CutOffTime method on GameData.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;
using Random = UnityEngine.Random;
public class RewardManager : MonoBehaviour
{
    public Sprite sprNone;
    public Sprite sprCoin;
    public Sprite sprBuleTip;
    public Sprite sprRangeTip;
    public Sprite sprChooseTip;
    public Sprite normalTip50CutOff;
    public Sprite randRangeTip50CutOff;
    public Sprite chooseTip50CutOff;

    /// <summary>
    /// Assigned in Awake, so each RewardManager that wakes overwrites the previous value.
    /// </summary>
    public static RewardManager instance;

    void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public Sprite GetRewardSpr(RewardType type)
    {
        // Types without a case, such as none, keep sprNone.
        Sprite spr = sprNone;

        switch (type)
        {
            case RewardType.coin:
                spr = sprCoin;
                break;
            case RewardType.randRangeTip:
                spr = sprRangeTip;
                break;
            case RewardType.chooseTip:
                spr = sprChooseTip;
                break;
            case RewardType.normalTip:
                spr = sprBuleTip;
                break;
            case RewardType.normalTip50CutOff:
                spr = normalTip50CutOff;
                break;
            case RewardType.randRangeTip50CutOff:
                spr = randRangeTip50CutOff;
                break;
            case RewardType.chooseTip50CutOff:
                spr = chooseTip50CutOff;
                break;
        }

        return spr;
    }



    /// <summary>
    /// 从 _pos飞到 coinIcon ，执行图标的动画
    /// </summary>
    public void GetReward(RewardData rewardData, Vector3 _pos)
    {
        // A reward of type none spawns no icon and grants nothing.
        if (rewardData.rewardType == RewardType.none) return;
        
        // An empty template is cloned under the panel and then destroyed, leaving a fresh child of
        // the panel to host the icon.
        GameObject temp = new GameObject("temp");
        GameObject objCoin = Instantiate(temp, CoinAndScorePanel.instance.gameObject.transform);
        Destroy(temp);
        objCoin.transform.SetParent(CoinAndScorePanel.instance.gameObject.transform);
        // Setting the world position first and then zeroing local z keeps the icon at _pos on
        // screen, but flat in the panel's plane.
        objCoin.transform.position = _pos;
        objCoin.transform.localPosition = new Vector3(objCoin.transform.localPosition.x,
            objCoin.transform.localPosition.y, 0);
        Image img = objCoin.AddComponent<Image>();
        // An overriding Canvas with sortingOrder 100 draws the icon above UI that uses lower
        // sorting orders.
        Canvas ca = objCoin.AddComponent<Canvas>();
        ca.overrideSorting = true;
        ca.sortingOrder = 100;
        img.sprite =rewardData.sprReward;
        objCoin.layer = 10;
        // SetNativeSize sizes the Image to its sprite's pixel size, so the sprite must be assigned
        // first.
        img.SetNativeSize();
        Debug.LogError(" 金币对象已经创建出来了");
        // The move takes one second to reach the panel's world position. The reward is applied and
        // the icon destroyed only inside OnComplete, so GameData does not change until the
        // animation ends.
        img.transform.DOMove(CoinAndScorePanel.instance.gameObject.transform.position, 1).OnComplete(
            () =>
            {
                Debug.LogError("动画完成了。开始 干活了");
                switch (rewardData.rewardType)
                {
                    case RewardType.coin:
                        GameData.instance.Coin += rewardData.num;
                        break;
                    case RewardType.normalTip:
                        GameData.instance.BulbTip += rewardData.num;
                        break;
                    case RewardType.randRangeTip:
                        GameData.instance.RandomRangeTip += rewardData.num;
                        break;
                    case RewardType.chooseTip:
                        GameData.instance.ChooseTip += rewardData.num;
                        break;
                    case RewardType.normalTip50CutOff:
                        GameData.instance.AddBlueTipCutOffTime(rewardData.canUseTime);
                        break;
                    case RewardType.randRangeTip50CutOff:
                        GameData.instance.AddRangeTipCutOffTime(rewardData.canUseTime);
                        break;
                    case RewardType.chooseTip50CutOff:
                        GameData.instance.AddChooseTipCutOffTime(rewardData.canUseTime);
                        break;
                }
                Destroy(objCoin);
            });
    }

    /// <summary>
    /// Grants the same way as the animated overload's completion handler, but at once and with no
    /// icon. A reward of type none matches no case and changes nothing.
    /// </summary>
    public void GetReward(RewardData rewardData)
    {
        switch (rewardData.rewardType)
        {
            case RewardType.coin:
                GameData.instance.Coin += rewardData.num;
                break;
            case RewardType.normalTip:
                GameData.instance.BulbTip += rewardData.num;
                break;
            case RewardType.randRangeTip:
                GameData.instance.RandomRangeTip += rewardData.num;
                break;
            case RewardType.chooseTip:
                GameData.instance.ChooseTip += rewardData.num;
                break;
            case RewardType.normalTip50CutOff:
                GameData.instance.AddBlueTipCutOffTime(rewardData.canUseTime);
                break;
            case RewardType.randRangeTip50CutOff:
                GameData.instance.AddRangeTipCutOffTime(rewardData.canUseTime);
                break;
            case RewardType.chooseTip50CutOff:
                GameData.instance.AddChooseTipCutOffTime(rewardData.canUseTime);
                break;
        }
    }
}
