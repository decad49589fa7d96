/*
 * Drives the game end to end through Play. Each test boots from empty PlayerPrefs and plays with
 * text commands ("swipe", "call", "click", "wait", "show", "quit"). It then checks the game's
 * singletons, the text the board prints and the saved PlayerPrefs keys. Several tests check a
 * state right after a command and again after a "wait", because effects such as letters opening or
 * a panel appearing play out over time. Some tests call the game directly, either invoking a
 * private method by reflection or filling WordTool's word lists and LevelManager's key list before
 * calling the code under test. Saved progress is checked by calling Scenes.Boot on the same prefs
 * file, without Play.Start's delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Playing a level and the rules it rests on: the word check and streak scoring, saved progress,
/// the level file, WordTool's letter rules, the crossword layout.
/// </summary>
public class PlayTests
{
    /// <summary>
    /// Expression-bodied, so each access reads the singleton anew and does not hold one captured
    /// earlier; reads after Scenes.Boot get whatever instance is set then.
    /// </summary>
    static LevelManager Lm => LevelManager.instance;
    static GameData Gd => GameData.instance;

    /// <summary>The board's words that are in play.</summary>
    static List<MyWord> Placed() => WordManager.instance.myWords.Where(w => w.gameObject.activeSelf).ToList();

    /// <summary>
    /// Returns the board's MyWord for that text; a null result means the word is not on the board,
    /// as for a found hidden word in SpellAWord.
    /// </summary>
    static MyWord Word(string w) => WordManager.instance.GetWordScriptByStr(w);

    /// <summary>
    /// A board letter counts as opened when its background object is active; the tests read open
    /// state only this way.
    /// </summary>
    static bool Open(MyChar c) => c.bgObj.activeSelf;

    /// <summary>The letters the board shows (what "show" prints above the wheel).</summary>
    static string Board() => string.Concat(Play.Do("show").Split('\n').Skip(1).TakeWhile(l => !l.StartsWith("Wheel")));

    /// <summary>
    /// Takes the "show" line that starts with "Wheel: " and drops that seven-character prefix,
    /// leaving the wheel's letters in their current order.
    /// </summary>
    static string Wheel() => Play.Do("show").Split('\n').First(l => l.StartsWith("Wheel: ")).Substring(7).Trim();

    /// <summary>
    /// Keeps only letters and sorts them, so spacing and order drop out: "T I N S E L" and "SILENT"
    /// both give "EILNST".
    /// </summary>
    static string Sorted(string s) => string.Concat(s.Where(char.IsLetter).OrderBy(c => c));

    /// <summary>
    /// Level numbers are zero-based, so PlayLevel(11) shows "12" in the level label; the one-second
    /// wait gives the level time to set up before the test reads it.
    /// </summary>
    static void PlayLevel(int n)
    {
        Play.Do("call LevelManager.PlayNow " + n);
        Play.Do("wait 1");
    }

    [Fact]
    public void LoadALevel()
    {
        Play.Start();
        PlayLevel(11);
        // Level 11's wheel holds TINSEL's letters, and its board starts with every cell closed:
        // printed as "_" with no capital letters.
        Assert.Equal("EILNST", Sorted(Wheel()));
        Assert.Equal("12", UIMenu.instance.txtLevel.text);
        Assert.NotEmpty(Lm.listHideWords);
        // Each shown word of the level is placed on the board, and nothing else is.
        Assert.Equal(Lm.listShowWords.OrderBy(w => w), Placed().Select(w => w.word).OrderBy(w => w));
        Assert.DoesNotMatch("[A-Z]", Board());
        Assert.Contains("_", Board());

        Play.Do("swipe TINSEL");
        Play.Do("quit");
        // Booting on the same prefs file, unlike Play.Start, keeps what "quit" saved.
        Scenes.Boot(Play.Prefs);
        Host.Run(3);
        Assert.Equal("12", UIMenu.instance.txtLevel.text);   // the saved level plays at start
        PlayLevel(11);
        // The saved word comes back as found: it leaves the shown-word list, its six letters are
        // open at once, and they are the only letters on the board.
        Assert.DoesNotContain("tinsel", Lm.listShowWords);
        Assert.All(Word("tinsel").charScripts.Take(6), c => Assert.True(Open(c)));
        Assert.Equal("EILNST", Sorted(Board()));
    }

    [Fact]
    public void SpellAWord()
    {
        Play.Start();
        PlayLevel(11);
        GameCtrl gc = GameCtrl.instance;
        MyWord tinsel = Word("tinsel");
        // Letters open one after another: right after the swipe the first of TINSEL's six is open
        // but the last is not, and a second later all are. Score 1 is the first streak step
        // (streak 0, plus 1).
        Play.Do("swipe TINSEL");
        Assert.True(Open(tinsel.charScripts[0]));
        Assert.False(Open(tinsel.charScripts[5]));
        Play.Do("wait 1");
        Assert.All(tinsel.charScripts.Take(6), c => Assert.True(Open(c)));
        Assert.Equal(1, gc.score);
        Assert.Equal("1", UIMenu.instance.txtScore.text);

        // A hidden word adds one bonus point and never appears on the board.
        string hidden = Lm.listHideWords[0];
        int bonus = Gd.HideWordsScore;
        Play.Do("swipe " + hidden);
        Assert.Equal(bonus + 1, Gd.HideWordsScore);
        Assert.True(Word(hidden) == null);
        // streak 2: "Good" praise, counted for the quests
        Assert.True(TipPanel.instance.obj.activeSelf);
        Assert.True(TipPanel.instance.accessTrans[1].GetChild(0).gameObject.activeSelf);
        Assert.Equal(1, Gd.GoodCombo);
        Assert.Equal(1, Gd.DailyGoodCombo);

        // Spelling a found word again moves the word from its rest position, plays the clip
        // checked by name and leaves the streak at 2; a second later the word is back in place.
        Vector3 rest = tinsel.transform.localPosition;
        Play.Do("swipe TINSEL");
        Assert.NotEqual(rest, tinsel.transform.localPosition);
        Assert.Equal("已经完成单词", SoundManager.instance.clipSource.lastPlayed.name);
        Assert.Equal(2, gc.scoreLevel);
        Play.Do("wait 1");
        Assert.Equal(rest, tinsel.transform.localPosition);

        // "LS" is no word of the level: the streak drops to 0 and a different clip plays.
        Play.Do("swipe LS");
        Assert.Equal(0, gc.scoreLevel);
        Assert.Equal("拼写错误", SoundManager.instance.clipSource.lastPlayed.name);
    }

    [Fact]
    public void FinishALevel()
    {
        Play.Start();
        // Level 1's three words score 1, 2 and 3 as the streak grows, because each shown word adds
        // the streak before it plus one; the total is 6. Six seconds later the finish panel is up
        // and the background music is muted.
        foreach (string w in new[] { "TEA", "EAT", "ATE" }) Play.Do("swipe " + w);
        Play.Do("wait 6");
        var finish = Play.Get<UILevelFinishPanel>();
        Assert.True(finish.gameObject.activeInHierarchy);
        Assert.Equal("LEVEL 1", finish.txtLevelNum.text);
        Assert.Equal(6, Gd.TotalScore);
        Assert.Equal("6", finish.txtScore.text);
        Assert.Equal(0, SoundManager.instance.bgSource.volume);

        // Going on restores the music with the "chapter" clip and saves progress; levelId and
        // maxRecordLevelId are zero-based, so 1 is level "2".
        Assert.StartsWith("clicked", Play.Do("click BtnNext"));
        Play.Do("wait 3");
        Assert.Equal("NOW", Sorted(Wheel()));
        Assert.Equal("2", UIMenu.instance.txtLevel.text);
        Assert.Equal(1, SoundManager.instance.bgSource.volume);
        Assert.Equal("chapter", SoundManager.instance.bgSource.clip.name);
        Assert.Equal(1, PlayerPrefs.GetInt("levelId"));
        Assert.Equal(1, PlayerPrefs.GetInt("maxRecordLevelId"));
        Assert.Equal(6, PlayerPrefs.GetInt("totalScore"));
    }

    [Fact]
    public void Shuffle()
    {
        Play.Start();
        string before = Wheel();
        // Each active wheel letter's position, rounded to whole units and sorted, so the result
        // names the set of slots whichever letter sits where.
        string Slots() => string.Join(" ", GameCtrl.instance.txtTouchs.Where(t => t.gameObject.activeSelf)
            .Select(t => ((int)Math.Round(t.transform.localPosition.x), (int)Math.Round(t.transform.localPosition.y)).ToString()).OrderBy(p => p));
        string slots = Slots();
        // The menu's shuffle changes the wheel's order but not its letters.
        Play.Do("call UIMenu.OnBtnRandomTouchCharPos");
        Play.Do("wait 0.7");
        Assert.NotEqual(before, Wheel());
        Assert.Equal(Sorted(before), Sorted(Wheel()));
        // Repeated shuffles must keep the same set of slots: if two letters landed in one slot,
        // that slot would repeat and another would go missing.
        for (int i = 0; i < 3; i++)
        {
            Play.Do("call GameCtrl.RandomTouchPos");
            Play.Do("wait 0.7");
            Assert.Equal(slots, Slots());   // each letter in a slot of its own
        }
    }

    [Fact]
    public void LetterTip()
    {
        Play.Start();
        MyWord w = Word(Lm.listShowWords[0]);
        // The one letter of another word on w's first cell; Single fails the test unless exactly
        // one such crossing exists.
        MyChar cross = Placed().Where(o => o != w).SelectMany(o => o.charScripts.Take(o.word.Length))
            .Single(c => c.pos.x == w.charScripts[0].pos.x && c.pos.y == w.charScripts[0].pos.y);
        // With one bulb the tip is free: the bulb is used and the 100 coins stay. It opens w's
        // first letter and so the crossing word's letter in that cell, but not w's second letter.
        Play.Do("call GameData.BulbTip 1");
        Play.Do("call UIMenu.OnBtnWordTip");
        Assert.Equal(0, Gd.BulbTip);
        Assert.Equal(100, Gd.Coin);
        Assert.True(Open(w.charScripts[0]) && Open(cross));
        Assert.False(Open(w.charScripts[1]));

        // Without a bulb the tip costs CurCost coins and opens the next letter.
        int cost = UIMenu.instance.btnWordTip.GetComponent<ItemBtnInfo>().CurCost;
        Play.Do("call UIMenu.OnBtnWordTip");
        Assert.Equal(100 - cost, Gd.Coin);
        Assert.True(Open(w.charScripts[1]));

        // With no coins the tip opens the shop and opens no letter.
        Play.Do("call GameData.Coin 0");
        Play.Do("call UIMenu.OnBtnWordTip");
        Play.Do("wait 0.5");
        Assert.True(Play.Get<UIShopPanel>().gameObject.activeInHierarchy);
        Assert.False(Open(w.charScripts[2]));

        // a board left by a longer level: each paid tip still opens a letter on it
        PlayLevel(11);
        PlayLevel(0);
        Play.Do("call GameData.Coin 500");
        // Five tips from 500 coins: exactly five letters show, each costing the same price as
        // before.
        for (int i = 0; i < 5; i++) Play.Do("call UIMenu.OnBtnWordTip");
        Assert.Equal(5, Board().Count(char.IsLetter));
        Assert.Equal(500 - 5 * cost, Gd.Coin);
    }

    [Fact]
    public void ChooseTip()
    {
        Play.Start();
        // The free choose tip marks each letter of the first shown word with "*" on the board and
        // keeps the coins.
        Play.Do("call GameData.ChooseTip 1");
        Play.Do("call ChoosePanel.ShowPanel true");
        Assert.Equal(0, Gd.ChooseTip);
        Assert.Equal(100, Gd.Coin);
        Assert.Equal(Lm.listShowWords[0].Length, Board().Count(c => c == '*'));

        // Later uses cost CurCost coins; with none left the shop opens and the coins stay at 0.
        int cost = UIMenu.instance.btnChooseTip.GetComponent<ItemBtnInfo>().CurCost;
        Play.Do("call ChoosePanel.ShowPanel true");
        Assert.Equal(100 - cost, Gd.Coin);

        Play.Do("call GameData.Coin 0");
        Play.Do("call ChoosePanel.ShowPanel true");
        Play.Do("wait 0.5");
        Assert.Equal(0, Gd.Coin);
        Assert.True(Play.Get<UIShopPanel>().gameObject.activeInHierarchy);

        PlayLevel(1);   // the light stays with the level that paid for it
        Assert.DoesNotContain("*", Board());
    }

    [Fact]
    public void HiddenWordBonus()
    {
        Play.Start();
        PlayLevel(11);
        // Starting at 9 of 10, one hidden word fills the meter. The reward panel is not up at once
        // but appears after a second, showing "Rate: 10／10".
        Play.Do("call GameData.HideWordsScore 9");
        Play.Do("swipe " + Lm.listHideWords[0]);
        var panel = Play.Get<UIHideWordsRewardPanel>();
        Assert.False(panel.gameObject.activeSelf);
        Play.Do("wait 1");
        Assert.True(panel.gameObject.activeInHierarchy);
        Assert.Contains("Rate: 10／10", Play.Do("show HideWordsReward"));

        int coins = Gd.Coin;
        // Collecting gives 15 coins, resets the meter to 0 and raises the saved limit to 20.
        Assert.StartsWith("clicked", Play.Do("click HideWordsReward/BtnGetReward"));
        Play.Do("wait 3");
        Assert.Equal(coins + 15, Gd.Coin);
        Assert.Equal(0, Gd.HideWordsScore);
        Assert.Equal(20, PlayerPrefs.GetInt("hideWordsRewardLimit"));

        Play.Do("swipe TINSEL");
        Play.Do("quit");
        Scenes.Boot(Play.Prefs);
        Host.Run(3);
        Assert.Equal(0, Gd.HideWordsScore);   // the resumed level's shown word is no bonus word
    }

    [Fact]
    public void SpecialWord()
    {
        Play.Start();
        SpecialMode sm = SpecialMode.instance;
        // The special word is one of the shown words; one marker per letter is active, each placed
        // on its letter.
        MyWord w = sm.specialModeWord;
        Assert.Contains(w.word, Lm.listShowWords);
        Assert.Equal(w.word.Length, sm.listSpecialObj1.Count(p => p.gameObject.activeSelf));
        for (int i = 0; i < w.word.Length; i++)
            Assert.Equal(w.charScripts[i].transform.position, sm.listSpecialObj1[i].position);

        int bonus = Gd.HideWordsScore;
        // Spelling it also counts one bonus point; two seconds later the markers are hidden and
        // the special word is cleared.
        Play.Do("swipe " + w.word);
        Assert.Equal(bonus + 1, Gd.HideWordsScore);
        Play.Do("wait 2");
        Assert.DoesNotContain(sm.listSpecialObj1, p => p.gameObject.activeSelf);
        Assert.True(sm.specialModeWord == null);
    }

    [Fact]
    public void GameCtrl_WordCheckAndStreakScoring()
    {
        Play.Start();
        PlayLevel(11);
        GameCtrl gc = GameCtrl.instance;
        // CheckTouchWord is private, so it is reached by reflection. Its codes: 1 for an unfound
        // shown word, 11 for an unfound hidden word, -1 for letters that make no word of the
        // level; after finding, 2 and 12. Lowercase "tinsel" then matches the word found as
        // "TINSEL".
        MethodInfo check = typeof(GameCtrl).GetMethod("CheckTouchWord", BindingFlags.NonPublic | BindingFlags.Instance);
        int Code(string w) => (int)check.Invoke(gc, new object[] { w });
        string hidden = Lm.listHideWords[0];
        Assert.Equal(1, Code("TINSEL"));
        Assert.Equal(11, Code(hidden));
        Assert.Equal(-1, Code("nets"));

        Play.Do("swipe TINSEL");        // a shown word: streak + 1
        Assert.Equal(1, gc.score);
        Play.Do("swipe " + hidden);     // a hidden word: the streak only
        Assert.Equal(2, gc.score);
        Assert.Equal(2, Code("tinsel"));
        Assert.Equal(12, Code(hidden));
        Play.Do("swipe " + hidden);     // found before: nothing
        Play.Do("swipe S");             // one letter keeps the streak
        Assert.Equal(2, gc.scoreLevel);
        Play.Do("swipe SILENT");
        // The streak is 2 before SILENT, so it adds 3: 2 + 3 = 5, and the streak becomes 3.
        Assert.Equal(5, gc.score);
        Assert.Equal(3, gc.scoreLevel);

        PlayLevel(0);                   // below the max level a word scores nothing
        Play.Do("swipe TEA");
        Assert.Equal(0, gc.score);
        // The streak still moves to 1.
        Assert.Equal(1, gc.scoreLevel);
    }

    [Fact]
    public void LevelManager_SavedProgress()
    {
        Play.Start();
        // The saved string holds the level's key first, "tea" for level 0, then the found words in
        // order.
        Play.Do("swipe TEA");
        Play.Do("swipe EAT");
        Assert.Equal("tea,tea,eat", PlayerPrefs.GetString("curLevelFinishWordsStr"));

        // another key's progress is ignored
        PlayerPrefs.SetString("curLevelFinishWordsStr", "own,eat");
        // ResetCurLevel reloads level 0 from that string; "own" is not level 0's key, so no word
        // counts as found and all three stay shown.
        Play.Do("call LevelManager.ResetCurLevel 0");
        Assert.Empty(Lm.listFinishWords);
        Assert.Equal(3, Lm.listShowWords.Count);

        // empty entries are skipped
        PlayerPrefs.SetString("curLevelFinishWordsStr", "tea,,ate,");
        // With the blanks skipped, "tea" is the key and "ate" the one found word; its letters open
        // and the rest stay shown in the order eat, tea.
        Play.Do("call LevelManager.ResetCurLevel 0");
        Assert.Equal(new[] { "ate" }, Lm.listFinishWords);
        Assert.Equal(new[] { "eat", "tea" }, Lm.listShowWords);
        Assert.All(Word("ate").charScripts.Take(3), c => Assert.True(Open(c)));
    }

    [Fact]
    public void LevelManager_LevelFile()
    {
        Play.Start();
        // Each line of the level file reads "LevelWords<n>,key,word,word,...", with the level
        // number right after the prefix.
        string[] lines = Lm.ReadTxt().Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
        Assert.NotEmpty(lines);
        var list = new List<string>();
        string key = null;
        foreach (string line in lines)
        {
            string[] f = line.Split(',');
            int n = int.Parse(f[0].Substring("LevelWords".Length));
            // LoadLevelWord yields the line's key, which is also the level's entry in
            // listAllLevelChars, and its words in order with blanks and repeats removed.
            Lm.LoadLevelWord(n, ref list, ref key);
            Assert.Equal(f[1], key);
            Assert.Equal(Lm.listAllLevelChars[n], key);
            Assert.Equal(f.Skip(2).Where(w => w != "").Distinct(), list);
        }
        // For a level past the file's end the word list comes back empty and key still equals the
        // last line's key.
        Lm.LoadLevelWord(lines.Length + 100, ref list, ref key);
        Assert.Empty(list);
        Assert.Equal(lines[^1].Split(',')[1], key);

        // in order, skipping the recently drawn ones and wrapping round; 19 are remembered
        List<string> all = Lm.listAllLevelChars;
        Lm.listGotWords.Clear();
        // Traced with nothing remembered: an index past the end gives the last key. The last key's
        // own index then gives all[0], since the last key was just drawn, and index 0 gives
        // all[1], since all[0] was.
        Assert.Equal(all[^1], Lm.GetLevelKeyWord(all.Count + 5));
        Assert.Equal(all[0], Lm.GetLevelKeyWord(all.Count - 1));
        Assert.Equal(all[1], Lm.GetLevelKeyWord(0));
        // Twenty more draws leave 19 remembered keys, all different.
        for (int i = 0; i < 20; i++) Lm.GetLevelKeyWord(i);
        Assert.Equal(19, Lm.listGotWords.Count);
        Assert.Equal(19, Lm.listGotWords.Distinct().Count());

        // a level without saved words takes its own key and builds its words from the word lists
        WordTool wt = WordTool.instance;
        // These words join the length lists, and listLevelWord gets one group of them; listLetter5
        // gets none.
        wt.listLetter3.AddRange(new[] { "top", "pot", "opt" });
        wt.listLetter4.AddRange(new[] { "stop", "pots", "spot" });
        wt.listLetter6.AddRange("planet platen palter plater parent entrap arpent rental antler learnt".Split());
        wt.listLetter7.AddRange(new[] { "planter", "replant" });
        wt.listLetter8.AddRange(new[] { "parental", "paternal", "prenatal" });
        wt.listLevelWord.Add(new List<List<string>> { wt.listLetter3, wt.listLetter4, wt.listLetter5, wt.listLetter6, wt.listLetter7, wt.listLetter8 });
        // "tops" lands at index 20, so level 20 takes it as key and builds six shown words from
        // the lists.
        all.Add("tops");
        Lm.listGotWords.Clear();
        Play.Do("call LevelManager.ResetCurLevel 20");
        Assert.Equal(("tops", 6), (GameCtrl.instance.levelTouchChars, Lm.listShowWords.Count));
        // With "tops" at 20, the "zzz" keys fill 21 to 99 and the "zq" keys 100 to 119, so
        // "parental" lands at 120.
        all.AddRange(Enumerable.Repeat("zzz", 79));
        all.AddRange(Enumerable.Range(0, 20).Select(i => "zq" + (char)('a' + i)));   // keys 100 to 119 give no words
        all.Add("parental");
        // Level 100 needs 12 words and keys 100 to 119 give none, so the search reaches
        // "parental". Its letters spell 15 listed words: the ten six-letter, two seven-letter and
        // three eight-letter ones added above.
        Play.Do("call LevelManager.ResetCurLevel 100");   // needs 12 words
        Assert.Equal(("parental", 15), (GameCtrl.instance.levelTouchChars, Lm.listAllSimilarWords.Count));
        all.Remove("parental");
        Play.Do("call LevelManager.ResetCurLevel 101");   // no key gives 12: one pass, then a key that makes a level
        // The level keeps its number, 101, and still has more than one shown word.
        Assert.Equal((101, true), (GameData.instance.LevelId, Lm.listShowWords.Count > 1));
    }

    [Fact]
    public void WordTool_LetterRules()
    {
        Play.Start();
        WordTool wt = WordTool.instance;
        // Only words spellable from the target's letters, each letter used no more often than
        // there, are kept, in their order. "lets" has each letter once, while "eel", "tell",
        // "sells" and "tat" each need one letter twice.
        Assert.Equal(new[] { "let", "set", "lest" },
            wt.GetRealSimilarWords(new List<string> { "eel", "let", "tell", "set", "lest", "sells", "tat" }, "lets"));
        // no target: CurWord "tea"
        Assert.Equal(new[] { "eat" }, wt.GetRealSimilarWords(new List<string> { "tee", "eat" }));

        // The wheel holds enough of each letter for the shown word that needs most of it. For
        // teat, tete and eat that is two t, two e and one a, the five of "teate"; level 0 gives
        // "tea".
        Assert.Equal("tea", wt.GetTouchChars());
        Lm.listShowWords = new List<string> { "teat", "tete", "eat" };
        Assert.Equal("teate", wt.GetTouchChars());

        // a key needs two more words of its letters; an anagram of a chosen key is skipped
        wt.listLetter4.AddRange(new[] { "stop", "pots", "tops", "spot", "lake", "leak", "kale", "moon" });
        wt.listGameLetters.AddRange(new[] { wt.listLetter3, wt.listLetter4, wt.listLetter5, wt.listLetter6, wt.listLetter7, wt.listLetter8 });
        // stop qualifies through pots, tops and spot, lake through leak and kale; moon has no
        // partner.
        Assert.Equal(new[] { "stop", "lake" }, wt.GetAllLevelChars());
        // 8 letters: no longer list to read
        wt.listLetter8.AddRange(new[] { "parental", "paternal", "prenatal" });
        // parental qualifies through paternal and prenatal.
        Assert.Equal(new[] { "stop", "lake", "parental" }, wt.GetAllLevelChars());
        wt.listLevelWord.Add(wt.listGameLetters);
        Assert.Equal(3, wt.GetAllSimilarWords1("parental").Count);
    }

    [Fact]
    public void WordManager_CrosswordLayout()
    {
        Play.Start();
        int levels = Lm.ReadTxt().Split("\r\n", StringSplitOptions.RemoveEmptyEntries).Length;
        for (int n = 0; n < levels; n++)
        {
            Play.Do("call LevelManager.ResetCurLevel " + n);
            List<MyWord> words = Placed();
            Assert.Equal(Lm.listShowWords.OrderBy(w => w), words.Select(w => w.word).OrderBy(w => w));
            var cells = new Dictionary<(int, int), char>();
            var runs = new HashSet<(int, int, bool)>();   // a cell with the next one along a word
            foreach (MyWord w in words)
            {
                // Horizontal words run toward +x and vertical ones toward −y, one cell per letter.
                int dx = w.isHorizontal ? 1 : 0, dy = w.isHorizontal ? 0 : -1;
                CharPosition p0 = w.charScripts[0].pos;
                for (int i = 0; i < w.word.Length; i++)
                {
                    MyChar c = w.charScripts[i];
                    Assert.Equal((p0.x + dx * i, p0.y + dy * i), (c.pos.x, c.pos.y));
                    // Each cell shows its letter in upper case and sits at its grid position times
                    // cellWidth.
                    Assert.Equal(char.ToUpper(w.word[i]).ToString(), c.txtChar.text);
                    Assert.Equal(new Vector3(c.pos.x, c.pos.y) * WordManager.instance.cellWidth, c.transform.localPosition);
                    // Two words may share a cell only where they have the same letter there.
                    if (cells.TryGetValue((c.pos.x, c.pos.y), out char had)) Assert.Equal(had, w.word[i]);
                    cells[(c.pos.x, c.pos.y)] = w.word[i];
                    // Each step inside a word is recorded once as (start cell, direction); a
                    // second word claiming the same step would overlap or continue the first.
                    if (i > 0) Assert.True(runs.Add((c.pos.x - dx, c.pos.y - dy, w.isHorizontal)), "level " + n + ": two words run together");
                }
            }
            // any two neighbouring letters belong to one word running that way
            foreach (var (x, y) in cells.Keys)
            {
                // Any filled cell with a filled right or lower neighbour must be joined to it by a
                // word, so no stray letters touch and form an unlisted word.
                if (cells.ContainsKey((x + 1, y))) Assert.Contains((x, y, true), runs);
                if (cells.ContainsKey((x, y - 1))) Assert.Contains((x, y, false), runs);
            }
        }
    }
}
