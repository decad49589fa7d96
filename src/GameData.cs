/*
 * Holds the player's saved progress as a MonoBehaviour singleton: coins, scores, tip counts, level
 * ids, found words, end times of the timed tips, and task counters. Property setters write their
 * new values straight to PlayerPrefs. Awake reloads the main values through InitData, while task
 * counters wait for a separate InitTaskData call. Setters chain into each other: adding a found
 * word through HideWordsStr raises HideWordsScore, which feeds the lifetime and daily bonuses and
 * calls CheckTask, which raises combo counters according to GameCtrl's scoreLevel. Each timed tip
 * keeps a DateTime for the running session and a saved minute count that Start turns back into a
 * DateTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameData : MonoBehaviour
{
    private int coin;         //金币
    private int totalScore;  // 累计总分数
    private int randomRangeTip;    //随机显示区域的Tip道具数量
    private int chooseTip;    //显示选择的Tip道具，扫描功能
    private int bulbTip;  //灯泡功能
    /// <summary>
    /// -1 marks a value not yet read; the LevelId and MaxRecordLevelId getters load the saved
    /// value, default 0, on first use.
    /// </summary>
    private int levelId=-1;  //进度等级Id
    private int maxRecordLevelId=-1; //玩过的游戏最大等级Id 用于计算何时显示寻宝活动
    public List<string> listFinishHideWords;//已经完成的词列表
    private int hideWordsScore; //单局游戏单词分数
    /// <summary>
    /// The inspector value is replaced in InitData by the saved limit, which defaults to 10.
    /// HideWordsScore raises it by 10 each time the score is set lower.
    /// </summary>
    public int hideWordsRewardLimit = 10; //单词积分满多少后弹出奖励展示
    private string hideWordsStr;//已经完成的单词，方便下次进入游戏的时候有区分效果
    /// <summary>
    /// Backing fields of the minute-count properties below. Their getters read PlayerPrefs directly
    /// rather than these fields.
    /// </summary>
    private int normalTipCutOffEndTime;  //第一个道具(铅笔)的截止时间
    private int rangeTipCutOffEndTime;   //第二个道具(黄色感叹号)。显示可消除区域 截止时间
    private int chooseTipCutOffEndTime;    //第三个道具(灯泡)。扫描功能 截止时间
    /// <summary>
    /// Starting at construction time means a tip counts as already ended until Start or an
    /// Add...CutOffTime call moves the end time forward.
    /// </summary>
    public DateTime normalTipCutOffTime = DateTime.Now;   //第一个道具(铅笔)的截止时间
    public DateTime rangeTipCutOffTime = DateTime.Now;    //第二个道具(黄色感叹号)。显示可消除区域 截止时间
    public DateTime chooseTipCutOffTime = DateTime.Now;     //第三个道具(灯泡)。扫描功能 截止时间
    /// <summary>
    /// Assigned in Awake; other classes reach the saved data through GameData.instance.
    /// </summary>
    public static GameData instance;
    //任务相关
    private int goodCombo;    // 连击4次Good累积次数
    private int greatCombo;  //连击5次Great累积次数
    private int excellentCombo;   // 连击6次Excellent累积次数
    private int amazingCombo;  // 连击7次Amazing累积次数
    private int unbelievableCombo; //  连击8次Unbelievable累积次数
    private int outsstandingCombo;  // 连击9次Outstanding累积次数
    private int hideWordBonus; //  累积单词分 Average/Bonus
    private string finishTaskId = string.Empty ;  // 完成的任务Id
    private int hideWordDailyBonus;//每日所获得的Bonus数量
    private int dayOfYearTime; //	DateTime.Now.DayOfYear，保存还原每日任务计数
    private int dailyGoodCombo;    // 连击4次Good累积次数
    private int dailyGeatCombo;  //连击5次Great累积次数
    private int dailyExcellentCombo;   // 连击6次Excellent累积次数
    private int dailyAmazingCombo;  // 连击7次Amazing累积次数
    private int dailyUnbelievableCombo; //  连击8次Unbelievable累积次数
    private int dailyOutstandingCombo;  // 连击9次Outstanding累积次数
    private int dailyTotalScore; // 	每日累积分数
    public List<string> listTaskId; //已完成对应的任务Id集合
    public List<string> dailyListTaskId; //已完成对应的每日任务Id集合
    private string dailyTaskIds = string.Empty;  // 每日完成的任务Id
    /// <summary>
    /// Static copy of LevelId taken once in InitData; the LevelId setter does not update it.
    /// </summary>
    public static int playLevel = 0;
    public int Coin  //金币
    {
        get
        {
            return coin;
        }
        set
        {
            // Negative results clamp to 0: with 200 coins, Coin -= 500 stores 0.
            coin = value > 0 ? value : 0;
            PlayerPrefs.SetInt("coin", coin);
            // The UI refresh is skipped when no CoinAndScorePanel exists, so the setter also works
            // in scenes without it; the value is saved either way.
            if (CoinAndScorePanel.instance != null)
            {                
                AnimTool.instance.ChangeValue(CoinAndScorePanel.instance.txtCoin, value);
                CoinAndScorePanel.instance.UpdateCoin();
            }
        }
    }
    public int TotalScore  //总积分
    {
        get
        {
            return totalScore;
        }
        set
        {
            // The delta has to be read before totalScore changes. Setting 150 over 120 adds 30 to
            // DailyTotalScore, and a lower value subtracts from it.
            DailyTotalScore += value - TotalScore;
            totalScore = value;
            PlayerPrefs.SetInt("totalScore", totalScore);
            if (CoinAndScorePanel.instance != null)
            {
                AnimTool.instance.ChangeValue(CoinAndScorePanel.instance.txtScore, value);
                CoinAndScorePanel.instance.UpdateTotleScore();
            }
        }
    }

    /// <summary>
    /// 随机显示区域的Tip道具数量
    /// </summary>
    public int RandomRangeTip
    {
        get
        {
            return randomRangeTip;
        }
        set
        {
            randomRangeTip = value;
            PlayerPrefs.SetInt("randomRangeTip", randomRangeTip);
        }
    }

    /// <summary>
    /// 显示选择的Tip道具，扫描功能
    /// </summary>
    public int ChooseTip
    {
        get
        {
            return chooseTip;
        }
        set
        {
            chooseTip = value;
            PlayerPrefs.SetInt("chooseTip", chooseTip);
        }
    }

    /// <summary>
    /// 灯泡功能
    /// </summary>
    public int BulbTip
    {
        get
        {
            return bulbTip;
        }
        set
        {
            bulbTip = value;
            PlayerPrefs.SetInt("bulbTip", bulbTip);
        }
    }

    /// <summary>
    /// 当前玩的等级Id
    /// </summary>
    public int LevelId
    {
        get
        {
            if (levelId == -1)
            {
                levelId = PlayerPrefs.GetInt("levelId", 0);
            }
            return levelId;
        }
        set
        {
            levelId = value;
            // The record only rises: with MaxRecordLevelId 7, setting LevelId to 3 leaves it at 7,
            // while setting 9 lifts it to 9.
            if (levelId > MaxRecordLevelId)
            {
                MaxRecordLevelId = levelId;
            }
            PlayerPrefs.SetInt("levelId", levelId);
        }
    }

    /// <summary>
    /// 玩过的最大等级 方便计算什么时候播放寻宝动画
    /// </summary>
    public int MaxRecordLevelId
    {
        get
        {
            if (maxRecordLevelId == -1)
            {
                maxRecordLevelId = PlayerPrefs.GetInt("maxRecordLevelId", 0);
            }
            return maxRecordLevelId;
        }
        set
        {
            maxRecordLevelId = value;
            PlayerPrefs.SetInt("maxRecordLevelId", maxRecordLevelId);
        }
    }


    /// <summary>
    /// 单词得分 默认每完成一个单词 + 1
    /// </summary>
    public int HideWordsScore
    {
        get
        {
            return hideWordsScore;
        }
        set
        {
            // A smaller value counts as a reset after a reward, so the next reward needs 10 more
            // words. With limit 10, setting the score from 12 to 0 makes the limit 20.
            if (value < hideWordsScore)
            {
                hideWordsRewardLimit += 10;
                PlayerPrefs.SetInt("hideWordsRewardLimit", hideWordsRewardLimit);
            }
            else
            {
                // Both deltas use the old score, so they must come before hideWordsScore is
                // assigned. Setting the same value adds 0 but still runs CheckTask.
                HideWordBonus += value - HideWordsScore;
                HideWordDailyBonus += value - HideWordsScore;
                CheckTask();
            }
            hideWordsScore = value;
            PlayerPrefs.SetInt("hideWordsScore", hideWordsScore);            
        }
    }

    /// <summary>
    /// 已经完成的单词集合 方便下次进入游戏的时候有特定凸出显示的作用
    /// </summary>
    public string HideWordsStr
    {
        get
        {
            return hideWordsStr;
        }
        set
        {
            // Null or empty input changes nothing, not even the score.
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            // The setter appends instead of replacing, and the getter returns every saved word
            // joined by commas: assigning "cat" and then "dog" gives "cat,dog".
            // listFinishHideWords must already exist; InitData creates it.
            hideWordsStr += hideWordsStr.Length == 0 ? value : "," + value;
            listFinishHideWords.Add(value);
            PlayerPrefs.SetString("hideWordsStr", hideWordsStr);
            // Going through the property rather than the field makes each found word count toward
            // the bonuses and CheckTask.
            HideWordsScore++;
            // With limit 10 and score 9 before this word, the score reaches 10 and the panel
            // opens. It opens again on each later word until the score is set lower and the limit
            // rises.
            if (HideWordsScore >= hideWordsRewardLimit)
            {
                UIHideWordsRewardPanel.instance.DelayOpenPanel();
            }
        }
    }
    /// <summary>
    /// 左上频第一个复制图案道具 显示区域能点的区域 储存一天的分钟数
    /// </summary>
    public int NormalTipCutOffEndTime
    {
        get
        {
            // Always read from PlayerPrefs, so the value is the saved minute count from
            // GetDayOfYearTotalMinutes.
            return PlayerPrefs.GetInt("normalTipCutOffTime", 0);
        }
        set
        {
            normalTipCutOffEndTime = value;
            PlayerPrefs.SetInt("normalTipCutOffTime", normalTipCutOffEndTime);
        }
    }
    /// <summary>
    /// 左上频第二个感叹号道具 高亮同样字母 储存一天的分钟数
    /// </summary>
    public int RangeTipCutOffEndTime
    {
        get
        {
            return PlayerPrefs.GetInt("rangeTipCutOffTime", 0);
        }
        set
        {
            rangeTipCutOffEndTime = value;
            PlayerPrefs.SetInt("rangeTipCutOffTime", rangeTipCutOffEndTime);
        }
    }
    /// <summary>
    /// 左上频第三个灯泡道具 下一块高亮能点的文字区域 储存一天的分钟数
    /// </summary>
    public int ChooseTipCutOffEndTime
    {
        get
        {
            return PlayerPrefs.GetInt("chooseTipCutOffTime", 0);
        }
        set
        {
            chooseTipCutOffEndTime = value;
            PlayerPrefs.SetInt("chooseTipCutOffTime", chooseTipCutOffEndTime);
        }
    }

    private void Awake()
    {
        // Unity calls Awake before Start, so instance and the loaded values exist before Start
        // rebuilds the tip end times.
        instance = this;
        InitData();
    }
    private void Start()
    {
        //每次进入之前取平衡时间差重新设置时间
        if (NormalTipCutOffEndTime > GetDayOfYearTotalMinutes(DateTime.Now))
        {
            // Example: a saved end of 1,000,045 minutes with now at 1,000,000 gives a tip ending
            // 45 minutes from now. A saved end at or before now leaves the field at its
            // already-ended default.
            normalTipCutOffTime = DateTime.Now.AddMinutes(NormalTipCutOffEndTime - GetDayOfYearTotalMinutes(DateTime.Now));
        }
        if (RangeTipCutOffEndTime > GetDayOfYearTotalMinutes(DateTime.Now))
        {
            rangeTipCutOffTime = DateTime.Now.AddMinutes(RangeTipCutOffEndTime - GetDayOfYearTotalMinutes(DateTime.Now));
        }
        if (ChooseTipCutOffEndTime > GetDayOfYearTotalMinutes(DateTime.Now))
        {
            chooseTipCutOffTime = DateTime.Now.AddMinutes(ChooseTipCutOffEndTime - GetDayOfYearTotalMinutes(DateTime.Now));
        }
    }
    private void Update()
    {
        // Key shortcuts of a development build: C wipes every PlayerPrefs key, O adds 100 coins, M
        // sends a 20-coin mail 95% of the time.
        if (!Debug.isDebugBuild) return;
        if (Input.GetKeyDown(KeyCode.C))
        {
            PlayerPrefs.DeleteAll();
            Debug.Log("已清楚所有数据");
        }
        if (Input.GetKeyDown(KeyCode.O))
        {
            Coin += 100;
        }
        if (Input.GetKeyDown(KeyCode.M))
        {
            if (UnityEngine.Random.Range(0, 100) < 95)
            {
                MailManager.instance.AddMessage(new RewardData(RewardType.coin, 20), "System", "Have a good time,Good Luck!");
            }
            Debug.Log("收到一封邮件");
        }
    }

    private void InitData()
    {
        // A new player starts with 100 coins; the other counters start at 0.
        coin = PlayerPrefs.GetInt("coin", 100); ;
        hideWordsStr = PlayerPrefs.GetString("hideWordsStr");
        // Split always returns at least one element, so when no words are saved the list starts
        // with one empty entry.
        listFinishHideWords = new List<string>(hideWordsStr.Split(','));
        hideWordsScore = PlayerPrefs.GetInt("hideWordsScore", 0);
        hideWordsRewardLimit = PlayerPrefs.GetInt("hideWordsRewardLimit", 10);
        totalScore = PlayerPrefs.GetInt("totalScore", 0);
        randomRangeTip = PlayerPrefs.GetInt("randomRangeTip", 0);
        chooseTip = PlayerPrefs.GetInt("chooseTip", 0);
        bulbTip = PlayerPrefs.GetInt("bulbTip", 0);
        // Reading LevelId here also fills the levelId field from PlayerPrefs.
        playLevel = LevelId;
    }

    /// <summary>
    /// 计算自公元1年起的总分钟数，用于跨天、跨年的时间计算
    /// </summary>
    /// <param name="dateTime"></param>
    /// <returns></returns>
    public int GetDayOfYearTotalMinutes(DateTime dateTime)
    {
        // Minutes since 0001-01-01, so the count keeps growing across the end of a year and a saved
        // end time from late December still compares as past against an early-January "now".
        return (int)(dateTime - DateTime.MinValue).TotalMinutes;
    }
    /// <summary>
    /// 获得普通道具（铅笔）时间延长
    /// </summary>
    /// <param name="minute"></param>
    public void AddBlueTipCutOffTime(int minute)
    {
        // Negative amounts are ignored. Zero still rewrites the end time from the remaining whole
        // minutes.
        if (minute < 0)
        {
            return;
        }
        // The span is positive while the tip runs and zero or negative once it has ended. The int
        // cast drops seconds, so 1 minute 50 seconds left counts as 1.
        TimeSpan timeSpan = GetRunTimeByDate(normalTipCutOffTime);
        // The whole remaining span is added: with 1h20m left and 30 granted, the result is
        // 30+80 = 110 minutes.
        int value = timeSpan.TotalSeconds <= 0 ? minute : minute + (int)timeSpan.TotalMinutes;
        normalTipCutOffTime = DateTime.Now.AddMinutes(value);
        // The end time is persisted as a minute count, so the DateTime fields can be rebuilt
        // in Start after a restart.
        NormalTipCutOffEndTime = GetDayOfYearTotalMinutes(normalTipCutOffTime);
    }
    /// <summary>
    /// 获得范围道具（感叹号）时间延长
    /// </summary>
    /// <param name="minute"></param>
    public void AddRangeTipCutOffTime(int minute)
    {
        if (minute < 0)
        {
            return;
        }
        // Same rule as AddBlueTipCutOffTime: a tip that has ended restarts from now, and a running
        // one keeps its remaining whole minutes.
        TimeSpan timeSpan = GetRunTimeByDate(rangeTipCutOffTime);
        int value = timeSpan.TotalSeconds <= 0 ? minute : minute + (int)timeSpan.TotalMinutes;
        rangeTipCutOffTime = DateTime.Now.AddMinutes(value);
        RangeTipCutOffEndTime = GetDayOfYearTotalMinutes(rangeTipCutOffTime);
    }
    /// <summary>
    /// 获得选择区域道具（灯泡）时间延长
    /// </summary>
    /// <param name="minute"></param>
    public void AddChooseTipCutOffTime(int minute)
    {
        if (minute < 0)
        {
            return;
        }
        // Same rule again for the bulb tip, saved under the chooseTipCutOffTime key.
        TimeSpan timeSpan = GetRunTimeByDate(chooseTipCutOffTime);
        int value = timeSpan.TotalSeconds <= 0 ? minute : minute + (int)timeSpan.TotalMinutes;
        chooseTipCutOffTime = DateTime.Now.AddMinutes(value);
        ChooseTipCutOffEndTime = GetDayOfYearTotalMinutes(chooseTipCutOffTime);
    }
    /// <summary>
    /// 与当前时间比较结果时间差
    /// </summary>
    /// <param name="dateTime"></param>
    /// <returns></returns>
    public TimeSpan GetRunTimeByDate(DateTime dateTime)
    {
        // Positive when dateTime is later than now. Both sides are local time from DateTime.Now.
        return dateTime.Subtract(DateTime.Now);
    }
    /// <summary>
    /// 玩游戏过程中连击4次Good的次数 needCnt = 1+2
    /// </summary>
    public int GoodCombo
    {
        get
        {
            return goodCombo;
        }
        set
        {
            // Lifetime counter that CheckTask raises when scoreLevel is 2. DailyGoodCombo counts
            // the same event for the day, and the other combo tiers follow the same pattern.
            goodCombo = value;
            PlayerPrefs.SetInt("goodCombo", goodCombo);
        }
    }
    /// <summary>
    /// 玩游戏过程中连击5次 Great的次数 needCnt = 1+2+3
    /// </summary>
    public int GreatCombo
    {
        get
        {
            return greatCombo;
        }
        set
        {
            greatCombo = value;
            PlayerPrefs.SetInt("greatCombo", greatCombo);
        }
    }
    /// <summary>
    /// 玩游戏过程中连击6次 Excellent的次数 needCnt = 1+2+3+4
    /// </summary>
    public int ExcellentCombo
    {
        get
        {
            return excellentCombo;
        }
        set
        {
            excellentCombo = value;
            PlayerPrefs.SetInt("excellentCombo", excellentCombo);
        }
    }
    /// <summary>
    /// 玩游戏过程中连击7次 Amazing的次数 needCnt = 1+2+3+4 + 5
    /// </summary>
    public int AmazingCombo
    {
        get
        {
            return amazingCombo;
        }
        set
        {
            amazingCombo = value;
            PlayerPrefs.SetInt("amazingCombo", amazingCombo);
        }
    }
    /// <summary>
    /// 玩游戏过程中连击8次 Unbelievable 的次数 needCnt = 1+2+3+4+5+6
    /// </summary>
    public int UnbelievableCombo
    {
        get
        {
            return unbelievableCombo;
        }
        set
        {
            unbelievableCombo = value;
            PlayerPrefs.SetInt("unbelievableCombo", unbelievableCombo);
        }
    }
    /// <summary>
    /// 玩游戏过程中连击9次 Outsstanding 的次数 needCnt = 1+2+3+4+5+6+7
    /// </summary>
    public int OutsstandingCombo
    {
        get
        {
            return outsstandingCombo;
        }
        set
        {
            outsstandingCombo = value;
            PlayerPrefs.SetInt("outsstandingCombo", outsstandingCombo);
        }
    }
    /// <summary>
    /// 累积单词分 Average/Bonus
    /// </summary>
    public int HideWordBonus
    {
        get
        {
            return hideWordBonus;
        }
        set
        {
            hideWordBonus = value;
            PlayerPrefs.SetInt("hideWordBonus", hideWordBonus);
        }
    }

    /// <summary>
    /// 完成的任务Id
    /// </summary>
    public string FinishTaskId
    {
        get
        {
            return finishTaskId;
        }
        set
        {
            // Appends in the same way as HideWordsStr, so the string and listTaskId grow together.
            // listTaskId only exists after InitTaskData has run.
            finishTaskId+= finishTaskId.Length == 0 ? value : "," + value;
            listTaskId.Add(value);
            PlayerPrefs.SetString("finishTaskId", finishTaskId);
        }
    }

    /// <summary>
    /// 每日所获得的Bonus数量
    /// </summary>
    public int HideWordDailyBonus
    {
        get
        {
            return hideWordDailyBonus;
        }
        set
        {
            hideWordDailyBonus = value;
            PlayerPrefs.SetInt("hideWordDailyBonus", hideWordDailyBonus);
        }
    }
    /// <summary>
    /// DateTime.Now.DayOfYear，保存还原每日任务计数
    /// </summary>
    public int DayOfYearTime
    {
        get
        {
            return dayOfYearTime;
        }
        set
        {
            dayOfYearTime = value;
            PlayerPrefs.SetInt("dayOfYearTime", dayOfYearTime);
        }
    }
    /// <summary>
    /// 玩游戏过程中连击4次Good累积次数
    /// </summary>
    public int DailyGoodCombo
    {
        get
        {
            return dailyGoodCombo;
        }
        set
        {
            dailyGoodCombo = value;
            PlayerPrefs.SetInt("dailyGoodCombo", dailyGoodCombo);
        }
    }
    /// <summary>
    /// 连击5次Great累积次数
    /// </summary>
    public int DailyGreatCombo
    {
        get
        {
            return dailyGeatCombo;
        }
        set
        {
            dailyGeatCombo = value;
            PlayerPrefs.SetInt("dailyGeatCombo", dailyGeatCombo);
        }
    }
    /// <summary>
    ///   连击6次Excellent累积次数
    /// </summary>
    public int DailyExcellentCombo
    {
        get
        {
            return dailyExcellentCombo;
        }
        set
        {
            dailyExcellentCombo = value;
            PlayerPrefs.SetInt("dailyExcellentCombo", dailyExcellentCombo);
        }
    }
    /// <summary>
    ///  连击7次Amazing累积次数
    /// </summary>
    public int DailyAmazingCombo
    {
        get
        {
            return dailyAmazingCombo;
        }
        set
        {
            dailyAmazingCombo = value;
            PlayerPrefs.SetInt("dailyAmazingCombo", dailyAmazingCombo);
        }
    }
    /// <summary>
    /// 连击8次Unbelievable累积次数
    /// </summary>
    public int DailyUnbelievableCombo
    {
        get
        {
            return dailyUnbelievableCombo;
        }
        set
        {
            dailyUnbelievableCombo = value;
            PlayerPrefs.SetInt("dailyUnbelievableCombo", dailyUnbelievableCombo);
        }
    }
    /// <summary>
    /// 连击9次Outstanding累积次数
    /// </summary>
    public int DailyOutstandingCombo
    {
        get
        {
            return dailyOutstandingCombo;
        }
        set
        {
            dailyOutstandingCombo = value;
            PlayerPrefs.SetInt("dailyOutstandingCombo", dailyOutstandingCombo);
        }
    }
    /// <summary>
    /// 每日单局累计分数
    /// </summary>
    public int DailyTotalScore
    {
        get
        {
            return dailyTotalScore;
        }
        set
        {
            dailyTotalScore = value;
            PlayerPrefs.SetInt("dailyTotalScore", dailyTotalScore);
        }
    }

    /// <summary>
    ///完成的每日任务Id
    /// </summary>
    public string DailyTaskIds
    {
        get
        {
            return dailyTaskIds;
        }
        set
        {
            // Appends one Id per assignment, like FinishTaskId; an empty value clears the list.
            dailyTaskIds = value.Length == 0 ? value : dailyTaskIds + (dailyTaskIds.Length == 0 ? value : "," + value);
            dailyListTaskId.Add(value);           
            PlayerPrefs.SetString("dailyTaskIds", dailyTaskIds);
        }
    }
    /// <summary>
    /// 初始化任务相关数据
    /// </summary>
    public void InitTaskData()
    {
        // Task counters are loaded here rather than in InitData, so they read 0 until this method
        // is called.
        goodCombo = PlayerPrefs.GetInt("goodCombo", default(int));
        greatCombo = PlayerPrefs.GetInt("greatCombo", default(int));
        excellentCombo= PlayerPrefs.GetInt("excellentCombo", default(int));
        amazingCombo = PlayerPrefs.GetInt("amazingCombo", default(int));
        unbelievableCombo = PlayerPrefs.GetInt("unbelievableCombo", default(int));
        outsstandingCombo = PlayerPrefs.GetInt("outsstandingCombo", default(int));
        hideWordBonus = PlayerPrefs.GetInt("hideWordBonus", default(int));
        finishTaskId = PlayerPrefs.GetString("finishTaskId");
        // As with the word list, an empty saved string yields one empty entry.
        listTaskId= new List<string>(finishTaskId.Split(','));
        dayOfYearTime= PlayerPrefs.GetInt("dayOfYearTime", default(int));
        // Daily counters are loaded as saved. Setting them back to zero for a new day is done by
        // ClearDailyTask.
        UpdateDailyTaskData();       
        dailyTaskIds = PlayerPrefs.GetString("dailyTaskIds");
        dailyListTaskId = new List<string>(dailyTaskIds.Split(','));
    }
    /// <summary>
    /// 根据当天日期获得每日任务相关数据
    /// </summary>
    public void UpdateDailyTaskData()
    {       
        // Only reads the saved values; nothing here looks at the date.
        dailyGoodCombo = PlayerPrefs.GetInt("dailyGoodCombo", default(int));
        dailyGeatCombo = PlayerPrefs.GetInt("dailyGeatCombo", default(int));
        dailyExcellentCombo = PlayerPrefs.GetInt("dailyExcellentCombo", default(int));
        dailyAmazingCombo = PlayerPrefs.GetInt("dailyAmazingCombo", default(int));
        dailyUnbelievableCombo = PlayerPrefs.GetInt("dailyUnbelievableCombo", default(int));
        dailyOutstandingCombo = PlayerPrefs.GetInt("dailyOutstandingCombo", default(int));
        dailyTotalScore = PlayerPrefs.GetInt("dailyTotalScore", default(int));
        hideWordDailyBonus= PlayerPrefs.GetInt("hideWordDailyBonus", default(int));
    }
    /// <summary>
    /// 清除每日数据  便于刷新前一天的数据
    /// </summary>
    public void ClearDailyTask()
    {
        // Resets through the setters so zeros are saved.
        HideWordDailyBonus = default(int);
        DailyGoodCombo = default(int);
        DailyGreatCombo = default(int);
        DailyExcellentCombo= default(int);
        DailyAmazingCombo= default(int);
        DailyUnbelievableCombo= default(int);
        DailyOutstandingCombo= default(int);
        DailyTotalScore = default(int);
        // Set directly rather than through DailyTaskIds, whose setter would also add an entry to
        // dailyListTaskId and write PlayerPrefs.
        dailyTaskIds = string.Empty;
        dailyListTaskId.Clear();
    }

    /// <summary>
    /// 检查任务相关条件的设置
    /// </summary>
    public void CheckTask()
    {
        // scoreLevel values 2 to 7 map to the Good to Outstanding tiers, and any other value
        // counts nothing. Each match raises both the lifetime and the daily counter; scoreLevel 4,
        // for example, adds 1 to ExcellentCombo and to DailyExcellentCombo. GameCtrl.instance must
        // exist, since it is read without a null check.
        if (GameCtrl.instance.scoreLevel == 2)
        {
            GoodCombo++;
            DailyGoodCombo++;
        }
        if (GameCtrl.instance.scoreLevel == 3)
        {
            GreatCombo++;
            DailyGreatCombo++;
        }
        if (GameCtrl.instance.scoreLevel == 4)
        {
            ExcellentCombo++;
            DailyExcellentCombo++;
        }
        if (GameCtrl.instance.scoreLevel == 5)
        {
            AmazingCombo++;
            DailyAmazingCombo++;
        }
        if (GameCtrl.instance.scoreLevel == 6)
        {
            UnbelievableCombo++;
            DailyUnbelievableCombo++;
        }
        if (GameCtrl.instance.scoreLevel == 7)
        {
            OutsstandingCombo++;
            DailyOutstandingCombo++;
        }
    }
}
