/*
 * Drives the game's screens through Play commands (click, call, key, swipe, show) and moves time
 * on with Host.Run, then checks which panels are active, the saved PlayerPrefs and the GameData
 * values. Each test starts the game with Play.Start, and Restart quits, boots again from the saved
 * prefs and runs three seconds, so what a screen saved can be checked after a fresh start. The
 * constructor sends console output into a buffer for the test's lifetime, and Dispose puts the
 * console back before inspecting that buffer. Helpers find objects by name across every scene root
 * and count coins in flight and mail messages.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Facebook.Unity.Example;
using Firebase.Database;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The screens around the game, each driven as the example does. The engine stand-in logs a
/// script's exception and goes on, so a test also fails when one was logged while it ran.
/// </summary>
public class ScreenTests : IDisposable
{
    /// <summary>
    /// Kept so Dispose can put the real console back.
    /// </summary>
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so each test's capture begins empty.
    /// </summary>
    public ScreenTests() => Console.SetOut(log);

    public void Dispose()
    {
        Console.SetOut(console);
        // The console is restored first, so later output reaches it even when this assertion
        // throws.
        Assert.DoesNotContain("Exception:", log.ToString());
    }

    static GameData Data => GameData.instance;

    /// <summary>
    /// Searches every root's whole hierarchy, inactive children included, and returns the first
    /// object with that name; a name found nowhere makes First throw.
    /// </summary>
    static GameObject Obj(string name) => Scenes.Roots.SelectMany(r => r.GetComponentsInChildren<Transform>(true))
        .First(t => t.name == name).gameObject;

    /// <summary>
    /// Coins in flight are the active coin transforms; the tests show the count dropping to zero
    /// once they land.
    /// </summary>
    static int FlyingCoins => AnimTool.instance.listCoinTrans.Count(t => t.gameObject.activeSelf);

    /// <summary>
    /// Looks through every mail message, inactive ones too, for one whose detail text matches.
    /// </summary>
    static bool HasMail(string detail) => MailManager.instance.messageParent.GetComponentsInChildren<MailMessage>(true).Any(m => m.txtDetail.text == detail);

    /// <summary>Closes the game (PlayerPrefs saved) and starts it again from the saved prefs.</summary>
    static void Restart()
    {
        Play.Do("quit");
        // Boot rebuilds the scenes from Play.Prefs, so only what the game saved survives the
        // restart.
        Scenes.Boot(Play.Prefs);
        Host.Run(3);
    }

    [Fact]
    public void Shop_UnpaidGrantsNothing_PaidGrantsOnce()
    {
        // IAPManager keeps the store in static fields, so after an earlier boot in this process its
        // new instance would not initialise and the store would answer the destroyed one; a new
        // process starts without them.
        foreach (string f in new[] { "m_StoreController", "m_StoreExtensionProvider" })
            typeof(IAPManager).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Play.Start();
        int completed = 0;
        // Counts completed purchases; it is attached before any click so none is missed.
        IAPManager.instance.del_OnPurchaseComplete += () => completed++;
        GameObject shop = UIShopPanel.instance.gameObject;
        // The shop opens from the menu handler, closes by its button within a second, and reopens
        // from the coin counter.
        Play.Do("call UIMenu.OnBtnShopping");
        Assert.True(shop.activeSelf);
        Play.Do("click Shop/BtnClose");
        Host.Run(1);
        Assert.False(shop.activeSelf);
        Play.Do("click BtnCoin");
        Assert.True(shop.activeSelf);

        int coins = Data.Coin;
        // Without PayNext the purchase does not go through: no coins, no bulb, no saved once-flag
        // and no completion.
        Play.Do("click OncePack1");
        Host.Run(1);
        Assert.Equal((coins, 0, 0, 0), (Data.Coin, Data.BulbTip, PlayerPrefs.GetInt("fw_coin1once_0p9"), completed));

        // PayNext lets the next purchase succeed; OncePack1 then gives 400 coins and a bulb tip,
        // saves its flag as 1 and hides its button.
        FakeStore.PayNext();
        Play.Do("click OncePack1");
        Host.Run(1);
        Assert.Equal((coins + 400, 1, 1, 1), (Data.Coin, Data.BulbTip, PlayerPrefs.GetInt("fw_coin1once_0p9"), completed));
        Assert.False(Obj("OncePack1").activeSelf);

        // Pack1 gives 200 more and stays on show, as it can be bought again.
        FakeStore.PayNext();
        Play.Do("click Pack1");
        Host.Run(1);
        Assert.Equal((coins + 600, 2), (Data.Coin, completed));
        Assert.True(Obj("Pack1").activeSelf);
        // With no new PayNext the second click grants nothing and the saved value stays at 1.
        Play.Do("click Pack1");
        Host.Run(1);
        Assert.Equal((coins + 600, 2, 1), (Data.Coin, completed, PlayerPrefs.GetInt("fw_coin1_0p9")));
    }

    [Fact]
    public void LevelMap()
    {
        Play.Start();
        var map = Play.Get<UILevelChoosePanel>();
        // Picking a level closes the map.
        Play.Do("click Level1");
        Host.Run(1);
        Assert.False(map.gameObject.activeSelf);
        Play.Do("call LevelManager.PlayNow 19");  // level 20 reached: the second group of 18 opens
        Host.Run(1);
        int coins = Data.Coin, bulbs = Data.BulbTip;

        // Opening the map pays the newly opened group's bonus: 50 coins and one bulb.
        Play.Do("call UILevelChoosePanel.OpenPanel");
        Host.Run(3);
        Assert.True(map.gameObject.activeSelf);
        // Of the 90 buttons only the first 20 (indices 0 to 19) are clickable.
        Assert.Equal(Enumerable.Range(0, 90).Select(i => i < 20), map.allLeveBtn.Select(b => b.GetComponent<Button>().interactable));
        Assert.Equal((coins + 50, bulbs + 1), (Data.Coin, Data.BulbTip));
        // The current-level marker moves under button 19 and shows 20, the level being the index
        // plus one.
        Assert.Same(map.allLeveBtn[19].transform, map.objCurLevel.transform.parent);
        Assert.Equal("20", map.objCurLevel.leveText.text);

        Play.Do("click Level5");
        Host.Run(1);
        Assert.False(map.gameObject.activeSelf);
        Assert.StartsWith("Level 5 |", Play.Do("show"));
        Play.Do("call Level5.LevelBtn.GoToLevel1");  // the other handler plays the same level
        Host.Run(1);
        Assert.StartsWith("Level 5 |", Play.Do("show"));
        Restart();  // the map shows again at start, its bonus already given
        Host.Run(1);
        // Still only one bonus: it was saved before the restart and not paid again.
        Assert.Equal((coins + 50, bulbs + 1), (Data.Coin, Data.BulbTip));

        Play.Do("click Level5");
        Host.Run(1);
        Play.Do("call GameData.MaxRecordLevelId 54");   // two groups open at once: both pay
        Play.Do("call UIMenu.OnBtnLevelChoose");        // the game screen's Levels button
        Host.Run(3);
        Assert.True(Play.Get<UILevelChoosePanel>().gameObject.activeSelf);
        // Going from level 20 to 55 in groups of 18 adds two more bonuses, three in all: 150 coins
        // and 3 bulbs over the start.
        Assert.Equal((coins + 150, bulbs + 3), (Data.Coin, Data.BulbTip));
    }

    [Fact]
    public void ChapterMap()
    {
        Play.Start();
        Play.Do("call LevelManager.PlayNow 19");  // level 20: chapter 1, group 2 has 1 of its 18 levels
        Host.Run(1);
        // Shows the chapter map; its title text is read back through show.
        Play.Do("call ChapterManager.ShowPanel true");
        Host.Run(1);
        Assert.Contains("Title: ADORABLE", Play.Do("show MapPanel"));
        LevelChapter chapter = Assert.Single(ChapterManager.instance.levelChapters);
        // Groups 1 and 2 are drawn and groups 3 to 5 not, while only the first lock image is
        // hidden.
        Assert.Equal(new[] { true, true, false, false, false }, chapter.chapterGroups.Select(g => g.enabled));
        Assert.Equal(new[] { false, true, true, true, true }, chapter.lockImages.Select(l => l.enabled));
        Assert.Equal(1f, chapter.chapterGroups[0].fillAmount);
        // Group 2 has 1 of its 18 levels, a fill of about 0.0556, checked to four places.
        Assert.Equal(1 / 18f, chapter.chapterGroups[1].fillAmount, 4);
        var icons = new System.Collections.Generic.List<Sprite>();  // the bundle read at start reads again
        chapter.StartCoroutine(LoadAssetBundleTest.instants.LoadPic("guoguan.asset", icons));
        Host.Run(0.1f);
        // Reading the bundle again yields as many sprites as the group icons loaded at start.
        Assert.Equal(ChapterManager.instance.sprGroupIcon.Count, icons.Count);
    }

    [Fact]
    public void Settings()
    {
        Play.Start();
        SoundManager sound = SoundManager.instance;
        GameObject setting = Play.Get<UISettingPanel>().gameObject, map = Play.Get<UILevelChoosePanel>().gameObject;
        Play.Do("click Level1");
        Host.Run(1);
        Play.Do("click BtnSetting");
        Host.Run(1);
        // One click on each toggle turns music, sound and notifications off, muting both audio
        // sources, blocking tips and saving -1 for each.
        Play.Do("click BtnMusic");
        Play.Do("click BtnSound");
        Play.Do("click BtnNotifi");
        Assert.True(sound.bgSource.mute && sound.clipSource.mute);
        Assert.False(TipPanel.instance.isCanShowTip);
        Assert.Equal((-1, -1, -1), (PlayerPrefs.GetInt("isMusicOn"), PlayerPrefs.GetInt("isSoundOn"), PlayerPrefs.GetInt("isNotifiOn")));

        Assert.False(map.activeSelf);
        // Back leaves settings and brings up the map, hidden since Level1 was picked.
        Play.Do("click Setting/BtnBack");
        Host.Run(3.5f);
        Assert.False(setting.activeSelf);
        Assert.True(map.activeSelf);

        Assert.False(UIStartPanel.instance.gameObject.activeSelf);
        Play.Do("click BtnSetting");
        Host.Run(1);
        // Home closes settings and shows the start panel.
        Play.Do("click Setting/BtnHome");
        Host.Run(3);
        Assert.False(setting.activeSelf);
        Assert.True(UIStartPanel.instance.gameObject.activeSelf);

        // After the restart the saved -1 values bring back the muted sources, the blocked tips and
        // the off sprite on the notification button.
        Restart();
        Assert.True(SoundManager.instance.bgSource.mute && SoundManager.instance.clipSource.mute);
        Assert.False(TipPanel.instance.isCanShowTip);
        Assert.Same(UISettingPanel.instance.sprToggleOff, UISettingPanel.instance.btnNotifi.image.sprite);
    }

    [Fact]
    public void Help()
    {
        Play.Start();
        Play.Do("call UIHelpPanel.ShowPanel true");
        Host.Run(1);
        var help = Play.Get<HelpPannel>();
        GameObject[] dots = { help.D1, help.D2, help.D3, help.D4, help.D5, help.D6, help.D7 };
        // Asserts the page and both arrows are active and that exactly the given one of the seven
        // dots, numbered 1 to 7, is on.
        void Shows(GameObject page, int dot, GameObject left, GameObject right)
        {
            Assert.True(page.activeInHierarchy && left.activeInHierarchy && right.activeInHierarchy);
            Assert.Equal(Enumerable.Range(1, 7).Select(d => d == dot), dots.Select(d => d.activeSelf));
        }
        Play.Do("click BtnHow");
        // On How's first page the left arrow shown is HZUO2; from page 2 on it is HZUO1.
        Shows(help.H1, 1, help.HZUO2, help.HYOU1);
        // Two clicks right reach page 3 and leave only it visible.
        Play.Do("click HowRight");
        Play.Do("click HowRight");
        Shows(help.H3, 3, help.HZUO1, help.HYOU1);
        Assert.False(help.H1.activeSelf || help.H2.activeSelf);
        Play.Do("click HowLeft");
        Shows(help.H2, 2, help.HZUO1, help.HYOU1);
        // Bonus pages use dots 6 and 7; its first page shows BZUO2 on the left, its last BYOU2 on
        // the right.
        Play.Do("click BtnBonus");
        Shows(help.B1, 6, help.BZUO2, help.BYOU1);
        Assert.False(help.HOW.activeSelf || help.H2.activeSelf);  // no How page left behind
        Play.Do("click BonusRight");
        Shows(help.B2, 7, help.BZUO1, help.BYOU2);
        Play.Do("click BtnHow");  // nor B2: the left arrow moves How's pages
        Play.Do("click HowRight");
        Play.Do("click HowLeft");
        Shows(help.H1, 1, help.HZUO2, help.HYOU1);

        // the carousel: the page shown is listObj[0], in the middle, its dot black
        Play.Do("click BtnPages");
        Host.Run(1);
        // The black dot is picked by the front page's sibling index, so the dots follow the pages'
        // order under their parent.
        var pages = Play.Get<HelpChangeAnim>();
        void Shown(string page)
        {
            Assert.Equal(page, pages.listObj[0].name);
            Assert.Equal(0, pages.listObj[0].transform.localPosition.x, 1);
            int i = pages.listObj[0].transform.GetSiblingIndex();
            Assert.Equal(Enumerable.Range(0, 3).Select(d => d == i ? Color.black : Color.white),
                Enumerable.Range(0, 3).Select(d => pages.dotTrans.GetChild(d).GetComponent<Image>().color));
        }
        Shown("Page1");
        Play.Do("click BtnRight");
        Host.Run(1);
        Shown("Page2");
        // Pages sit 720 apart: after moving right, Page1 waits at -720.
        Assert.Equal(-720, Obj("Page1").transform.localPosition.x, 1);
        // A 100-unit drag to the right brings back the previous page and puts Page2 at +720.
        Play.Do("call HelpChangeAnim.OnBeginDrag 0,0");
        Play.Do("call HelpChangeAnim.OnDrag 100,0");
        Play.Do("call HelpChangeAnim.OnEndDrag 100,0");
        Host.Run(1);
        Shown("Page1");
        Assert.Equal(720, Obj("Page2").transform.localPosition.x, 1);
        Play.Do("call HelpChangeAnim.OnBeginDrag 0,0");
        Play.Do("call HelpChangeAnim.OnDrag -5,0");  // too short: the page goes back
        Play.Do("call HelpChangeAnim.OnEndDrag -5,0");
        Host.Run(1);
        Shown("Page1");
        Play.Do("click BtnRight");  // a drag begun while the pages move is ignored
        Play.Do("call HelpChangeAnim.OnBeginDrag 0,0");
        Play.Do("call HelpChangeAnim.OnDrag 100,0");
        Play.Do("call HelpChangeAnim.OnEndDrag 100,0");
        Host.Run(1);
        // Only the click's move counts: Page2 ends in front instead of the drag returning Page1.
        Shown("Page2");
    }

    [Fact]
    public void Rate()
    {
        Play.Start();
        var rate = Play.Get<RateApp>();
        Play.Do("call RateApp.ShowPanel true");
        Host.Run(0.5f);
        Play.Do("click BtnSubmit");  // no star yet: submit does nothing
        Assert.True(rate.localRateForm.activeSelf);
        // Four stars turn the first four images white and leave the fifth.
        Play.Do("click Star4");
        Assert.Equal(new[] { true, true, true, true, false },
            rate.rateStars.GetComponentsInChildren<Image>().Select(i => i.color == Color.white));
        // With a rating of 4, submit hides the local form and shows the sub-form.
        Play.Do("click BtnSubmit");
        Assert.False(rate.localRateForm.activeSelf);
        Assert.True(rate.subForm.activeInHierarchy);
        // The store button closes the panel and saves IsRated as 1.
        Play.Do("click BtnRateStore");
        Assert.False(rate.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("IsRated"));

        // With IsRated reset, 3 stars closes both forms and leaves IsRated at 0.
        PlayerPrefs.SetInt("IsRated", 0);
        Play.Do("call RateApp.ShowPanel true");
        Play.Do("click Star3");
        Play.Do("click BtnSubmit");
        Assert.False(rate.gameObject.activeSelf || rate.subForm.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("IsRated"));
    }

    [Fact]
    public void Exit()
    {
        Play.Start();
        Play.Do("call UIExitPanel.ShowPanel true");
        // Opening the panel requests nothing; only BtnQuit does.
        Assert.False(Host.QuitRequested);
        Play.Do("click BtnQuit");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void WeekendSale()
    {
        Play.Start();
        GameObject sale = Play.Get<UISalePanel>().gameObject;
        // the real date decides: Friday counts down to Saturday's end, Sunday to its own end
        DateTime now = DateTime.Now;
        if (now.DayOfWeek == DayOfWeek.Friday || now.DayOfWeek == DayOfWeek.Sunday)
        {
            Assert.True(sale.activeSelf);
            int[] hms = Play.Get<Timer>().GetComponent<Text>().text.Split(':').Select(int.Parse).ToArray();
            // Seconds to midnight, a day more on Friday, less the shown h:m:s must fall in -1 to
            // 2; at 10:00 on a Friday that is 172800 - 36000 = 136800 s, shown as 38:00:00.
            Assert.InRange((now.DayOfWeek == DayOfWeek.Friday ? 172800 : 86400) - now.TimeOfDay.TotalSeconds - (hms[0] * 3600 + hms[1] * 60 + hms[2]), -1, 2);
        }
        else Assert.False(sale.activeSelf);

        int coins = Data.Coin;
        // Buy now sends five coins flying; after 2.5 s all have landed and gone inactive, yet the
        // coin total has not changed.
        Play.Do("call Sale.UISalePanel.OnBtnBuyNow");
        Assert.Equal(5, FlyingCoins);
        Host.Run(2.5f);
        Assert.Equal((0, coins), (FlyingCoins, Data.Coin));
        // They stop 8 units right of the counter panel, compared in x and y with z taken as zero.
        Vector3 target = CoinAndScorePanel.instance.transform.position + Vector3.right * 8f;
        Assert.All(AnimTool.instance.listCoinTrans.Take(5), t => Assert.InRange(Vector3.Distance(new Vector3(target.x, target.y, 0), t.position), 0, 0.01f));

        // closed today: hidden until tomorrow, whatever the day
        Play.Do("call Timer.ShowPanel false");
        Restart();
        Assert.False(Play.Get<UISalePanel>().gameObject.activeSelf);
    }

    [Fact]
    public void Counters()
    {
        Play.Start();
        CoinAndScorePanel counters = CoinAndScorePanel.instance;
        // Key O adds 100 coins, after which the coin text reads 200.
        Play.Do("key O");
        Host.Run(1);
        Assert.Equal("200", counters.txtCoin.text);
        // Three words swiped score; after 4 s the score text matches TotalScore exactly.
        foreach (string w in new[] { "TEA", "ATE", "EAT" }) Play.Do("swipe " + w);
        Host.Run(4);
        Assert.True(Data.TotalScore > 0);
        Assert.Equal(Data.TotalScore.ToString(), counters.txtScore.text);
        Vector3 home = counters.transform.position;
        // Moving the counter and then calling InitCoiinDisplay puts it back where it was.
        counters.DisplayCionOnPos(new Vector3(5, 5, 0));
        counters.InitCoiinDisplay();
        Assert.Equal(home, counters.transform.position);
        bool rolled = false;
        // str_ChangeValue rolls the text to the given string and calls back once it gets there.
        AnimTool.instance.str_ChangeValue(counters.txtScore, "GREAT", 25, () => rolled = true);
        Host.Run(1);
        Assert.Equal(("GREAT", true), (counters.txtScore.text, rolled));

        // After a restart the counters show these saved values in shortened form.
        PlayerPrefs.SetInt("coin", 2000000);
        PlayerPrefs.SetInt("totalScore", 3500000);
        Restart();
        Assert.Equal(("2M", "3M"), (CoinAndScorePanel.instance.txtCoin.text, CoinAndScorePanel.instance.txtScore.text));
    }

    [Fact]
    public void DeveloperTools()
    {
        Play.Start();
        // W moves up one level and S back down, each within half a second.
        Play.Do("key W");
        Host.Run(0.5f);
        Assert.Equal(1, Data.LevelId);
        Play.Do("key S");
        Host.Run(0.5f);
        Assert.Equal(0, Data.LevelId);
        int coins = Data.Coin;
        Play.Do("key O");
        Assert.Equal(coins + 100, Data.Coin);
        // H sets the hidden-word score to 10.
        Play.Do("key H");
        Assert.Equal(10, Data.HideWordsScore);
        // N gives both the choose and normal tips one to two minutes of cut-off time and sends a
        // reward mail.
        Play.Do("key N");
        Host.Run(0.5f);
        Assert.InRange(Data.ChooseTipCutOffEndTime - Data.GetDayOfYearTotalMinutes(DateTime.Now), 1, 2);
        Assert.InRange(Data.NormalTipCutOffEndTime - Data.GetDayOfYearTotalMinutes(DateTime.Now), 1, 2);
        Assert.True(HasMail("Get Your Reward!"));
        Play.Do("key M");  // 95 times in 100
        Host.Run(0.5f);
        Assert.True(HasMail("Have a good time,Good Luck!"));
        // T saves dayOfYear as baseTimeLength plus 2.
        Play.Do("key T");
        Assert.Equal(DailyBonusPanel.instance.baseTimeLength + 2, PlayerPrefs.GetInt("dayOfYear"));
        // V sends ten coins flying, all landed after 2.5 s.
        Play.Do("key V");
        Assert.Equal(10, FlyingCoins);
        Host.Run(2.5f);
        Assert.Equal(0, FlyingCoins);
        // Only output written after B is searched for the id.
        int logged = log.ToString().Length;
        Play.Do("key B");
        string id = PlayerPrefs.GetString("ID");  // the player's id, made when first asked for
        Assert.True(id.Length > 0 && log.ToString().Substring(logged).Contains(id));
        Play.Do("key K");
        Assert.True(FirebaseDatabase.DefaultInstance.GetReference("datamanager/notice/00000000-0000-0000-0000-000000000000_9910_no")
            .GetValueAsync().Result.Value != null);
        // C removes the saved coin key.
        Play.Do("key C");
        Assert.False(PlayerPrefs.HasKey("coin"));

        coins = Data.Coin;
        // Add money gives 1000 coins, and add item leaves each of the three tips at 5.
        Play.Do("call TestTool.OnBtnAddMoney");
        Play.Do("call TestTool.OnBtnAddItem");
        Assert.Equal((coins + 1000, 5, 5, 5), (Data.Coin, Data.BulbTip, Data.ChooseTip, Data.RandomRangeTip));
        // The level typed into the tool's input field is opened by OnBtnGoLevel.
        Play.Do("call TestTool.Level.InputField.text 7");
        Play.Do("call TestTool.OnBtnGoLevel");
        Host.Run(0.5f);
        Assert.StartsWith("Level 7 |", Play.Do("show"));
        // The Testtest panel does the same through its own field and BtnSure.
        Play.Do("call Testtest.ShowPanel true");
        Host.Run(1);
        Play.Do("call Testtest.Level.InputField.text 12");
        Play.Do("click BtnSure");
        Host.Run(0.5f);
        Assert.StartsWith("Level 12 |", Play.Do("show"));
    }

    [Fact]
    public void FacebookPay()
    {
        Play.Start();
        var pay = Play.Get<MenuBase>();
        MenuBase.Press("Call Pay");
        // Two steps let the pay call answer, with an error that payments are not available.
        Host.Step();
        Host.Step();
        Assert.StartsWith("Error", pay.Status);
        Assert.Contains("Payments are not available", pay.LastResponse);
    }

    [Fact]
    public void ScrollFlow()
    {
        Play.Start();
        var items = Play.Get<UI_Control_ScrollFlow>().GetComponentsInChildren<UI_Control_ScrollFlow_Item>();
        // Checks each item's x, text alpha and scale, the scale running from 0.5 at the edge to 1
        // in the middle; x 200 gives alpha 0.6 and scale 0.8.
        void At(params float[] x)
        {
            for (int i = 0; i < items.Length; i++)
            {
                float v = 1 - Math.Abs(x[i]) / 500;  // alpha 1 in the middle, 0 at 500 off it
                Assert.Equal(x[i], items[i].transform.localPosition.x, 2);
                Assert.Equal(Math.Max(0, v), items[i].GetComponentInChildren<Text>().color.a, 3);
                Assert.Equal(0.5f + 0.5f * Math.Max(0, v), items[i].transform.localScale.x, 3);
            }
        }
        At(-400, -200, 0, 200, 400);
        Play.Do("call UI_Control_ScrollFlow.OnBeginDrag 0,0");
        Play.Do("call UI_Control_ScrollFlow.OnDrag 150,0");
        // A 150 drag moves every item by 150, the last reaching 550, where alpha is 0 and scale
        // 0.5.
        At(-250, -50, 150, 350, 550);
        Play.Do("call UI_Control_ScrollFlow.OnEndDrag 150,0");  // the nearest snaps to the middle
        // The item at -50 was nearest the middle, so everything moves a further 50.
        At(-200, 0, 200, 400, 600);
    }

    [Fact]
    public void SmallEffects()
    {
        Play.Start();
        Assert.False(Obj("LoadingSpine").activeSelf);  // hidden when its animation completed
        Assert.Equal(DepthTextureMode.Depth, Camera.main.depthTextureMode);

        // AnimEffect (today's calendar logo) and Animxiaoguo (the Play button) pulse 0.9 to 1.1
        Transform logo = Obj("TodayLogo").transform, play = Obj("BtnPlay").transform;
        // Sampled every 0.1 s for 1.2 s; both scales must pass below 0.95 and above 1.05.
        var scales = Enumerable.Range(0, 12).Select(_ => { Host.Run(0.1f); return (logo.localScale.x, play.localScale.x); }).ToList();
        Assert.True(scales.Min(s => s.Item1) < 0.95f && scales.Max(s => s.Item1) > 1.05f);
        Assert.True(scales.Min(s => s.Item2) < 0.95f && scales.Max(s => s.Item2) > 1.05f);
        for (int i = 0; i < 4; i++)   // turned off at points of its pulse, it stays still
        {
            Host.Run(0.13f);
            logo.gameObject.SetActive(false);
            float off = logo.localScale.x;
            Host.Run(0.3f);
            Assert.Equal(off, logo.localScale.x);
            logo.gameObject.SetActive(true);
        }

        var spine = Obj("Logo").GetComponent<Spine.Unity.SkeletonGraphic>();
        string completed = null;
        spine.AnimationState.Complete += e => completed = e.Animation.Name;
        Host.Run(1.1f);
        Assert.Equal("XH", completed);  // SpineScript loops "XH" after the first animation

        GameObject info = Obj("RangeTipInfo");
        Play.Do("click BtnRangeTip");
        Assert.True(info.activeSelf);  // ButtonTipScript: shown for 2 s
        Host.Run(2.1f);
        Assert.False(info.activeSelf);

        GameObject share = Obj("ShareLink");
        Assert.False(share.activeSelf);
        Play.Do("click BtnShare");  // ShowThePanel
        Assert.True(share.activeSelf);
        Play.Do("call ShareLink.ClosePanel.ShowPanel false");
        // The share panel's close call hides it within half a second.
        Host.Run(0.5f);
        Assert.False(share.activeSelf);

        Play.Do("click BtnSetting");  // UIHelpPanel closes the settings as it opens
        Host.Run(1);
        Play.Do("click BtnHelp");
        Host.Run(1);
        Assert.True(Obj("Help").activeSelf);
        Assert.False(Obj("Setting").activeSelf);

        // A file name per process keeps parallel runs from sharing one file.
        string png = Path.Combine(Path.GetTempPath(), "screen-tests-" + Environment.ProcessId + ".png");
        File.WriteAllBytes(png, new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 3, 0, 0, 0, 2 });
        Image icon = Obj("FriendIcon").transform.Find("Icon").GetComponent<Image>();
        // The loader takes a URL, a null callback and the path of the target image; the texture it
        // loads is asserted to be 3 by 2.
        Play.Do("call Tools.LoadSpriteByUrl file://" + png + " null FriendIcon/Icon");
        Host.Run(0.1f);
        Assert.Equal((3, 2), (icon.sprite.texture.width, icon.sprite.texture.height));
        Sprite loaded = icon.sprite;
        // A file that does not exist leaves the current sprite in place.
        Play.Do("call Tools.LoadSpriteByUrl file://" + png + ".missing null FriendIcon/Icon");
        Host.Run(0.1f);
        Assert.Same(loaded, icon.sprite);
        Sprite got = null;
        Tools.instance.LoadSpriteByUrl("file://" + png, s => got = s);  // no image: the caller gets it
        Host.Run(0.1f);
        Assert.Equal(3, got.texture.width);
        File.Delete(png);

        Material blur = Obj("BlurImage").GetComponent<Image>().material;
        RawImage raw = BlurEffect.instance.GetComponent<RawImage>();
        // Opening the blur sets the material's _Size to 18 and renders at a width of 45; closing
        // returns _Size 0 and width 720.
        Play.Do("call BlurEffect.OpenBlurEffect");
        Host.Run(1.1f);
        Assert.Equal(18, blur.GetFloat("_Size"));
        Assert.Equal((45, 45), (raw.texture.width, BlurEffect.instance.renderCamera.targetTexture.width));
        Play.Do("call BlurEffect.CloceBlurEffect");
        Host.Run(1.1f);
        Assert.Equal(0, blur.GetFloat("_Size"));
        Assert.Equal((720, 720), (raw.texture.width, BlurEffect.instance.renderCamera.targetTexture.width));
    }
}
