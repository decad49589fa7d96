/*
 * Describes one reward: its type, an amount for counted types, a duration for the 50CutOff types,
 * and the sprite that RewardManager picks for the type. It also converts the type to and from
 * strings that match the enum member names, so a reward type can be stored as text and read back.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RewardData
{
    public Sprite sprReward;
    public RewardType rewardType;
    public int num = 1;
    public int canUseTime = 0;

    public RewardData(RewardType rewardType, int num = 1,int canUseTime = 0)
    {
        this.rewardType = rewardType;
        this.num = num;
        this.canUseTime = canUseTime;
        // Reads RewardManager.instance, which is set in RewardManager's Awake, so a RewardData
        // built before that throws a NullReferenceException.
        sprReward = RewardManager.instance.GetRewardSpr(rewardType);
    }

    public string GetRewardStr()
    {

        // Counted types give "×" followed by num as formatted by ToString2. Timed types give
        // canUseTime followed by "min", so 30 gives "30min". RewardType.none gives an empty
        // string.
        switch (rewardType)
        {
            case RewardType.coin:
            case RewardType.normalTip:
            case RewardType.randRangeTip:
            case RewardType.chooseTip:
                return "×" + num.ToString2();
            case RewardType.normalTip50CutOff:
            case RewardType.randRangeTip50CutOff:
            case RewardType.chooseTip50CutOff:
                return canUseTime + "min";
        }

        return string.Empty;
    }

    public string strRewardType
    {
        get
        {
            switch (rewardType)
            {
                case RewardType.none:
                    return "none";
                case RewardType.coin:
                    return "coin";
                case RewardType.normalTip:
                    return "normalTip";
                case RewardType.normalTip50CutOff:
                    return "normalTip50CutOff";
                case RewardType.randRangeTip:
                    return "randRangeTip";
                case RewardType.randRangeTip50CutOff:
                    return "randRangeTip50CutOff";
                case RewardType.chooseTip:
                    return "chooseTip";
                case RewardType.chooseTip50CutOff:
                    return "chooseTip50CutOff";
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// This is the inverse of strRewardType. Any string without a case, including null, falls back
    /// to RewardType.none.
    /// </summary>
    public static RewardType GetRewardType(string _type)
    {
        switch (_type)
        {
            case "none":
                return RewardType.none;
            case "coin":
                return RewardType.coin;
            case "normalTip":
                return RewardType.normalTip;
            case "normalTip50CutOff":
                return RewardType.normalTip50CutOff;
            case "randRangeTip":
                return RewardType.randRangeTip;
            case "randRangeTip50CutOff":
                return RewardType.randRangeTip50CutOff;
            case "chooseTip":
                return RewardType.chooseTip;
            case "chooseTip50CutOff":
                return RewardType.chooseTip50CutOff;
        }

        return RewardType.none;
    }
}
