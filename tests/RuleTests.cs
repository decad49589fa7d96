/*
 * Checks game rules directly: number shortening, reward strings and type names, and GameData
 * setters, from clamping and score tracking to hidden words and tip cut-off times.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The rules that the game rests on, each part's cases grouped.</summary>
public class RuleTests
{
    [Fact]
    public void ToString2_ShortensLargeNumbers()
    {
        Assert.Equal("9999", 9999.ToString2());
        Assert.Equal("12.5K", 12500.ToString2());
        Assert.Equal("1.5M", 1500000.ToString2());
        Assert.Equal("2M", 2000000.ToString2());
        // 1234567 gives 1.234M, not 1.235M: digits past the third decimal are cut, and trailing
        // zeros are dropped.
        Assert.Equal(("1.05M", "1.234M"), (1050000.ToString2(), 1234567.ToString2()));
    }

    [Fact]
    public void RewardData_StringsAndTypes()
    {
        Play.Start();
        Assert.Equal("×3", new RewardData(RewardType.normalTip, 3).GetRewardStr());
        Assert.Equal("10min", new RewardData(RewardType.chooseTip50CutOff, 1, 10).GetRewardStr());
        Assert.Equal("", new RewardData(RewardType.none).GetRewardStr());
        foreach (RewardType t in Enum.GetValues(typeof(RewardType)))
            Assert.Equal(t, RewardData.GetRewardType(new RewardData(t).strRewardType));
        // A name matching no type gives none.
        Assert.Equal(RewardType.none, RewardData.GetRewardType("gold"));
    }

    [Fact]
    public void GameData_Setters()
    {
        Play.Start();
        GameData gd = GameData.instance;
        gd.Coin = -5;
        Assert.Equal(0, gd.Coin);

        // DailyTotalScore follows TotalScore both ways: +7 then -2 moves it by 5.
        int daily = gd.DailyTotalScore;
        gd.TotalScore += 7;
        gd.TotalScore -= 2;
        Assert.Equal(daily + 5, gd.DailyTotalScore);

        gd.HideWordsStr = "lit";
        // The empty value is ignored, so two words are saved and counted.
        gd.HideWordsStr = "";
        gd.HideWordsStr = "sit";
        Assert.Equal("lit,sit", PlayerPrefs.GetString("hideWordsStr"));
        Assert.Equal(2, gd.HideWordsScore);
        int limit = gd.hideWordsRewardLimit;
        // Resetting the score raises the reward limit by 10.
        gd.HideWordsScore = 0;
        Assert.Equal(limit + 10, gd.hideWordsRewardLimit);

        // From midnight ending one year to half past one two days later is 2 × 1440 + 90 minutes:
        // the count runs on across years.
        Assert.Equal(2 * 1440 + 90, gd.GetDayOfYearTotalMinutes(new DateTime(2026, 1, 2, 1, 30, 0)) - gd.GetDayOfYearTotalMinutes(new DateTime(2025, 12, 31)));
        gd.AddChooseTipCutOffTime(30);
        Assert.InRange(gd.ChooseTipCutOffEndTime - gd.GetDayOfYearTotalMinutes(DateTime.Now), 29, 30);
        // A negative amount leaves the end time unchanged.
        gd.AddChooseTipCutOffTime(-10);
        Assert.InRange(gd.ChooseTipCutOffEndTime - gd.GetDayOfYearTotalMinutes(DateTime.Now), 29, 30);
        gd.AddBlueTipCutOffTime(90); gd.AddRangeTipCutOffTime(90); gd.AddChooseTipCutOffTime(90);
        gd.AddBlueTipCutOffTime(30); gd.AddRangeTipCutOffTime(30); gd.AddChooseTipCutOffTime(30);  // over an hour left: all of it kept
        // The 117 to 120 range allows for time passing during the test.
        Assert.All(new[] { gd.normalTipCutOffTime, gd.rangeTipCutOffTime, gd.chooseTipCutOffTime.AddMinutes(-30) },   // the choose tip had 30 already
            t => Assert.InRange(gd.GetRunTimeByDate(t).TotalMinutes, 117, 120));
    }
}
