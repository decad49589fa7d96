using System.Collections.Generic;
using System.Linq;
using ChartboostSDK;
using Firebase.Database;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The daily bonus, quests, mailbox, leaderboards, server notices, contact us, Facebook and ads,
/// then the rules they rest on: the mail format, the bonus calendar, quests, ranks and notices.
/// </summary>
public class MetaTests
{
    static string Show(string name) => Play.Do("show " + name);

    /// <summary>Closes the game (PlayerPrefs saved) and starts it again on the same PlayerPrefs.</summary>
    static void Restart(float seconds = 3)
    {
        Host.Quit();
        Scenes.Boot(Play.Prefs);
        Host.Run(seconds);
    }

    /// <summary>The server's database, changed as the server would change it.</summary>
    static DatabaseReference Db(string path) => FirebaseDatabase.DefaultInstance.GetReference(path);

    static object Read(string path) => Db(path).GetValueAsync().Result.Value;

    static string MailCount => MailManager.instance.txtMsgCount.text;

    static MyTask Quest(string detail) => Object.FindObjectsOfType<MyTask>(true).FirstOrDefault(t => t.txtTaskDetail.text == detail);

    static string Id => PlayerPrefs.GetString("ID");

    [Fact]
    public void DailyLoginBonus()
    {
        Play.Start();
        var daily = Play.Get<DailyBonusPanel>();
        Assert.True(daily.bonusResultPanel.activeInHierarchy);
        Assert.Contains("Num: 30 min", Show("Result"));  // day 1: the word tip at half price for 30 minutes
        Play.Do("click BtnGetBonus");
        Host.Run(2);
        Assert.False(daily.gameObject.activeSelf);
        Transform day1 = daily.transMainBonusParent.GetChild(27);
        Assert.Equal("dayClaimed", day1.GetChild(1).GetComponent<Image>().sprite.name);
        Assert.Equal(1, PlayerPrefs.GetInt("daily"));
        Assert.Equal(1, PlayerPrefs.GetInt("dailyBonus1"));
        Assert.InRange(GameData.instance.GetRunTimeByDate(GameData.instance.normalTipCutOffTime).TotalMinutes, 29, 30);
    }

    [Fact]
    public void Quests()
    {
        Play.Start();
        Play.Do("click BtnGetBonus");
        Host.Run(2);
        for (int i = 0; i < 5; i++) Play.Do("key H");  // developer key: 10 bonus words each
        Play.Do("swipe ATE");
        Play.Do("swipe EAT");                       // two words in a row: a Good combo
        Play.Do("click BtnQuest");
        Host.Run(1);
        Assert.Contains("Progress: 1/50", Show("Task"));
        MyTask bonus = Quest("complete 50 Bonus!");
        Assert.Equal("50/50", bonus.txtTaskslider.text);
        Assert.True(bonus.btnClaim.gameObject.activeSelf && UITaskPanel.instance.Quest.activeSelf);
        int coins = GameData.instance.Coin, bulbs = GameData.instance.BulbTip;
        Play.Do("click BtnClaim");
        Play.Do("click BtnClaim");                  // a second tap while the row is still shown
        Host.Run(1.5f);
        Assert.Equal(coins + 35, GameData.instance.Coin);
        Assert.Equal(bulbs + 1, GameData.instance.BulbTip);
        Assert.Null(Quest("complete 50 Bonus!"));
        Assert.Equal("8", PlayerPrefs.GetString("finishTaskId"));
        Play.Do("click BtnGo");
        Host.Run(1);
        Assert.False(UITaskPanel.instance.gameObject.activeSelf);
        Assert.False(UIStartPanel.instance.gameObject.activeSelf);
    }

    [Fact]
    public void Mailbox()
    {
        Play.Start(6);          // the server's welcome notice arrives 5 s after the start
        Play.Do("key N");       // developer key: a system mail with 10 coins
        Assert.Equal("2", MailCount);
        Play.Do("click BtnMail");
        Host.Run(0.5f);
        string box = Show("Mail");
        Assert.Contains("Detail: Welcome! Here are some coins.", box);
        Assert.Contains("RewardNum: ×20", box);
        Assert.Contains("Detail: Get Your Reward!", box);
        int coins = GameData.instance.Coin;
        Play.Do("click BtnGet");  // the first mail
        Host.Run(1.5f);
        Assert.Equal(coins + 20, GameData.instance.Coin);
        Assert.Equal("1", MailCount);

        Restart(6);
        Assert.Equal("1", MailCount);
        PlayerPrefs.Save();     // the system kills the game: no OnDestroy
        Scenes.Boot(Play.Prefs);
        Host.Run(6);
        Assert.Equal("1", MailCount);
        Assert.Equal("mailIcon", MailManager.instance.messageParent.GetComponentInChildren<MailMessage>(true).imgIcon.sprite?.name);
        Play.Do("click BtnMail");
        Host.Run(0.5f);
        box = Show("Mail");
        Assert.Contains("Detail: Get Your Reward!", box);
        Assert.Contains("RewardNum: ×10", box);
        coins = GameData.instance.Coin;
        Play.Do("click BtnGet");
        Host.Run(1.5f);
        Assert.Equal(coins + 10, GameData.instance.Coin);
        Assert.Equal("NO MESSAGE", MailManager.instance.mailTitle.text);
    }

    [Fact]
    public void Leaderboards()
    {
        Play.Start();
        Play.Do("click BtnRank");   // the player is not on the board yet: the panel sends its score
        Host.Run(2);
        Play.Do("click BtnGameRank");
        var rank = UIRankPanel.instance;
        Assert.Equal("ID:Eva", rank.otherRanks[0].txtRankName.text);
        Assert.Equal("610", rank.otherRanks[0].txtRankScore.text);
        Assert.Equal("6", rank.myRanks.txtRankNum.text);
        Play.Do("call UIRankPanel.ShowRankRewardPanel true");
        Assert.Equal("6", rank.txtPlayerRank.text);

        Play.Do("call FacebookManager.LoginFB");
        Host.Run(3);
        Play.Do("click BtnFriendRank");
        Assert.Equal(new[] { "ID:Chloe", "ID:Ben", "ID:Anna", "ID:Sam" },
            rank.otherRanks.Where(r => r.gameObject.activeSelf).Select(r => r.txtRankName.text));
        Assert.Equal("4", rank.myRanks.txtRankNum.text);   // the player, last among friends
        rank.otherRanks[0].SetRank("", null, "5");          // an entry without a name
        Assert.Equal("ID:User", rank.otherRanks[0].txtRankName.text);

        // a week later: this week's board is last week's, and the rank reward is due
        var fm = FirebaseManager.instance;
        int week = fm.GetPreWeak(0), lastWeek = fm.GetPreWeak(1);
        Host.Quit();
        PlayerPrefs.SetString("weakRank" + lastWeek, PlayerPrefs.GetString("weakRank" + week));
        PlayerPrefs.SetInt("lastGetRewardWeak", lastWeek);
        PlayerPrefs.Save();
        Scenes.Boot(Play.Prefs);
        Host.Run(3);
        Play.Do("click BtnRank");
        Play.Do("click BtnLastWeekRank");
        Assert.Equal("LastWeakRank", UIRankPanel.instance.Name.text);
        string[] rows = UIRankPanel.instance.otherRanks.Where(r => r.gameObject.activeSelf).Select(r => r.txtRankName.text).ToArray();
        Assert.Equal("ID:Eva", rows[0]);
        Assert.Contains("ID:Sam", rows);   // saved last week: the server's board has no Sam now
        Assert.Equal(6, rows.Length);       // the player's own entry is not a row again
        Assert.Equal("6", UIRankPanel.instance.myRanks.txtRankNum.text);
        Play.Do("click BtnMail");
        string box = Show("Mail");
        Assert.Contains("Detail: Get Your Rank Reward!", box);
        // the reward is checked as the scene starts, before the server answers: the rank is not known
        // and the reward is the one for any other rank, 2 choose tips
        Assert.Contains("RewardNum: ×2", box);

        Db("Leaders" + lastWeek + "/p1").SetValueAsync(new Dictionary<string, object> { { "id", "p1" }, { "name", "Ivy" }, { "iconUrl", "" }, { "recordLevel", 2 }, { "score", 70 } });
        var board = FirebaseManager.instance.GetLastWeakLeaderBoard();
        Host.Step();
        Assert.Equal("Ivy", board.Single().name);   // last week's board on the server
    }

    [Fact]
    public void ServerNoticesAndFlags()
    {
        Play.Start(6);
        Assert.Equal("1", MailCount);   // the welcome notice
        GameObject facebook = UIStartPanel.instance.btnFacebook.gameObject;
        Assert.True(facebook.activeSelf);
        Db("datamanager/facebook").SetValueAsync("no");
        Host.Run(0.1f);
        Assert.False(facebook.activeSelf);
        Db("datamanager/facebook").SetValueAsync("yes");
        Host.Run(0.1f);
        Assert.True(facebook.activeSelf);
        Db("datamanager/versions/value").SetValueAsync("1.19");
        Host.Run(6);
        Assert.Equal("2", MailCount);   // the welcome notice was not sent again
        Play.Do("click BtnMail");
        Assert.Contains("Detail: A new version is out. Please update!", Show("Mail"));
        Db("datamanager/facebook").SetValueAsync("no");
        Host.Run(6);
        Assert.Equal("2", MailCount);   // not sent again on a later change
        Db("datamanager/versions").SetValueAsync(new Dictionary<string, object> { { "value", "1.18" },
            { "versionNow1.18", new Dictionary<string, object> { { "bounsType", "coin" }, { "bounsCount", 5 }, { "noticeValue", "Up to date" } } } });
        Host.Run(6);
        Db("datamanager/facebook").SetValueAsync("yes");
        Host.Run(6);
        Assert.Equal("3", MailCount);   // this version's notice, once
        Host.LoadScene("Start");        // the scene loads again: its new manager takes the notices
        Host.Run(3);
        Db("datamanager/notice/all_5").SetValueAsync(new Dictionary<string, object> { { "bounsType", "coin" }, { "bounsCount", 5 }, { "noticeValue", "After" } });
        Host.Run(6);
        Assert.Equal(1, Mails("After"));
    }

    [Fact]
    public void ContactUs()
    {
        Play.Start();
        Play.Do("click BtnSetting");
        Play.Do("click BtnContact");
        var contact = Play.Get<UIContactUsPanel>();
        Assert.True(contact.gameObject.activeSelf);
        Play.Do("click BtnSend");
        Assert.Null(Read("datamanager/LetterOfThePlayer"));
        Play.Do("click BtnContact");
        contact.GetComponentInChildren<InputField>().text = "The shuffle button is too small";
        Play.Do("click BtnSend");
        var letter = (Dictionary<string, object>)Read("datamanager/LetterOfThePlayer/" + Id);
        Assert.Equal("The shuffle button is too small", letter["value"]);
        Assert.Equal(Id, letter["playerid"]);
    }

    [Fact]
    public void FacebookLogin()
    {
        Play.Start();
        Play.Do("swipe ATE");
        Play.Do("swipe EAT");
        Play.Do("swipe TEA");   // the level is done: 6 points
        Host.Run(3);
        Db("100000000000003/recordLevel").SetValueAsync("200");  // Ben: past the map's buttons, not shown
        string file = Facebook.Unity.FB.UserFile;
        System.IO.TextWriter console = System.Console.Out, log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        Play.Do("click Start/BtnFacebook");
        Facebook.Unity.FB.UserFile = file + ".gone";   // signed in, then the profile and friends requests fail
        Host.Run(3);
        System.Console.SetOut(console);
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.True(UIStartPanel.instance.btnFacebook.gameObject.activeSelf);   // nothing saved: the player tries again
        Facebook.Unity.FB.UserFile = file;
        Play.Do("click Start/BtnFacebook");
        Host.Run(3);
        const string me = "100000000000001";
        Assert.Equal("Sam", PlayerPrefs.GetString("playerName"));
        Assert.Equal(me, PlayerPrefs.GetString("playerId"));
        Assert.Equal(me, Id);
        Assert.Equal(4, FacebookManager.instance.listFriends.Count);   // the player and three friends
        var row = (Dictionary<string, object>)Read(me);
        Assert.Equal("6", row["score"]);
        Assert.Equal(me, row["faceBookId"]);
        var icons = Object.FindObjectsOfType<LevelBtn>(true).Where(b => b.transform.Find("ThisLevelFriends/FriendIcon") != null)
            .ToDictionary(b => b.name, b => b.transform.Find("ThisLevelFriends/FriendIcon/Name").GetComponent<Text>().text);
        Assert.Equal("Anna", icons["Level4"]);
        Assert.Equal("Chloe", icons["Level15"]);
        Assert.Equal(2, icons.Count);
        Assert.False(UIStartPanel.instance.btnFacebook.gameObject.activeSelf);
        Play.Do("click BtnSetting");
        Host.Run(0.1f);
        Assert.False(UISettingPanel.instance.btnFacebook.gameObject.activeSelf);
        Db("datamanager/facebook").SetValueAsync("yes");   // any server change: still hidden
        Host.Run(0.1f);
        Assert.False(UIStartPanel.instance.btnFacebook.gameObject.activeSelf);
    }

    [Fact]
    public void Ads()
    {
        Play.Start();
        var ad = ADManager.instance;
        Assert.True(ad.HasInterstitial());      // cached at the start
        Play.Do("call ADManager.ShowInterstitial");
        Assert.False(Chartboost.hasInterstitial(CBLocation.MainMenu));     // shown: the cached ad is used up
        Host.Step();
        Assert.True(ad.HasInterstitial());      // the next one is cached

        int coins = GameData.instance.Coin;
        Play.Do("call ADManager.ShowRewardVideo");
        Host.Run(3);
        Assert.Equal(coins + 25, GameData.instance.Coin);
        Assert.Equal((coins + 25).ToString(), CoinAndScorePanel.instance.txtCoin.text);
        Host.LoadScene("Start");    // the scene loads again: one manager hears the video
        Host.Run(3);
        coins = GameData.instance.Coin;
        Play.Do("call ADManager.ShowRewardVideo");
        Host.Run(3);
        Assert.Equal(coins + 25, GameData.instance.Coin);

        Play.Do("call ADManager.ClearAds");
        Play.Do("call ADManager.ShowInterstitial");
        Assert.True(Chartboost.hasInterstitial(CBLocation.MainMenu));      // not shown
        Restart();
        Assert.False(Chartboost.hasInterstitial(CBLocation.MainMenu));     // not even cached
    }

    static int Mails(string detail) => MailManager.instance.messageParent.GetComponentsInChildren<MailMessage>(true).Count(m => m.txtDetail.text == detail);

    [Fact]
    public void MailMessage_SaveAndRestoreFormat()
    {
        Play.Start();
        var mail = MailManager.instance;
        mail.AddMessage(new RewardData(RewardType.chooseTip50CutOff, 1, 30), "Ann", "See you");
        mail.AddMessage("n7_coin_20_0_Bob_Hello");
        mail.AddMessage("n8_coin_20_0_Bob");     // too short: dropped
        Host.Step();
        MailMessage[] mails = mail.messageParent.GetComponentsInChildren<MailMessage>(true);
        Assert.Equal(2, mails.Length);
        Assert.Equal("nomal_chooseTip50CutOff_1_30_Ann_See you_", mails[0].GetMessage());
        Assert.Equal("n7_coin_20_0_Bob_Hello_", mails[1].GetMessage());
        Assert.Equal(RewardType.coin, mails[1].rewardData.rewardType);
        Assert.Equal(20, mails[1].rewardData.num);
        Assert.Equal("Bob", mails[1].txtFrom.text);
        mail.AddMessage(mails[0].GetMessage() + "http://pic");   // a 7th field: the sender's picture
        Assert.Equal("http://pic", mail.messageParent.GetChild(2).GetComponent<MailMessage>().iconUrl);
        // a notice with the number of a mail still in the box is not delivered again
        mail.AddMessage(new GetNotice { noticeNub = "n7", bounsType = "coin", bounsCount = 5 });
        mail.AddMessage(new GetNotice { noticeNub = "n9", bounsType = "coin", bounsCount = 5 });
        Assert.Equal(4, mail.messageParent.childCount);
    }

    [Fact]
    public void DailyBonus_TableAndDayCounting()
    {
        Play.Start();
        var daily = Play.Get<DailyBonusPanel>();
        string Day(int d) => string.Join(" ", daily.transMainBonusParent.GetChild(28 - d).GetComponentsInChildren<Text>().Select(t => t.text));
        Assert.Equal("DAY 2 ×100", Day(2));
        Assert.Equal("DAY 4 ×150 30 min", Day(4));
        Assert.Equal("DAY 28 ×1", Day(28));
        Play.Do("click BtnGetBonus");
        Host.Run(2);
        Restart();                      // the same day: no calendar
        Assert.False(Play.Get<DailyBonusPanel>().gameObject.activeSelf);

        PlayerPrefs.SetInt("dayOfYear", PlayerPrefs.GetInt("dayOfYear") - 1);
        Restart();                      // the next day: day 2's 100 coins
        Assert.Contains("Num: ×100", Show("Result"));
        int coins = GameData.instance.Coin;
        Play.Do("click BtnGetBonus");
        Host.Run(2);
        Assert.Equal(coins + 100, GameData.instance.Coin);
        Assert.Equal(2, PlayerPrefs.GetInt("daily"));

        PlayerPrefs.SetInt("dayOfYear", PlayerPrefs.GetInt("dayOfYear") + 1);
        Restart();                      // a clock set back counts as a new day too: day 3
        Assert.True(Play.Get<DailyBonusPanel>().gameObject.activeSelf);
        Assert.Equal(RewardType.chooseTip, DailyBonusPanel.instance.listTodayReward.Single().rewardType);

        PlayerPrefs.SetInt("daily", 28);
        for (int d = 1; d <= 28; d++) PlayerPrefs.SetInt("dailyBonus" + d, 1);
        Restart();                      // all 28 days claimed: the calendar starts again at day 1
        Assert.Contains("Num: 30 min", Show("Result"));
        Assert.Equal(0, PlayerPrefs.GetInt("daily"));
        Assert.All(DailyBonusPanel.instance.transMainBonusParent.Cast<Transform>(), row => Assert.Equal("dayOpen", row.GetChild(1).GetComponent<Image>().sprite.name));
    }

    [Fact]
    public void Quests_ProgressAndClaiming()
    {
        Play.Start();
        var gd = GameData.instance;
        for (int level = 0; level <= 8; level++)
        {
            GameCtrl.instance.scoreLevel = level;
            gd.CheckTask();    // streaks 2-7 count Good to Outstanding, the others nothing
            Assert.Equal(System.Math.Clamp(level - 1, 0, 6), gd.GoodCombo + gd.GreatCombo + gd.ExcellentCombo + gd.AmazingCombo + gd.UnbelievableCombo + gd.OutsstandingCombo);
        }
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, new[] { gd.GoodCombo, gd.GreatCombo, gd.ExcellentCombo, gd.AmazingCombo, gd.UnbelievableCombo, gd.OutsstandingCombo });
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, new[] { gd.DailyGoodCombo, gd.DailyGreatCombo, gd.DailyExcellentCombo, gd.DailyAmazingCombo, gd.DailyUnbelievableCombo, gd.DailyOutstandingCombo });

        gd.GoodCombo = 60;
        Play.Do("click BtnQuest");
        Host.Run(1);
        MyTask good = Quest("complete 50 Good combos!");
        Assert.Equal("50/50", good.txtTaskslider.text);    // capped at the goal
        Assert.True(good.btnClaim.gameObject.activeSelf && !good.btnGo.gameObject.activeSelf);
        Assert.Equal("60/100", Quest("complete 100 Good combos!").txtTaskslider.text);
        Assert.True(Quest("complete 100 Good combos!").btnGo.gameObject.activeSelf);
        int[] Daily() => Object.FindObjectsOfType<MyTask>(true).Where(t => t.Id >= 100 && t.gameObject.activeSelf).Select(t => t.Id).OrderBy(x => x).ToArray();
        good.OnBtnClaim();
        Object.FindObjectsOfType<MyTask>().First(t => t.Id >= 100).OnBtnClaim();
        Host.Run(1);
        string[] today = Object.FindObjectsOfType<MyTask>().Where(t => t.Id >= 100).Select(t => t.txtTaskDetail.text).OrderBy(x => x).ToArray();
        Assert.Equal(2, today.Length);      // the day's third quest took the claimed one's place

        Restart();      // the same day: the claimed quest stays gone, the daily quests stay
        Play.Do("click BtnQuest");
        Host.Run(1);
        Assert.Null(Quest("complete 50 Good combos!"));
        Assert.Equal(today, Object.FindObjectsOfType<MyTask>().Where(t => t.Id >= 100).Select(t => t.txtTaskDetail.text).OrderBy(x => x).ToArray());
        Assert.Equal(1, GameData.instance.DailyGoodCombo);

        GameData.instance.TotalScore += 5;
        PlayerPrefs.SetInt("dayOfYearTime", PlayerPrefs.GetInt("dayOfYearTime") - 1);
        Restart();      // a new day: the daily counts start again, the others stay
        Assert.Equal((0, 0), (GameData.instance.DailyGoodCombo, GameData.instance.DailyTotalScore));
        // today's first two drawn, yesterday's not, the one claimed yesterday too when drawn again
        Assert.Equal(PlayerPrefs.GetString("dailyTaskIds").Split(',').Take(2).Select(int.Parse).OrderBy(x => x), Daily());
        Assert.Equal(60, GameData.instance.GoodCombo);
    }

    [Fact]
    public void FirebaseManager_RankSearchSortAndNotices()
    {
        Play.Start();
        var fm = FirebaseManager.instance;
        PlayerPrefs.SetString("ID", "me-0001");     // the player's id, as the first use makes it
        int Rank(int score)
        {
            GameData.instance.TotalScore = score;
            return fm.GetPlayerRank(fm.listLeaderBoard);     // the server's scores: 610 420 260 150 40
        }
        Assert.Equal(new[] { 1, 1, 3, 5, 6 }, new[] { Rank(1000), Rank(610), Rank(300), Rank(40), Rank(0) });
        Assert.Equal(-1, fm.GetPlayerRank(new List<FireBasePlayerData>()));
        FireBasePlayerData P(string id, string score) => new FireBasePlayerData { id = id, score = score };
        var list = new List<FireBasePlayerData> { P("a", "5"), P(Id, "1"), P("b", "9"), P("c", "7") };
        Assert.Equal(3, fm.UpdateRankArray(list));          // highest first, the player last
        Assert.Equal("b c a", string.Join(" ", list.Take(3).Select(p => p.id)));
        list[3].score = "99";
        Assert.Equal(0, fm.UpdateRankArray(list));

        // a notice not yet in the mailbox when the game closes comes with the next start
        Db("datamanager/notice/all_9").SetValueAsync(new Dictionary<string, object> { { "bounsType", "coin" }, { "bounsCount", 5 }, { "noticeValue", "Kept" } });
        Db("datamanager/notice/all_10").SetValueAsync(new Dictionary<string, object> { { "bounsType", "coin" }, { "bounsCount", 5 }, { "noticeValue", "Kept_too" }, { "picURL", "file:///a_b.png" } });
        Host.Run(0.1f);
        Restart(6);
        Assert.Equal(1, Mails("Kept"));
        Assert.Equal("file:///a_b.png", MailManager.instance.messageParent.GetComponentsInChildren<MailMessage>(true).Single(m => m.txtDetail.text == "Kept_too").iconUrl);

        // "all_N_yes" comes with every change (not twice while unread), "<id>_N" once and only to that player, who answers
        Db("datamanager/notice/all_2_yes").SetValueAsync(new Dictionary<string, object> { { "bounsType", "coin" }, { "bounsCount", 5 }, { "noticeValue", "Again" } });
        Db("datamanager/notice/" + Id + "_3").SetValueAsync(new Dictionary<string, object> { { "bounsType", "chooseTip" }, { "bounsCount", 2 }, { "noticeValue", "Mine" } });
        Db("datamanager/notice/someone_4").SetValueAsync(new Dictionary<string, object> { { "bounsType", "coin" }, { "bounsCount", 5 }, { "noticeValue", "Theirs" } });
        Host.Run(6);
        Assert.Equal(1, Mails("Again"));
        MailManager.instance.messageParent.GetComponentsInChildren<MailMessage>(true).First(m => m.txtDetail.text == "Again").btnEnterMessage.onClick.Invoke();
        Db("datamanager/facebook").SetValueAsync("yes");
        Host.Run(6);
        Assert.Equal(1, Mails("Again"));
        Assert.Equal(1, Mails("Mine"));
        Assert.Equal(0, Mails("Theirs"));
        Assert.Equal(1, Mails("Kept"));
        var mine = MailManager.instance.messageParent.GetComponentsInChildren<MailMessage>(true).Single(m => m.txtDetail.text == "Mine").rewardData;
        Assert.Equal((RewardType.chooseTip, 2), (mine.rewardType, mine.num));
        var answer = (Dictionary<string, object>)Read("datamanager/get");
        Assert.Equal((Id, "get"), ((string)answer["playerid"], (string)answer["value"]));
    }
}
