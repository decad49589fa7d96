/// <summary>
/// What a reward gives: coins, tips, or a time-limited half-price tip sale.
/// </summary>
public enum RewardType
{
    none,
    coin,
    normalTip,
    normalTip50CutOff,
    randRangeTip,
    randRangeTip50CutOff,
    chooseTip,
    chooseTip50CutOff
}
