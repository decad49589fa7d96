// The scenes built in code as the Unity scenes hold them: objects, components, the field references
// each script uses, blank placeholder art, and the prefab ChapterManager loads by name.
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code and starts them through Host. Boot resets the engine,
/// registers the "Loading" and "Start" builders by name and loads "Loading". Each builder clears
/// Roots and creates its hierarchy with small helpers, where a parentless object becomes a root
/// that Commands can search. The helpers fill each script's serialized fields with the created
/// children, blank sprites and named audio clips. Static fields carry components created in one
/// section to later sections and to button lambdas. Because of this, Start calls its sections in a
/// fixed order, and templates go under an inactive "Prefabs" object kept out of Roots.
/// </summary>
public static class Scenes
{
    /// <summary>The current scene's root objects, where the host's commands look for objects.</summary>
    public static readonly List<GameObject> Roots = new List<GameObject>();

    /// <summary>Starts the game as the player would: empty engine, scenes registered, loading screen.</summary>
    public static void Boot(string prefsFile)
    {
        // The engine and PlayerPrefs are reset first, so the scenes are built into an empty world.
        Host.Reset(prefsFile);
        Roots.Clear();
        // Scenes are registered by name, which is how a load of "Start" reaches the Start builder.
        Host.RegisterScene("Loading", Loading);
        Host.RegisterScene("Start", Start);
        Host.LoadScene("Loading");
    }

    // ---- helpers (the engine wakes a scene's objects once its builder is done) ----

    static GameObject Obj(string name, Transform parent, params Type[] comps)
    {
        var go = new GameObject(name);
        // A parentless object becomes a scene root that Commands can find; a child is attached
        // with worldPositionStays false, so it keeps its default local placement.
        if (parent == null) Roots.Add(go);
        else go.transform.SetParent(parent, false);
        // Extra components are added in the order given, before any component that Add appends.
        foreach (var c in comps) go.AddComponent(c);
        return go;
    }

    /// <summary>
    /// Any extra components come first and T is added last; T is the one returned.
    /// </summary>
    static T Add<T>(string name, Transform parent, params Type[] more) where T : Component =>
        Obj(name, parent, more).AddComponent<T>();

    static Text Txt(string name, Transform parent, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    static Image Img(string name, Transform parent) => Add<Image>(name, parent);

    static Button Btn(string name, Transform parent, UnityAction onClick = null, string label = null)
    {
        // The Image is added before the Button, so the button has a graphic on the same object.
        var b = Add<Button>(name, parent, typeof(Image));
        // A label becomes a child text named "Label", and Show lists it under that name.
        if (label != null) Txt("Label", b.transform, label);
        // The handler is a runtime listener on onClick, which Click triggers through the Button's
        // pointer handler.
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// Deactivates and returns the same component so creation and deactivation chain in one
    /// expression.
    /// </summary>
    static T Off<T>(T c) where T : Component { c.gameObject.SetActive(false); return c; }
    static GameObject Off(GameObject go) { go.SetActive(false); return go; }

    static Sprite Spr(string name)
    {
        // Every sprite is a blank 4×4 texture pivoted at its bottom-left corner.
        var s = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
        // The name is what Describe reports for the sprite.
        s.name = name;
        return s;
    }

    static Sprite[] Sprs(string prefix, int n)
    {
        var a = new Sprite[n];
        // Names run from 0: Sprs("bg", 5) gives bg0 to bg4.
        for (int i = 0; i < n; i++) a[i] = Spr(prefix + i);
        return a;
    }

    // ---- scene "Loading" ----

    static void Loading()
    {
        // A scene load starts with an empty root list, so only this scene's objects are searched.
        Roots.Clear();
        var canvas = Obj("LoadingCanvas", null, typeof(Canvas));
        var p = Add<UILoadingPanel>("UILoadingPanel", canvas.transform);
        // Its three fields are filled with the label, the fill image inside FillBar and the
        // percentage text.
        p.loadTxt = Txt("LoadTxt", p.transform, "Loading...");
        p.fillImage = Img("Fill", Obj("FillBar", p.transform).transform);
        p.fillTxt = Txt("FillTxt", p.transform, "0%");
    }

    // ---- scene "Start": the whole game ----

    static readonly string[] Clips =
    {
        "bgmLevelFinish", "bigWin", "btnCollect", "chapter", "deal", "imgAmazing", "imgExcellent", "imgGood",
        "imgGreat", "imgOutstanding", "imgUnbelievable", "panelShow", "关卡完成", "单击(click)", "单击（click）",
        "单词提示", "字符出现", "完成单词", "已经完成单词", "打开dailybonus 1", "拼写错误", "提示按钮抖动", "樱桃出现",
        "樱桃获得", "每日奖励爆炸", "翻页", "过关", "金币飞出", "随机位置",
        "char0", "char1", "char2", "char3", "char4", "char5", "char6", "char7"
    };

    const int Letters = 8;  // the longest key word and the longest word have 8 letters

    // objects that other parts of the scene point at
    static LevelManager level;
    static GameCtrl ctrl;
    /// <summary>
    /// Used by Shop to hang the no-ads badge on the shop.
    /// </summary>
    static ADManager ad;
    static ChapterManager chapter;
    /// <summary>
    /// Created in LevelMap and handed to ChapterManager in Chapters, which runs later.
    /// </summary>
    static LevelChooseIcon levelIcon;
    /// <summary>
    /// Created in StartScreen and collected again by Settings.
    /// </summary>
    static Button startFacebook;
    /// <summary>
    /// Created under the start screen's quest button and given to the quest panel in Tasks.
    /// </summary>
    static GameObject questBadge;
    /// <summary>
    /// Created under the start screen's mail badge and given to MailManager in Mail.
    /// </summary>
    static Text mailCount;
    /// <summary>
    /// Read only when the choose tip button is tapped, so it may be assigned after the menu is
    /// built.
    /// </summary>
    static ChoosePanel choose;
    static RateApp rate;
    /// <summary>
    /// Like rate above, read by settings buttons at tap time; both are assigned in Others after
    /// Settings has run.
    /// </summary>
    static UIHelpPanel help;

    static void Start()
    {
        // Loading's roots are discarded before the game scene is built.
        Roots.Clear();
        var camera = Obj("Main Camera", null, typeof(Camera), typeof(EnableCameraDepthInForward));
        // The MainCamera tag lets Camera.main find this camera.
        camera.tag = "MainCamera";
        var prefabs = Off(Obj("Prefabs", null));  // templates the scripts copy: assets, asleep
        // Removed from Roots so template copies never match a Find or a call lookup.
        Roots.Remove(prefabs);
        // Managers comes first because later sections write fields of level, ctrl, ad and chapter.
        // StartScreen comes before Tasks, Mail and Settings, which reuse its badge, count text and
        // Facebook button.
        Managers();
        GameScreen();
        TopBar();
        var panels = Obj("PanelCanvas", null, typeof(Canvas)).transform;
        LevelMap(panels);
        StartScreen(panels);
        LevelPanels(panels, prefabs.transform);
        Tasks(panels, prefabs.transform);
        Mail(panels, prefabs.transform);
        Rank(panels);
        Settings(panels);
        Others(panels);
        Chapters(panels, prefabs.transform);
    }

    static void Managers()
    {
        var game = Obj("Game", null);
        var t = game.transform;
        Add<GameData>("GameData", t);
        var sound = Add<SoundManager>("SoundManager", t);
        // Two separate sources are added to the same object, one for background music and one for
        // clips.
        sound.bgSource = sound.gameObject.AddComponent<AudioSource>();
        sound.clipSource = sound.gameObject.AddComponent<AudioSource>();
        sound.clips = Array.ConvertAll(Clips, n => new AudioClip { name = n, length = 1 });
        var reward = Add<RewardManager>("RewardManager", t);
        // Each tip kind gets a normal sprite and a cut-off sprite, all blank and named after the
        // kind.
        reward.sprNone = Spr("none"); reward.sprCoin = Spr("coin"); reward.sprBuleTip = Spr("normalTip");
        reward.sprRangeTip = Spr("randRangeTip"); reward.sprChooseTip = Spr("chooseTip");
        reward.normalTip50CutOff = Spr("normalTip50CutOff"); reward.randRangeTip50CutOff = Spr("randRangeTip50CutOff");
        reward.chooseTip50CutOff = Spr("chooseTip50CutOff");
        Add<WordTool>("WordTool", t);
        // Start order is the order built: the bundle loader before ChapterManager (which reads its
        // path), and ChapterManager's bundle loads before LevelManager's first level (which shows
        // a group icon from them)
        Add<LoadAssetBundleTest>("LoadAssetBundleTest", t);
        chapter = Add<ChapterManager>("ChapterManager", t);
        level = Add<LevelManager>("LevelManager", t);
        // Five backgrounds, bg0 to bg4, for LevelManager.
        level.bgArray = Sprs("bg", 5);
        ctrl = Add<GameCtrl>("GameCtrl", t);
        Add<FirebaseManager>("FirebaseManager", t);
        Add<FacebookManager>("FacebookManager", t);
        ad = Add<ADManager>("ADManager", t);
        Add<IAPManager>("IAPManager", t);
        Add<Tools>("Tools", t);
        Add<UIGameManagerPanel>("UIGameManagerPanel", t);
    }

    static Button TipBtn(string name, Transform parent, ItemName item, string cost, UnityAction onClick)
    {
        // A button with ItemBtnInfo, which holds the tip's item and its background sprites for the
        // normal and sale states.
        var b = Btn(name, parent, onClick);
        var info = b.gameObject.AddComponent<ItemBtnInfo>();
        info.curItem = item;
        info.nomalBg = Spr(name + "Bg");
        info.saleBg = Spr(name + "SaleBg");
        // The count badge and the sale box start hidden, while the coin cost box starts shown; the
        // cost text shows the given price, such as "25".
        info.imageTipObj = Off(Obj("Count", b.transform));
        Txt("Num", info.imageTipObj.transform, "0");
        info.needCoinObj = Obj("Cost", b.transform);
        Txt("Coins", info.needCoinObj.transform, cost);
        info.cutOffObj = Off(Obj("Sale", b.transform));
        Txt("Time", info.cutOffObj.transform, "00:00:00");
        Txt("Price", info.cutOffObj.transform, cost);
        return b;
    }

    static void GameScreen()
    {
        var canvas = Obj("GameCanvas", null, typeof(Canvas));
        var c = canvas.transform;
        Img("Bg", c);
        // The desk and cup images are children of CupPlane, which LevelManager holds as a
        // transform.
        level.bgCupPlane = Obj("CupPlane", c).transform;
        level.imgDesk = Img("Desk", level.bgCupPlane);
        level.imgCup = Img("Cup", level.bgCupPlane);

        // the crossword board: one word of 8 tiles, cloned by WordManager as a level needs
        var words = Add<WordManager>("Words", Obj("Board", c).transform);
        // WordManager gets this single word as myWords.
        var word = Add<MyWord>("Word0", words.transform);
        for (int i = 0; i < Letters; i++)
        {
            // Each tile's children are Bg, then Char, then TipEffect. Char is a Text with a Light
            // image under it. TipEffect is the particle system that Show's '*' test looks for
            // under the tile.
            var tile = Add<MyChar>("C" + i, word.transform);
            Img("Bg", tile.transform);
            Img("Light", Txt("Char", tile.transform).transform);
            Add<ParticleSystem>("TipEffect", tile.transform);
        }
        words.myWords = new[] { word };

        // the wheel: letters with their selection highlight (child 0) and touch area
        var wheel = Obj("Wheel", c).transform;
        Img("WheelBg", wheel);
        ctrl.touchItems = Obj("TouchItems", wheel).transform;
        for (int i = 0; i < Letters; i++)
        {
            // Wheel letters are texts L0 to L7 under TouchItems.
            var letter = Txt("L" + i, ctrl.touchItems);
            // Each letter's child 0 is its highlight, created inactive.
            Off(Img("Select", letter.transform));
            // Child 1 is the touch area, and Swipe reaches it with GetComponentInChildren from the
            // letter text.
            Add<TouchItem>("Touch", letter.transform, typeof(Image));
        }
        ctrl.touchLine = Add<LineRenderer>("TouchLine", wheel);
        ctrl.objTouchMask = Img("TouchMask", wheel).gameObject;
        var badge = Obj("WordBadge", c).transform;
        ctrl.imgTouchWordBg = Img("WordBg", badge);
        ctrl.txtTouchWord = Txt("TouchWord", badge);

        var menu = Add<UIMenu>("Menu", c);
        var m = menu.transform;
        menu.txtLevel = Txt("LevelText", Obj("LevelBox", m).transform, "1");
        menu.txtScore = Txt("ScoreText", Obj("ScorePanel", m).transform, "0");
        // Shuffle, home, level map and shop buttons call UIMenu handlers directly.
        Btn("BtnShuffle", m, menu.OnBtnRandomTouchCharPos);
        menu.btnWordTip = TipBtn("BtnWordTip", m, ItemName.IN_BULB, "25", menu.OnBtnWordTip);
        // No click listener is attached; the button's ButtonTipScript is handed the RangeTipInfo
        // text as its needDisplayObj.
        menu.btnRangeTip = TipBtn("BtnRangeTip", m, ItemName.IN_RANK, "50", null);
        var rangeInfo = menu.btnRangeTip.gameObject.AddComponent<ButtonTipScript>();
        rangeInfo.needDisplayObj = Txt("RangeTipInfo", m, "Lights up the same letters").gameObject;
        menu.btnChooseTip = TipBtn("BtnChooseTip", m, ItemName.IN_CHOOSE, "75", () => choose.ShowPanel(true));
        // One button serves as both btnHideWords and bonusBox, and its Image becomes GameCtrl's
        // hezi.
        menu.btnHideWords = menu.bonusBox = Btn("BonusBox", m, () => UIHideWordsRewardPanel.instance.ShowPanel(true));
        ctrl.hezi = menu.btnHideWords.GetComponent<Image>();
        ctrl.effict = Img("BoxEffect", m).gameObject;
        menu.hideWordAnimObj = Img("HideWordAnim", m).gameObject;
        menu.randRollEffect = Img("RollEffect", m).gameObject;
        menu.tipCharEffect = Img("TipCharEffect", m).gameObject;
        // The ad button starts hidden.
        menu.btnAd = Off(Btn("BtnAd", m, () => ADManager.instance.ShowRewardVideo(), "+25"));
        Btn("BtnHome", m, menu.OnBtnGoHome);
        Btn("BtnLevels", m, menu.OnBtnLevelChoose);
        Btn("BtnShop", m, menu.OnBtnShopping);

        var special = Add<SpecialMode>("SpecialMode", c);
        special.listSpecialObj1 = new List<Transform>();
        for (int i = 0; i < Letters; i++)
        {
            // One cherry per wheel letter, eight in all, each with an inactive Glow child.
            var cherry = Img("Cherry" + i, special.transform);
            Off(Img("Glow", cherry.transform));
            special.listSpecialObj1.Add(cherry.transform);
        }
        special.specialObj2 = Img("Special2", special.transform).transform;

        var tip = Add<TipPanel>("TipPanel", c);
        var tp = tip.transform;
        tip.accessParent = Obj("Praise", tp).transform;
        string[] praise = { "None", "Good", "Great", "Excellent", "Amazing", "Unbelievable", "Outstanding" };
        // The praise images are created in array order under Praise, so index 0 is "None" and
        // index 6 is "Outstanding".
        tip.accessTrans = Array.ConvertAll(praise, n => Img(n, tip.accessParent).transform);
        foreach (var a in tip.accessTrans) Off(Img("Light", a));
        // All four animator fields point at animators added to this one PraiseEffect object.
        tip.obj = Obj("PraiseEffect", tp).gameObject;
        tip.animator = tip.obj.AddComponent<Animator>();
        tip.animator1 = tip.obj.AddComponent<Animator>();
        tip.animator2 = tip.obj.AddComponent<Animator>();
        tip.animator3 = tip.obj.AddComponent<Animator>();
        tip.tipParentRect = (RectTransform)Obj("TipBar", tp).transform;
        tip.txtTip = Txt("TipText", tip.tipParentRect);
        tip.objMask = Img("TipMask", tp).gameObject;
        tip.tipPanel = Obj("TipDialog", tp);
        tip.txtNormalTip = Txt("Text", tip.tipPanel.transform);
        // Each dialog's close button calls ClosePanel with its own dialog object.
        Btn("BtnClose", tip.tipPanel.transform, () => tip.ClosePanel(tip.tipPanel));
        tip.miniTipPanel = Obj("MiniTip", tp);
        tip.txtMiniTip = Txt("Text", tip.miniTipPanel.transform);
        tip.winPanel = Obj("WinPanel", tp);
        tip.txtWinTip = Txt("Title", tip.winPanel.transform);
        tip.txtWinCoins = Txt("Coins", tip.winPanel.transform, "0");
        tip.btnWinCollect = Btn("BtnCollect", tip.winPanel.transform, () => tip.ClosePanel(tip.winPanel), "Collect");
        tip.rewardPanel = Obj("RewardPanel", tp);
        tip.imgRewardmask = Img("Mask", tip.rewardPanel.transform);
        tip.imgReward = Img("Icon", tip.rewardPanel.transform);
        tip.txtRewardTip = Txt("Text", tip.rewardPanel.transform);
        Btn("BtnClose", tip.rewardPanel.transform, () => tip.ClosePanel(tip.rewardPanel));
    }

    static void TopBar()
    {
        var canvas = Obj("TopCanvas", null, typeof(Canvas));
        // child 0 is the settings button that CoinAndScorePanel hides while it shows elsewhere
        Btn("BtnSetting", canvas.transform, () => UISetManagerPanel.instance.OpenPanel(PanelName.PN_SET));
        var coins = Add<CoinAndScorePanel>("CoinAndScore", canvas.transform);
        var box = Obj("CoinBox", coins.transform).transform;
        coins.txtCoin = Txt("CoinText", box, "0");
        // The "+" coin button has no listener.
        Btn("BtnCoin", box, null, "+");
        coins.txtScore = Txt("TotalScore", Obj("ScoreBox", coins.transform).transform, "0");
        coins.coinPos = Obj("CoinPos", coins.transform).transform;
        var anim = Add<AnimTool>("AnimTool", canvas.transform);
        anim.listCoinTrans = new List<Transform>();
        // Ten flying coin images for AnimTool, FlyCoin0 to FlyCoin9.
        for (int i = 0; i < 10; i++) anim.listCoinTrans.Add(Img("FlyCoin" + i, anim.transform).transform);
        anim.mask = Img("Mask", anim.transform);
        anim.objGameMask = Img("GameMask", anim.transform).gameObject;
    }

    static void LevelMap(Transform panels)
    {
        // the scroll view holds the panel, so the panel finds it (GetComponentInParent) while closed
        var map = Add<UILevelChoosePanel>("LevelChoose", Add<ScrollRect>("LevelMap", panels).transform);
        var t = map.transform;
        map.BgRenderCaverObj = Img("BgCover", t).gameObject;
        map.imgBg = Img("Bg", t);
        map.sprNormalBg = Spr("levelOpen");
        map.sprLockBg = Spr("levelLocked");
        map.sprnowBg = Spr("levelNow");
        var blur = Add<BlurEffect>("Blur", t, typeof(RawImage));
        // The blur camera is a child of the blur object; the map's background image is the blur's
        // main background.
        blur.renderCamera = Add<Camera>("BlurCamera", blur.transform);
        blur.mainBg = map.imgBg;
        blur.transferBg = Img("TransferBg", blur.transform);
        blur.tempImage = Img("BlurImage", blur.transform).gameObject;
        // one block of a chapter: 5 groups of 18 levels, numbered from the bottom (the last child)
        map.transChapterRealParent = Obj("Content", Obj("Viewport", t).transform).transform;
        var block = Obj("Block", map.transChapterRealParent).transform;
        // Groups are built from 5 down to 1, each followed by its levels counted down. Group5
        // comes first with Level90 to Level73, and the block ends with Level18 to Level1, so
        // Level1 is the last child.
        for (int g = 4; g >= 0; g--)
        {
            var icon = Add<GroupIcons>("Group" + (g + 1), block);
            // The group icon sits in IconBox, created inactive, while the lock box is active.
            icon.imgGroupIcon = Img("Icon", Off(Obj("IconBox", icon.transform)).transform);
            icon.imgGroupLock = Img("Lock", Obj("LockBox", icon.transform).transform);
            icon.imgIconMask = Img("IconMask", icon.transform);
            icon.imgLockMask = Img("LockMask", icon.transform);
            icon.BonusObj = Obj("Bonus", icon.transform);
            // Each group's bonus shows 50 coins and 1 bulb.
            Item(icon.BonusObj.transform, "Coins", ItemName.IN_COIN, 50);
            Item(icon.BonusObj.transform, "Bulbs", ItemName.IN_BULB, 1);
            for (int n = 18 * g + 18; n > 18 * g; n--)
                Txt("Num", Add<LevelBtn>("Level" + n, block, typeof(Image), typeof(Button)).transform, n.ToString());
        }
        // The level icon has a CircleCollider2D and shows the key word text.
        levelIcon = Add<LevelChooseIcon>("LevelIcon", t, typeof(CircleCollider2D));
        levelIcon.imgBg2 = Img("Bg2", levelIcon.transform);
        levelIcon.imgBg2Mask = Img("Bg2Mask", levelIcon.transform);
        levelIcon.txtKeyWord = Txt("KeyWord", levelIcon.transform);
        map.objCurLevel = Add<CurLevelData>("CurLevel", t);
        map.objCurLevel.leveText = Txt("Text", map.objCurLevel.transform);
        // The friend icon on the map starts hidden, with Icon and Name children.
        map.objLevelFriendIcon = Off(Obj("FriendIcon", t));
        Img("Icon", map.objLevelFriendIcon.transform);
        Txt("Name", map.objLevelFriendIcon.transform);
    }

    static ItemInfo Item(Transform parent, string name, ItemName item, int count)
    {
        // An item shown with an Image and a Count text, with its item kind and amount stored on
        // ItemInfo.
        var info = Add<ItemInfo>(name, parent, typeof(Image));
        info.itemName = item;
        info.count = count;
        Txt("Count", info.transform);
        return info;
    }

    static void StartScreen(Transform panels)
    {
        var start = Add<UIStartPanel>("Start", panels);
        var t = start.transform;
        // Play and Facebook start hidden. The intro's Spineshijian is handed both objects, and
        // Play opens the start panel.
        var play = Off(Btn("BtnPlay", t, () => start.OpenPanel(true), "Play"));
        startFacebook = start.btnFacebook = Off(FacebookBtn("BtnFacebook", t));
        var pulse = t.gameObject.AddComponent<Animxiaoguo>();
        // Both image fields get the Play button's image, with min 0.9, max 1.1 and t 0.5.
        pulse.image = pulse.image1 = play.GetComponent<Image>();
        pulse.min = 0.9f; pulse.max = 1.1f; pulse.t = 0.5f;
        var logo = Add<SkeletonGraphic>("Logo", t, typeof(SpineScript));
        logo.startingAnimation = "animation";
        // The badge object under the quest button is kept in questBadge for the quest panel.
        questBadge = Obj("QuestBadge", Btn("BtnQuest", t, () => UITaskPanel.instance.ShowPanel(true), "Quests").transform);
        // The count text under the mail badge is kept in mailCount, so MailManager writes its
        // count onto the start screen.
        mailCount = Txt("MailCount", Obj("MailBadge", Btn("BtnMail", t, () => MailManager.instance.ShowPanel(true), "Mail").transform).transform);
        Btn("BtnRank", t, () => UIRankPanel.instance.ShowPanel(true), "Rank");
        Btn("BtnChapter", t, () => ChapterManager.instance.ShowPanel(true), "Chapters");
        // Relies on the share panel built in Others carrying a ShowThePanel component.
        Btn("BtnShare", t, () => UIShareLinkPanel.Instance.GetComponent<ShowThePanel>().ShowPanel(true), "Share");
        // The intro is a sibling of the start panel under PanelCanvas, not its child;
        // start.spineAnim points at it.
        var intro = Add<SkeletonGraphic>("Intro", panels, typeof(Spineshijian));
        intro.startingAnimation = "animation";
        var shijian = intro.GetComponent<Spineshijian>();
        shijian.Play = play.gameObject;
        shijian.Facebook = startFacebook.gameObject;
        start.spineAnim = intro.gameObject;
    }

    static Transform Reward(string name, Transform parent)
    {
        // A reward slot: an Icon image and a Num text.
        var r = Obj(name, parent).transform;
        Img("Icon", r);
        Txt("Num", r);
        return r;
    }

    static void LevelPanels(Transform panels, Transform prefabs)
    {
        var finish = Add<UILevelFinishPanel>("LevelFinish", panels);
        var f = finish.transform;
        finish.txtLevelNum = Txt("LevelNum", f);
        finish.txtScore = Txt("Score", f, "0");
        finish.hua = Img("Flowers", f).transform;
        // The flower template lives under the inactive Prefabs object rather than on the panel.
        finish.objFlower = Img("Flower", prefabs).gameObject;
        finish.btnNext = Btn("BtnNext", f, finish.OnBtnNext, "Next");

        var hide = Add<UIHideWordsRewardPanel>("HideWordsReward", panels);
        var h = hide.transform;
        hide.txtHideWordRate = Txt("Rate", h);
        hide.imgHideWordRate = Img("RateFill", h);
        hide.maxFillEffect = Img("MaxFill", h).gameObject;
        hide.txtHideWordRreward = Txt("Reward", h);
        hide.txtFinishHideWords = Txt("FoundWords", h);
        hide.getRewardBtn = Btn("BtnGetReward", h, hide.GetHideWordsReward, "Claim").gameObject;
        Btn("BtnClose", h, () => hide.ShowPanel(false));
        // The bonus word panel's animation start position is 1500 units above the origin.
        hide.animStartPos = new Vector3(0, 1500, 0);

        // the calendar: one row template (children 0-8 as the script reads them), copied to 28
        var daily = Add<DailyBonusPanel>("DailyBonus", panels);
        var d = daily.transform;
        daily.green = Spr("dayClaimed");
        daily.red = Spr("dayOpen");
        daily.transMainBonusParent = Obj("Days", d).transform;
        var row = Obj("Day", daily.transMainBonusParent).transform;
        // The row's children by index: 0 Bg, 1 State, 2 Label, 3 DayNum, 4 Bonus1, 5 Bonus2, 6
        // Claimed, 7 Shade, 8 Check, with Check inactive.
        Img("Bg", row); Img("State", row); Txt("Label", row, "DAY"); Txt("DayNum", row);
        Reward("Bonus1", row); Reward("Bonus2", row);
        Img("Claimed", row); Img("Shade", row); Off(Img("Check", row));
        // The today marker is a looping AnimEffect of scale type running from 0.9 to 1.1.
        var today = Add<AnimEffect>("TodayLogo", d, typeof(Image));
        today.type = AnimEffect.animType.scale;
        today.isLoop = true;
        today.startScaleRate = 0.9f;
        today.endScaleRate = 1.1f;
        daily.transTodayLogo = today.transform;
        daily.transTomorrowLogo = Img("TomorrowLogo", d).transform;
        daily.bonusResultPanel = Obj("Result", d);
        daily.transBonusParent = Obj("Rewards", daily.bonusResultPanel.transform).transform;
        // The result panel shows two reward slots, Reward1 and Reward2.
        daily.transBonus = new[] { Reward("Reward1", daily.transBonusParent), Reward("Reward2", daily.transBonusParent) };
        daily.btnGetBonus = Btn("BtnGetBonus", daily.bonusResultPanel.transform, daily.OnBtnGetBonus, "Collect");
    }

    static void Tasks(Transform panels, Transform prefabs)
    {
        var task = Add<UITaskPanel>("Task", panels);
        var t = task.transform;
        // Sixteen quest sprites, task0 to task15.
        task.taskSprite = Sprs("task", 16);
        // The quest panel gets the badge created under the start screen's quest button.
        task.Quest = questBadge;
        task.objTaskParent = Obj("Tasks", t);
        task.taskResultPanel = Obj("TaskResult", t);
        task.transTaskParent = Obj("Rewards", task.taskResultPanel.transform).transform;
        task.transTask = new[] { Reward("Reward1", task.transTaskParent), Reward("Reward2", task.transTaskParent) };
        Btn("BtnOk", task.taskResultPanel.transform, () => task.ShowTaskPanel(false), "OK");
        Btn("BtnClose", t, () => task.ShowPanel(false));
        // Both section headers and the row template are under Prefabs, so only copies appear in
        // the scene.
        task.taskName = Txt("TaskHeader", prefabs, "ACHIEVEMENTS").gameObject;
        task.dailyTaskName = Txt("DailyHeader", prefabs, "DAILY TASKS").gameObject;
        var r = Add<MyTask>("TaskRow", prefabs);
        var rt = r.transform;
        r.imgIcon = Img("Icon", rt);
        r.txtTaskDetail = Txt("Detail", rt);
        r.imgTaskSlider = Img("Bar", rt);
        r.txtTaskslider = Txt("Progress", rt);
        r.imgTaskBonusIcon = Img("BonusIcon", rt);
        r.txtTaskBonusNum = Txt("BonusNum", rt);
        r.imgTaskBonusIcon2 = Img("BonusIcon2", rt);
        r.txtTaskBonusNum2 = Txt("BonusNum2", rt);
        // The row's Go and Claim buttons have no listeners here.
        r.btnGo = Btn("BtnGo", rt, null, "Go");
        r.btnClaim = Btn("BtnClaim", rt, null, "Claim");
        task.objTask = r.gameObject;
    }

    static void Mail(Transform panels, Transform prefabs)
    {
        var mail = Add<MailManager>("Mail", panels);
        mail.sprMsgDefaultIcon = Spr("mailIcon");
        mail.mailTitle = Txt("Title", mail.transform, "NO MESSAGE");
        mail.messageParent = Obj("Messages", mail.transform).transform;
        // The start screen's badge text, not a text on the mail panel.
        mail.txtMsgCount = mailCount;
        Btn("BtnClose", mail.transform, () => mail.ShowPanel(false));
        // The message template is under Prefabs, and its Get button has no listener here.
        var m = Add<MailMessage>("MailMessage", prefabs);
        m.imgIcon = Img("Icon", m.transform);
        m.txtFrom = Txt("From", m.transform);
        m.txtDetail = Txt("Detail", m.transform);
        m.imgRewardIcon = Img("RewardIcon", m.transform);
        m.txtRewardNum = Txt("RewardNum", m.transform);
        m.btnEnterMessage = Btn("BtnGet", m.transform, null, "Get");
        mail.objMailMessage = m.gameObject;
    }

    static PlayerRank RankRow(string name, Transform parent)
    {
        // A rank row with number, icon, name, score and level.
        var r = Add<PlayerRank>(name, parent);
        r.txtRankNum = Txt("Num", r.transform);
        r.imgRankIcon = Img("Icon", r.transform);
        r.txtRankName = Txt("Name", r.transform);
        r.txtRankScore = Txt("Score", r.transform);
        r.txtRankLevel = Txt("Level", r.transform);
        return r;
    }

    static void Rank(Transform panels)
    {
        var rank = Add<UIRankPanel>("Rank", panels);
        var t = rank.transform;
        rank.sprDefaultIcon = Spr("defaultIcon");
        rank.sprToggleOn = Spr("tabOn");
        rank.sprToggleOff = Spr("tabOff");
        rank.Name = Txt("Title", t);
        rank.ShowTime = Txt("Countdown", t);
        rank.btnGameRank = Btn("BtnGameRank", t, rank.OnBtnShowGameRankPanel, "Global");
        rank.btnFriendRank = Btn("BtnFriendRank", t, rank.OnBtnShowFriendRankPanel, "Friends");
        rank.btnLastWeakRank = Btn("BtnLastWeekRank", t, rank.OnBtnShowLastWeakRankPanel, "Last week");
        var rows = Obj("Rows", t).transform;
        rank.otherRanks = new PlayerRank[10];
        // Ten rows, Row1 to Row10, plus the player's own row outside Rows.
        for (int i = 0; i < rank.otherRanks.Length; i++) rank.otherRanks[i] = RankRow("Row" + (i + 1), rows);
        rank.myRanks = RankRow("MyRank", t);
        Btn("BtnReward", t, () => rank.ShowRankRewardPanel(true), "Rewards");
        Btn("BtnClose", t, () => rank.ShowPanel(false));
        // The reward panel is an inactive child of the rank panel and points at the player's own
        // rank row.
        var reward = Off(Add<UIRankRewardPanel>("RankReward", t));
        reward.playerRankInfo = rank.myRanks;
        reward.playerScore = Txt("Score", reward.transform);
        reward.playerId = Txt("Name", reward.transform);
        reward.playerImage = Img("Icon", reward.transform);
        // The rank text belongs to the rank panel but sits inside the reward panel.
        rank.txtPlayerRank = Txt("Rank", reward.transform);
        Btn("BtnOk", reward.transform, () => rank.ShowRankRewardPanel(false), "OK");
        rank.rankRewardPanel = reward.gameObject;
    }

    static Button FacebookBtn(string name, Transform parent)
    {
        var b = Btn(name, parent, () => FacebookManager.instance.LoginFB(), "Facebook");
        // CloseFaceBook is added disabled; both Facebook buttons' instances are gathered into
        // UISetManagerPanel.faceBookBtns.
        b.gameObject.AddComponent<CloseFaceBook>().enabled = false;
        return b;
    }

    // The settings panel Starts before the switcher (its own Init closes it, so it must run while the
    // panel is open), the shop after it (the switcher's Init finds its packs while it is open).
    static void Settings(Transform panels)
    {
        var set = Add<UISettingPanel>("Setting", panels);
        var s = set.transform;
        set.panelName = PanelName.PN_SET;
        set.mask1 = Img("SettingMask", s);
        set.sprToggleOn = Spr("toggleOn");
        set.sprToggleOff = Spr("toggleOff");
        set.btnMusic = Btn("BtnMusic", s, set.OnBtnMusic, "Music");
        set.btnSound = Btn("BtnSound", s, set.OnBtnSound, "Sound");
        set.btnNotifi = Btn("BtnNotifi", s, set.OnBtnNotifi, "Tips");
        set.btnBack = Btn("BtnBack", s, set.OnBtnBack, "Back");
        // Goes home through UIMenu.instance rather than a field.
        set.btnHome = Btn("BtnHome", s, () => UIMenu.instance.OnBtnGoHome(), "Home");
        set.btnFacebook = FacebookBtn("BtnFacebook", s);
        // help and rate are still null here and are assigned in Others; the lambdas read them only
        // when tapped.
        Btn("BtnHelp", s, () => help.ShowPanel(true), "Help");
        Btn("BtnContact", s, () => UISetManagerPanel.instance.OpenPanel(PanelName.PN_CONTACTUS), "Contact us");
        Btn("BtnRate", s, () => rate.ShowPanel(true), "Rate");
        Btn("BtnClose", s, () => set.ShowPanel(false));

        // The contact panel starts inactive, with a text field whose placeholder is its own text.
        var contact = Off(Add<UIContactUsPanel>("Contact", panels));
        contact.panelName = PanelName.PN_CONTACTUS;
        Add<InputField>("Input", contact.transform).placeholder = Txt("Placeholder", contact.transform, "Tell us...");
        Btn("BtnSend", contact.transform, contact.OnbtnSendClick, "Send");
        Btn("BtnClose", contact.transform, () => contact.ShowPanel(false));

        var manager = Add<UISetManagerPanel>("SetManager", panels);
        var shop = Shop(panels);
        // The panel list is settings, then shop, then contact.
        manager.listPanelObj = new List<UIPanelBase> { set, shop, contact };
        manager.faceBookBtns = new[] { startFacebook.GetComponent<CloseFaceBook>(), set.btnFacebook.GetComponent<CloseFaceBook>() };
    }

    /// <summary>
    /// Base coins for the seven packs.
    /// </summary>
    static readonly int[] PackCoins = { 200, 700, 1300, 3000, 7000, 18000, 40000 };

    static UIShopPanel Shop(Transform panels)
    {
        var shop = Add<UIShopPanel>("Shop", panels);
        var t = shop.transform;
        shop.panelName = PanelName.PN_SHOP;
        shop.coinPos = Obj("CoinPos", t).transform;
        // Fourteen packs are built. i from 0 to 6 gives Pack1 to Pack7, and i from 7 to 13 gives
        // OncePack1 to OncePack7 with double coins and extra bulbs. For i = 9: OncePack3,
        // ProductId 9, 2600 coins and 3 bulbs.
        for (int i = 0; i < 2 * PackCoins.Length; i++)
        {
            bool once = i >= PackCoins.Length;
            var pack = Add<CoinInformation>((once ? "OncePack" : "Pack") + (i % PackCoins.Length + 1), t, typeof(Image), typeof(Button));
            // The product id is the loop index, so the first fourteen ProductId values are taken
            // in this order.
            pack.btnProductType = (ProductId)i;
            // The price text is the product id's name.
            pack.price = Txt("Price", pack.transform, pack.btnProductType.ToString());
            pack.moreText = Txt("More", pack.transform, once ? "once only" : "");
            pack.adsObj = Off(Img("NoAds", pack.transform)).gameObject;
            Item(pack.transform, "Coins", ItemName.IN_COIN, PackCoins[i % PackCoins.Length] * (once ? 2 : 1));
            if (once) Item(pack.transform, "Bulbs", ItemName.IN_BULB, i % PackCoins.Length + 1);
        }
        var sale = Add<CoinInformation>("ChristmasSale", t, typeof(Image), typeof(Button));
        sale.btnProductType = ProductId.fw_christmas_4p9;
        sale.price = Txt("Price", sale.transform, "2000 coins");
        shop.salePanel = sale.gameObject;
        shop.videoPanel = Obj("VideoOffer", t);
        Btn("BtnVideo", shop.videoPanel.transform, () => ADManager.instance.ShowRewardVideo(), "Free coins");
        // The no-ads badge belongs to ADManager but sits on the shop.
        ad.adMaskObj = Img("NoAdsBadge", t).gameObject;
        Btn("BtnClose", t, () => shop.ShowPanel(false));
        return shop;
    }

    static void Others(Transform panels)
    {
        choose = Add<ChoosePanel>("ChooseTip", panels);

        // help: two sections of pages with arrows (1 active, 2 greyed) and seven page dots
        help = Off(Add<UIHelpPanel>("Help", panels, typeof(HelpPannel)));
        var hp = help.GetComponent<HelpPannel>();
        var ht = help.transform;
        hp.Help = help.gameObject;
        hp.HOW = Obj("How", ht);
        hp.BON = Obj("Bonus", ht);
        // A page is an image with a Text child, returned as its GameObject.
        GameObject Page(string name, Transform parent, string text)
        {
            var page = Img(name, parent).transform;
            Txt("Text", page, text);
            return page.gameObject;
        }
        hp.H1 = Page("H1", hp.HOW.transform, "Swipe the letters to spell a word.");
        hp.H2 = Page("H2", hp.HOW.transform, "Each word found fills its row on the board.");
        hp.H3 = Page("H3", hp.HOW.transform, "Find every word on the board to finish the level.");
        hp.H4 = Page("H4", hp.HOW.transform, "Shuffle moves the letters around the wheel.");
        hp.H5 = Page("H5", hp.HOW.transform, "Tips open letters for a bulb or coins.");
        hp.B1 = Page("B1", hp.BON.transform, "Words not on the board count as bonus words.");
        hp.B2 = Page("B2", hp.BON.transform, "A full bonus box pays coins.");
        hp.HZUO1 = Btn("HowLeft", hp.HOW.transform, hp.OnBtnZUO, "<").gameObject;
        hp.HZUO2 = Img("HowLeftGrey", hp.HOW.transform).gameObject;
        hp.HYOU1 = Btn("HowRight", hp.HOW.transform, hp.OnBtnYOU, ">").gameObject;
        hp.HYOU2 = Img("HowRightGrey", hp.HOW.transform).gameObject;
        hp.BZUO1 = Btn("BonusLeft", hp.BON.transform, hp.OnBtnZUO, "<").gameObject;
        hp.BZUO2 = Img("BonusLeftGrey", hp.BON.transform).gameObject;
        hp.BYOU1 = Btn("BonusRight", hp.BON.transform, hp.OnBtnYOU, ">").gameObject;
        hp.BYOU2 = Img("BonusRightGrey", hp.BON.transform).gameObject;
        var dots = new GameObject[7];
        // Seven page dots, D1 to D7, sit directly under the help panel.
        for (int i = 0; i < dots.Length; i++) dots[i] = Img("D" + (i + 1), ht).gameObject;
        hp.D1 = dots[0]; hp.D2 = dots[1]; hp.D3 = dots[2]; hp.D4 = dots[3]; hp.D5 = dots[4]; hp.D6 = dots[5]; hp.D7 = dots[6];
        Btn("BtnHow", ht, hp.OnBtnHow, "How to play");
        Btn("BtnBonus", ht, hp.OnBtnBonus, "Bonus");
        Btn("BtnClose", ht, () => { hp.Close(); help.ShowPanel(false); });

        // help carousel: pages are children 0-2, one dot each under Dots
        var pages = Off(Obj("HelpPages", panels)).transform;
        var carousel = Add<HelpChangeAnim>("Carousel", pages);
        carousel.listObj = new List<GameObject>();
        // Page1 to Page3 are the carousel's children 0 to 2, ahead of Dots.
        for (int i = 1; i <= 3; i++) carousel.listObj.Add(Page("Page" + i, carousel.transform, "Help page " + i));
        carousel.dotTrans = Obj("Dots", carousel.transform).transform;
        carousel.dotObj = Img("Dot", carousel.dotTrans).gameObject;
        // Pages slide in from 720 units to the left or right.
        carousel.leftStartPos = new Vector2(-720, 0);
        carousel.rightStartPos = new Vector2(720, 0);
        Btn("BtnLeft", carousel.transform, carousel.OnBtnLeft, "<");
        Btn("BtnRight", carousel.transform, carousel.OnBtnRight, ">");
        Btn("BtnClose", pages, carousel.OnBtnClosePanel);
        // "More" on the help panel opens the carousel, whose root starts inactive.
        Btn("BtnPages", ht, carousel.OnBtnOpenPanel, "More");

        rate = Off(Add<RateApp>("Rate", panels));
        var rt = rate.transform;
        rate.localRateForm = Obj("LocalForm", rt);
        rate.rateStars = Obj("Stars", rate.localRateForm.transform);
        // Five star buttons with no listeners.
        for (int i = 1; i <= 5; i++) Btn("Star" + i, rate.rateStars.transform);
        rate.submitButton = Btn("BtnSubmit", rate.localRateForm.transform, null, "Submit");
        rate.noThanks = Btn("BtnNoThanks", rate.localRateForm.transform, null, "No thanks");
        rate.subForm = Obj("StoreForm", rt);
        rate.rateInGooglePlayButton = Btn("BtnRateStore", rate.subForm.transform, null, "Rate in the store");
        rate.declineButton = Btn("BtnDecline", rate.subForm.transform, null, "Later");

        // The exit panel starts inactive, with Quit and Cancel buttons.
        var exit = Off(Add<UIExitPanel>("Exit", panels));
        Txt("Text", exit.transform, "Quit the game?");
        Btn("BtnQuit", exit.transform, exit.OnBtnQuitChick, "Quit");
        Btn("BtnCancel", exit.transform, () => exit.ShowPanel(false), "Cancel");

        var sale = Add<UISalePanel>("Sale", panels);
        // The sale countdown object carries a Timer and a Text.
        Add<Timer>("Countdown", sale.transform, typeof(Text));
        Btn("BtnBuy", sale.transform, sale.OnBtnBuyNow, "Buy now");
        Btn("BtnClose", sale.transform, sale.OnBtnClose);

        var flow = Add<UI_Control_ScrollFlow>("ScrollFlow", panels, typeof(testrefsh));
        for (int i = 1; i <= 5; i++)
            Txt("Text", Add<UI_Control_ScrollFlow_Item>("Item" + i, flow.transform, typeof(Image)).transform, "Item " + i);

        // The pay component is added by looking up its full name in the game's assembly.
        Obj("PayMenu", panels, typeof(GameData).Assembly.GetType("Facebook.Unity.Example.Pay"));

        var tool = Add<TestTool>("TestTool", panels);
        tool.inputText = Add<InputField>("Level", tool.transform);
        // The level field's placeholder is "1".
        tool.inputText.placeholder = Txt("Placeholder", tool.inputText.transform, "1");
        Btn("BtnGoLevel", tool.transform, tool.OnBtnGoLevel, "Go to level");
        Btn("BtnAddMoney", tool.transform, tool.OnBtnAddMoney, "+1000 coins");
        Btn("BtnAddItem", tool.transform, tool.OnBtnAddItem, "+5 tips");

        var test = Add<Testtest>("Testtest", panels);
        test.inputText = Add<InputField>("Level", test.transform);
        test.sure = Btn("BtnSure", test.transform, null, "Test level");
        Btn("BtnClose", test.transform, () => test.ShowPanel(false));

        // Carries ShowThePanel, which the start screen's Share button looks up, and ClosePanel.
        var share = Add<UIShareLinkPanel>("ShareLink", panels, typeof(ShowThePanel), typeof(ClosePanel));
        Txt("Text", share.transform, "Invite your friends!");
        Btn("BtnShareLink", share.transform, () => FacebookManager.instance.ShareLink(), "Share");
        Btn("BtnClose", share.transform, share.CloseThisObj);

        var loading = Add<SkeletonAnimation>("LoadingSpine", panels);
        loading.startingAnimation = "animation";
        loading.gameObject.AddComponent<LoadSpineAnim>();
    }

    static void Chapters(Transform panels, Transform prefabs)
    {
        // One map sprite, one lock sprite and one outline colour for each of the five groups.
        chapter.GroupMapSprite = Sprs("chapterMap", 5);
        chapter.mapSpriteLock = Sprs("chapterLock", 5);
        chapter.outLineColor = new[] { Color.red, Color.green, Color.blue, Color.yellow, Color.cyan };
        chapter.leveChooseIcon = levelIcon;
        // UIChoiceManagerPanel controls the MapRoot object.
        Add<UIChoiceManagerPanel>("ChoiceManager", panels).controllTrans = Obj("MapRoot", panels).transform;

        // the prefab "PlayCanvas/MapPanel": chapters of 5 groups, cloned by ChapterManager as needed
        var mapPanel = Obj("MapPanel", prefabs);
        Btn("BtnClose", mapPanel.transform, () => ChapterManager.instance.ShowPanel(false));
        var c = Add<LevelChapter>("Chapter", Obj("Chapters", mapPanel.transform).transform, typeof(Image));
        c.titleWord = Add<Text>("Title", c.transform, typeof(Outline));
        c.chapterGroups = new Image[5];
        c.lockImages = new Image[5];
        // Group and lock images alternate as children: Group1, Lock1, Group2, and so on.
        for (int i = 0; i < 5; i++)
        {
            c.chapterGroups[i] = Img("Group" + (i + 1), c.transform);
            c.lockImages[i] = Img("Lock" + (i + 1), c.transform);
        }
        // Registered under the path that ChapterManager asks Host for.
        Host.RegisterPrefab("PlayCanvas/MapPanel", mapPanel);
    }
}
