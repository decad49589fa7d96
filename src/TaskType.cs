/// <summary>
/// The kinds of quest: achievements first, then the daily ones.
/// </summary>
public enum TaskType
{
    good,
    great,
    excellent,
    amazing,
    unbelievable,
    outstanding,
    level,
    score,
    hideword,
    dailyGood,
    dailyGreat,
    dailyExcellent,
    dailyAmazing,
    dailyUnbelievable,
    dailyOutstanding,
    dailyScore,
    dailyHideword
}
