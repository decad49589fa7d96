/*
 * Builds word lists bucketed by length, 3 to 8 letters, from text or JSON resources, and answers
 * word-game queries against them. Similar words are found in two passes.
 * GetAWordSimilarWordsByLetter keeps candidates whose every letter occurs in the source word.
 * GetRealSimilarWords then drops candidates that need more copies of a repeated letter than the
 * target holds. GetAllLevelChars samples each length list and keeps words with at least three such
 * matches. The class also reveals hint letters, shuffles the touch letters and builds the current
 * level's letter pool from LevelManager state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WordTool : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts reach the WordTool that woke last.
    /// </summary>
    public static WordTool instance;

    /// <summary>
    /// Target sample sizes, indexed by a list's position in listGameLetters.
    /// AddALetterSimilarWordsToLevelChars divides a list's size by its entry to get a sampling
    /// step, so a larger entry keeps more words.
    /// </summary>
    private List<int> listWordLimit = new List<int>()
    {
        0,
        50,
        120, 
        510, 
        600, 
        500, 
        500, 
        500
    };
    /// <summary>
    /// Cleared for 0.6 s after each shuffle by DelayCanRandomPos, so RandomTouchCharPos ignores
    /// calls while the letters are moving.
    /// </summary>
    public bool isCanRandomPos = true;

    /// <summary>
    /// Shared length buckets that every loader appends to, so words from several files or loaders
    /// build up in one list per length.
    /// </summary>
    public List<string> listLetter3 = new List<string>();
    public List<string> listLetter4 = new List<string>();
    public List<string> listLetter5 = new List<string>();
    public List<string> listLetter6 = new List<string>();
    public List<string> listLetter7 = new List<string>();
    public List<string> listLetter8 = new List<string>();

    /// <summary>
    /// The six length lists in 3-to-8 order, so index n holds words of n + 3 letters.
    /// GetAllSimilarWords and listWordLimit both rely on this order.
    /// </summary>
    public List<List<string>> listGameLetters = new List<List<string>>();

    /// <summary>
    /// One six-list set per file read by LoadTextWordList, in the same order as listGameLetters.
    /// The first set comes from word_list_5 and the last from word_list_0.
    /// </summary>
    public List<List<List<string>>> listLevelWord = new List<List<List<string>>>();

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // The extra word files are loaded only when the recorded level id is above 1300.
        if(GameData.instance.MaxRecordLevelId >1300)
        {
            StartCoroutine(LoadTextWordList());
        }
    }

    #region

    /// <summary>
    /// Returns lowercased picks from each length list in turn, shortest first. A word whose sorted
    /// letters match an earlier pick of the same length is skipped; the stored lowercase pick is
    /// compared with the word as loaded.
    /// </summary>
    public List<string> GetAllLevelChars()
    {
        List<string> listLevelChars = new List<string>();

        AddALetterSimilarWordsToLevelChars(listLetter3,listLevelChars);
        
        AddALetterSimilarWordsToLevelChars(listLetter4, listLevelChars);

        AddALetterSimilarWordsToLevelChars(listLetter5, listLevelChars);

        AddALetterSimilarWordsToLevelChars(listLetter6, listLevelChars);

        AddALetterSimilarWordsToLevelChars(listLetter7, listLevelChars);

        AddALetterSimilarWordsToLevelChars(listLetter8, listLevelChars);

        print("all level chars num: " + listLevelChars.Count);

        return listLevelChars;
    }

    private void AddALetterSimilarWordsToLevelChars(List<string> curListLetter,List<string> listLevelChars)
    {
        // The step is list size divided by the listWordLimit entry, rounded down. For example,
        // 1200 four-letter words at index 1 (limit 50) give step 24, so indices 0, 24, 48 and so
        // on are visited, about 50 candidates.
        int step = (int) (curListLetter.Count * 1f / listWordLimit[listGameLetters.IndexOf(curListLetter)]);
        
        // A list smaller than its target would give step 0 and the loop would never advance, so
        // the step is clamped to 1 and every word is visited.
        step = step < 1 ? 1 : step;
        for (int i = 0; i < curListLetter.Count;)
        {
            List<string> listSimilar = GetAllSimilarWords(curListLetter[i]);
            listSimilar = GetRealSimilarWords(listSimilar,curListLetter[i]);

            // The word passes both filters against itself from its own length list, so it counts
            // as one of the three matches.
            if (listSimilar.Count >= 3)
            {
                bool isAdded = false;
                for (int j = 0; j < listLevelChars.Count; j++)
                {
                    if (listLevelChars[j].Length != curListLetter[i].Length)
                    {
                        continue;
                    }

                    if (IsSimilarWordAtSameLength(listLevelChars[j], curListLetter[i]))
                    {
                        isAdded = true;
                        break;
                    }
                }

                if (!isAdded)
                {
                    listLevelChars.Add(curListLetter[i].ToLower());
                }
            }

            i += step;
        }
    }

    /// <summary>
    /// True when both words have the same letters with the same counts; for example 'tea' and 'eat'
    /// both sort to 'aet'. The test is case-sensitive, and words of different lengths return false
    /// at once.
    /// </summary>
    private bool IsSimilarWordAtSameLength(string word1,string word2)
    {
        bool isSimilar = true;
        if (word1.Length != word2.Length)
        {
            return false;
        }

        List<char> listWord1Char = new List<char>(word1.ToCharArray());
        listWord1Char.Sort();

        List<char> listWord2Char = new List<char>(word2.ToCharArray());
        listWord2Char.Sort();


        for (int i = 0; i < listWord1Char.Count; i++)
        {
            if (listWord1Char[i] != listWord2Char[i])
            {
                isSimilar = false;
                break;
            }
        }


        return isSimilar;
    }

    /// <summary>
    /// Keeps each word whose letters all appear in oriStr, ignoring how many times. For oriStr
    /// 'tale', 'tell' passes although it needs two l's; GetRealSimilarWords removes such cases
    /// later.
    /// </summary>
    private List<string> GetAWordSimilarWordsByLetter(string oriStr,List<string> words)
    {
        List<string> listSimilarWords = new List<string>();

        for (int s = 0; s < words.Count; s++)
        {
            bool isSimilar = true;
            for (int k = 0; k < words[s].Length; k++)
            {
                if (!oriStr.Contains(words[s][k].ToString()))
                {
                    isSimilar = false;
                    break;
                }
            }

            if (isSimilar)
            {
                listSimilarWords.Add(words[s]);
            }
        }

        return listSimilarWords;
    }

    /// <summary>
    /// Gathers candidates from the lists of oriStr.Length - 2 through oriStr.Length + 1 letters,
    /// limited to 3 to 8. interval is the index of the list one letter longer, and interval - 1
    /// down to interval - 3 reach the shorter lists. For a 5-letter word these are the 3-, 4-, 5-
    /// and 6-letter lists; for a 3-letter word, only the 3- and 4-letter lists.
    /// </summary>
    public List<string> GetAllSimilarWords(string oriStr)
    {
        List<string> listSimilarWords = new List<string>();
        int interval = oriStr.Length - 2; //与关卡词库的字母索引的间隔
        List<string> curListLetter = null; //关卡词库中与当前词的长度相同的字母列表
        
        if (interval < listGameLetters.Count)
        {
            curListLetter = listGameLetters[interval];
        }

        if (interval - 3 >= 0)
        {
            listSimilarWords.AddRange(GetAWordSimilarWordsByLetter(oriStr, listGameLetters[interval - 3]));
        }

        if (interval - 2 >= 0)
        {
            listSimilarWords.AddRange(GetAWordSimilarWordsByLetter(oriStr, listGameLetters[interval - 2]));
        }

        if (interval - 1 >= 0)
        {
            listSimilarWords.AddRange(GetAWordSimilarWordsByLetter(oriStr, listGameLetters[interval - 1]));
        }


        // An 8-letter word has no longer list, so curListLetter stays null and is skipped.
        if (curListLetter != null)
        {
            listSimilarWords.AddRange(GetAWordSimilarWordsByLetter(oriStr, curListLetter));
        }
        return listSimilarWords;
    }

    /// <summary>
    /// Same search as GetAllSimilarWords, repeated over every per-file set in listLevelWord. A word
    /// found in several files appears once per file in the result.
    /// </summary>
    public List<string> GetAllSimilarWords1(string oriStr)
    {
        List<string> listSimilarWords = new List<string>();
        int interval = oriStr.Length - 2; //与关卡词库的字母索引的间隔

        for (int i = 0;i<listLevelWord.Count;i++)
        {
            List<string> curListLetter = null; //关卡词库中与当前词的长度相同的字母列表
            if (interval < listLevelWord[i].Count)
            {
                curListLetter = listLevelWord[i][interval];
            }

            if (interval - 3 >= 0)
            {
                listSimilarWords.AddRange(GetAWordSimilarWordsByLetter(oriStr, listLevelWord[i][interval - 3]));
            }

            if (interval - 2 >= 0)
            {
                listSimilarWords.AddRange(GetAWordSimilarWordsByLetter(oriStr, listLevelWord[i][interval - 2]));
            }

            if (interval - 1 >= 0)
            {
                listSimilarWords.AddRange(GetAWordSimilarWordsByLetter(oriStr, listLevelWord[i][interval - 1]));
            }

            if (curListLetter != null)
            {
                listSimilarWords.AddRange(GetAWordSimilarWordsByLetter(oriStr, curListLetter));
            }
        }
      
        return listSimilarWords;
    }

    /// <summary>
    /// Returns a copy of the candidates without those that use some letter more times than tarWord
    /// contains it; LevelManager's CurWord is used when tarWord is null. Letters used once are not
    /// checked again, because the letter filter already required them. For target 'letter' (l 1, e
    /// 2, t 2, r 1), 'tee' stays and 'tell' goes, because it needs two l's.
    /// </summary>
    public List<string> GetRealSimilarWords(List<string> listSimilarWords,string tarWord = null)
    {
        List<string> ret = new List<string>(listSimilarWords);
        // Built on the first repeated letter and reused for every later candidate, since the
        // target stays the same for the whole call.
        Dictionary<char, int> dicLevelChar = null;
        for (int i = 0; i < listSimilarWords.Count; i++)
        {
            for (int j = 0; j < listSimilarWords[i].Length; j++)
            {
                //记录某字母含有的数目
                int num = 0;
                int index = 0;

                char charTemp = listSimilarWords[i][j];
                // Counts every occurrence of charTemp by searching again from one past the last
                // hit. In 'letter', 't' is found at 2 and 3, giving num 2.
                while ((index = listSimilarWords[i].IndexOf(charTemp, index)) >= 0)
                {
                    num++;

                    if (index == listSimilarWords[i].Length - 1)
                    {
                        break;
                    }
                    index += 1;
                }

                //如果该字母含有的数量大于等于2
                if (num >= 2)
                {
                    //记录关卡字母字典
                    if (dicLevelChar == null)
                    {
                        dicLevelChar = GetLevelCharCountDic(tarWord);
                    }

                    //如果关卡词库中有这个字母，并且数量大于等于此相似词含有的该字母的数量，则该次相似词可加入列表
                    if (dicLevelChar.ContainsKey(charTemp) && dicLevelChar[charTemp] >= num)
                    {
                        continue;
                    }
                    else
                    {
                        // Removes by value from the copy, so the loop over the original list is
                        // not disturbed.
                        ret.Remove(listSimilarWords[i]);
                    }
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Reveals one hidden letter in the first shown word, from _index on, that still has one, and
    /// returns its Text. Returns null when the player cannot pay (after opening the shop), when no
    /// words are shown, or when every word from _index on is fully revealed.
    /// </summary>
    public UnityEngine.UI.Text WordTip(int _index = 0)
    {
        UnityEngine.UI.Text txt = null;

        // Blocked only when no bulb tip is left and the coins are below the button's current cost;
        // either resource alone allows the tip.
        if (GameData.instance.BulbTip<=0 && GameData.instance.Coin < UIMenu.instance.btnWordTip.GetComponent<ItemBtnInfo>().CurCost)
        {
            UISetManagerPanel.instance.OpenPanel(PanelName.PN_SHOP, true);
            return txt;
        }

        if (LevelManager.instance.listShowWords.Count<0)
        {
            return txt;
        }

        if (LevelManager.instance.listShowWords.Count == 0)
        {
            return txt;
        }

        
        MyWord word = WordManager.instance.GetWordScriptByStr( LevelManager.instance.listShowWords[_index]);

        bool isAllOpen = true;

        for (int i = 0; i < word.charScripts.Length; i++)
        {
            // A letter counts as hidden while its text is fully transparent.
            if (word.charScripts[i].txtChar.color.a == 0)
            {
                isAllOpen = false;
            }
        }
        if(isAllOpen)
        {
            _index += 1;
            if (_index >= LevelManager.instance.listShowWords.Count)
            {
                return txt;
            }
            // Moves on to the next shown word. Each call repeats the cost check, but only the call
            // that reveals a letter charges.
            txt = WordTip(_index);
        }
        else
        {
            for (int i = 0; i < word.charScripts.Length; i++)
            {
                if (word.charScripts[i].txtChar.color.a == 0)
                {
                    // Charges right before revealing the letter, and the break limits each tip to
                    // one letter.
                    UIMenu.instance.btnWordTip.GetComponent<ItemBtnInfo>().DeductMoney();

                    word.charScripts[i].txtChar.DOFade(1, 1);
                    word.charScripts[i].FinishCharFast();
                    word.charScripts[i].FinishChar();
                    WordManager.instance.ShowAllCombineCharByPos_1(word.charScripts[i].pos);
                    txt = word.charScripts[i].txtChar;

                    break;
                }
            }
        }

        return txt;
    }

    /// <summary>
    /// Moves the first CurWord.Length touch letters into a random order of the slots they now hold,
    /// each over 0.5 s, then blocks shuffling for 0.6 s.
    /// </summary>
    public void RandomTouchCharPos()
    {
        if (!isCanRandomPos)
        {
            return;
        }
        List<Text> listTouchPos = new List<Text>();

        for (int i = 0; i < LevelManager.instance.CurWord.Length; i++)
        {
            listTouchPos.Add(GameCtrl.instance.txtTouchs[LevelManager.instance.CurWord.Length - 1 - i]);
        }

        int count = listTouchPos.Count;
        for (int i = 0; i < count; i++)
        {
            // Each slot is drawn and removed once, so no two letters are sent to the same
            // position.
            Text temp = listTouchPos[UnityEngine.Random.Range(0, listTouchPos.Count)];
            listTouchPos.Remove(temp);
            GameCtrl.instance.txtTouchs[i].transform.DOLocalMove(temp.transform.localPosition, 0.5f);
        }


        StartCoroutine("DelayCanRandomPos");
    }
    public void RandomTouchCharPos1()
    {
    }

    /// <summary>
    /// Holds the lock 0.1 s longer than the 0.5 s move, so the next shuffle reads settled
    /// positions.
    /// </summary>
    IEnumerator DelayCanRandomPos()
    {
        isCanRandomPos = false; 
        yield return new WaitForSeconds(0.6f);
        isCanRandomPos = true;
    }

    /// <summary>
    /// Returns CurWord's letters plus extra copies of any letter that a shown word repeats more
    /// often than CurWord does. For example, with CurWord 'tale' and shown word 'tell', l is needed
    /// twice but present once, so one l is appended, giving 'talel'.
    /// </summary>
    public string GetTouchChars()
    {

        List<string> listLevelWordWords = LevelManager.instance.listShowWords;
        StringBuilder sbWord = new StringBuilder(LevelManager.instance.CurWord);

        //获取关卡词的字母信息 字母——个数
        Dictionary<char, int> dictionaryLevelWordChar = null;

        for (int i = 0; i < listLevelWordWords.Count; i++)
        {
            for (int j = 0; j < listLevelWordWords[i].Length; j++)
            {
                //记录某字母含有的数目
                int num = 0;
                int index = 0;
                char charTemp = listLevelWordWords[i][j];

                while ((index = listLevelWordWords[i].IndexOf(charTemp, index)) >= 0)
                {
                    num++;
                    if (index == listLevelWordWords[i].Length - 1)
                    {
                        break;
                    }
                    index += 1;
                }

                //如果该字母含有的数量大于等于2
                if (num >= 2)
                {
                    // Starts from CurWord's letter counts and is raised as letters are appended,
                    // so a later word needing the same repeat adds only what is still missing.
                    if (dictionaryLevelWordChar == null)
                    {
                        dictionaryLevelWordChar = GetLevelCharCountDic();
                    }
                    //只添加一个字母； 如果已经添加的字母已经等于 找到的相同字母的个数
                    if (dictionaryLevelWordChar[charTemp] >= num)
                    {
                        continue;
                    }

                    //添加这个字母差额的个数(已添加的相同字母的个数不足的部分 个数)
                    int addNum = num - dictionaryLevelWordChar[charTemp];
                    for (int k = 0; k < addNum; k++)
                    {
                        //添加相同字母
                        sbWord.Append(charTemp);
                    }

                    //更新字母字典(刚更新的字母加进字典)
                    dictionaryLevelWordChar[charTemp] = num;
                }
            }

        }
        // Diagnostic only: when the pool ends up longer than the last shown word, every shown word
        // is printed.
        if (sbWord.ToString().Length > listLevelWordWords[listLevelWordWords.Count - 1].Length)
        {
            for (int i = 0; i < listLevelWordWords.Count; i++)
            {
                print("-" + listLevelWordWords[i]);
            }
        }
        return sbWord.ToString();
    }

    /// <summary>
    /// Maps each distinct letter of levelWord, or of CurWord when levelWord is null, to its count;
    /// 'letter' gives l 1, e 2, t 2, r 1.
    /// </summary>
    private Dictionary<char, int> GetLevelCharCountDic(string levelWord = null)
    {
        string curLevelWord = null;
        if (levelWord == null)
        {
            curLevelWord = LevelManager.instance.CurWord;
        }
        else
        {
            curLevelWord = levelWord;
        }
        Dictionary<char,int> ret = new Dictionary<char, int>();

        for (int i = 0; i < curLevelWord.Length; i++)
        {
            //记录某字母含有的数目
            int num = 0;
            int index = 0;
            char charTemp = curLevelWord[i];

            // A letter already counted at an earlier position is skipped, so each key is added
            // once and Add never meets a duplicate.
            if (ret.ContainsKey(charTemp))
            {
                continue;
            }
            while ((index = curLevelWord.IndexOf(charTemp, index)) >= 0)
            {
                num++;
                if (index == curLevelWord.Length - 1)
                {
                    break;
                }
                index += 1;
            }
            ret.Add(charTemp,num);
        }
        return ret;
    }

    #endregion

    /// <summary>
    /// Loads the 'words' resource, one word per CRLF line, and buckets words of 3 to 8 letters into
    /// the shared lists; other lengths are dropped.
    /// </summary>
    IEnumerator LoadJsonTest()
    {
        TextAsset m_TextAsset = Resources.Load<TextAsset>("words");
        string temper = m_TextAsset.text;
        string[] temp = temper.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        // Yielding a plain object makes Unity resume the coroutine on the next frame, so splitting
        // and bucketing fall in separate frames.
        yield return temp;
        if (temp.Length > 0)
        {
            for (int i = 0; i < temp.Length; i++)
            {
                if (temp[i].Length == 3)
                {
                    listLetter3.Add(temp[i]);
                }
                if (temp[i].Length == 4)
                {
                    listLetter4.Add(temp[i]);
                }
                if (temp[i].Length == 5)
                {
                    listLetter5.Add(temp[i]);
                }
                if (temp[i].Length == 6)
                {
                    listLetter6.Add(temp[i]);
                }
                if (temp[i].Length == 7)
                {
                    listLetter7.Add(temp[i]);
                }
                if (temp[i].Length == 8)
                {
                    listLetter8.Add(temp[i]);
                }
            }
            // Added in 3-to-8 order, which gives listGameLetters index n = word length - 3.
            listGameLetters.Add(listLetter3);
            listGameLetters.Add(listLetter4);
            listGameLetters.Add(listLetter5);
            listGameLetters.Add(listLetter6);
            listGameLetters.Add(listLetter7);
            listGameLetters.Add(listLetter8);
            Debug.Log("此处已禁用");

        }
    }

    /// <summary>
    /// Reads Word/word_list_5 down to word_list_0, one frame per file. Each usable word goes into
    /// the shared length lists and into that file's six-list set in listLevelWord.
    /// </summary>
    IEnumerator LoadTextWordList()
    {
        for (int i = 5; i >= 0;)
        {
            string path = "Word/word_list_" + i;
            TextAsset m_TextAsset = Resources.Load<TextAsset>(path);
            string temper = m_TextAsset.text;
            string[] temp = temper.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            yield return temp;

            List<string> tempListLetter3 = new List<string>();
            List<string> tempListLetter4 = new List<string>();
            List<string> tempListLetter5 = new List<string>();
            List<string> tempListLetter6 = new List<string>();
            List<string> tempListLetter7 = new List<string>();
            List<string> tempListLetter8 = new List<string>();
            List<List<string>> tempListGameLetters = new List<List<string>>();
            if (temp.Length > 0)
            {
                for (int j = 0; j < temp.Length; j++)
                {
                    // Lines containing any of these punctuation characters are skipped entirely.
                    if (temp[j].Contains("-") || temp[j].Contains(",") || temp[j].Contains("&") || temp[j].Contains("*") || temp[j].Contains("/") || temp[j].Contains("\\") || temp[j].Contains("."))
                    {
                        continue;
                    }

                    // Strips one trailing space before the length test, so 'cat ' is bucketed as a
                    // three-letter word. No line is empty here, because RemoveEmptyEntries dropped
                    // empty lines.
                    if (temp[j][temp[j].Length - 1] == ' ')
                    {
                        string tempWord = temp[j].Substring(0, temp[j].Length - 1);
                        temp[j] = tempWord;
                    }
                    if (temp[j].Length == 3)
                    {
                        tempListLetter3.Add(temp[j]);
                        listLetter3.Add(temp[j]);
                    }
                    if (temp[j].Length == 4)
                    {
                        tempListLetter4.Add(temp[j]);
                        listLetter4.Add(temp[j]);
                    }
                    if (temp[j].Length == 5)
                    {
                        tempListLetter5.Add(temp[j]);
                        listLetter5.Add(temp[j]);
                    }
                    if (temp[j].Length == 6)
                    {
                        tempListLetter6.Add(temp[j]);
                        listLetter6.Add(temp[j]);
                    }
                    if (temp[j].Length == 7)
                    {
                        tempListLetter7.Add(temp[j]);
                        listLetter7.Add(temp[j]);
                    }
                    if (temp[j].Length == 8)
                    {
                        tempListLetter8.Add(temp[j]);
                        listLetter8.Add(temp[j]);
                    }
                }
                tempListGameLetters.Add(tempListLetter3);
                tempListGameLetters.Add(tempListLetter4);
                tempListGameLetters.Add(tempListLetter5);
                tempListGameLetters.Add(tempListLetter6);
                tempListGameLetters.Add(tempListLetter7);
                tempListGameLetters.Add(tempListLetter8);
            }
            // Appended even when the file had no lines; such a set holds no length lists.
            listLevelWord.Add(tempListGameLetters);

            i -= 1;
        }
    }

    /// <summary>
    /// Reads gameWord.json from StreamingAssets with File.ReadAllText and takes each element's
    /// 'word' field through a Newtonsoft JArray. Words of 3 to 8 letters are bucketed and the lists
    /// registered in listGameLetters.
    /// </summary>
    void LoadJson()
    {
        string filePath = "";
        filePath = Application.streamingAssetsPath + "/gameWord.json";

        string fileContents = System.IO.File.ReadAllText(filePath, Encoding.UTF8);

        Newtonsoft.Json.Linq.JArray jsonArray = Newtonsoft.Json.Linq.JArray.Parse(fileContents);

        int leng = jsonArray.Count;
        leng = jsonArray.Count > leng ? leng : jsonArray.Count;
        for (int i = 0; i < leng; i++)
        {
            string loadWord = (string)jsonArray[i]["word"];

            if (loadWord.Length == 3)
            {
                listLetter3.Add(loadWord);
            }

            if (loadWord.Length == 4)
            {
                listLetter4.Add(loadWord);
            }


            if (loadWord.Length == 5)
            {
                listLetter5.Add(loadWord);
            }


            if (loadWord.Length == 6)
            {
                listLetter6.Add(loadWord);
            }


            if (loadWord.Length == 7)
            {
                listLetter7.Add(loadWord);
            }


            if (loadWord.Length == 8)
            {
                listLetter8.Add(loadWord);
            }

        }
        listGameLetters.Add(listLetter3);
        listGameLetters.Add(listLetter4);
        listGameLetters.Add(listLetter5);
        listGameLetters.Add(listLetter6);
        listGameLetters.Add(listLetter7);
        listGameLetters.Add(listLetter8);
    }

    /// <summary>
    /// Same as LoadJson, but fetches the file through WWW and parses it with LitJson. It waits for
    /// the request and does nothing when the response body is empty.
    /// </summary>
    IEnumerator LoadJson2()
    {
        WWW web = new WWW(Application.streamingAssetsPath + "/gameWord.json");
        yield return web;
        if (web.isDone)
        {
            if (web.bytes.Length > 0)
            {
                string fileContents = System.Text.Encoding.UTF8.GetString(web.bytes);

                LitJson.JsonData jsonArray = LitJson.JsonMapper.ToObject(fileContents);
                int leng = jsonArray.Count;
                leng = jsonArray.Count > leng ? leng : jsonArray.Count;
                for (int i = 0; i < leng; i++)
                {
                    string loadWord = (string)jsonArray[i]["word"];

                    if (loadWord.Length == 3)
                    {
                        listLetter3.Add(loadWord);
                    }

                    if (loadWord.Length == 4)
                    {
                        listLetter4.Add(loadWord);
                    }


                    if (loadWord.Length == 5)
                    {
                        listLetter5.Add(loadWord);
                    }


                    if (loadWord.Length == 6)
                    {
                        listLetter6.Add(loadWord);
                    }

                    if (loadWord.Length == 7)
                    {
                        listLetter7.Add(loadWord);
                    }

                    if (loadWord.Length == 8)
                    {
                        listLetter8.Add(loadWord);
                    }
                }
                listGameLetters.Add(listLetter3);
                listGameLetters.Add(listLetter4);
                listGameLetters.Add(listLetter5);
                listGameLetters.Add(listLetter6);
                listGameLetters.Add(listLetter7);
                listGameLetters.Add(listLetter8);
            }
        }
    }

    /// <summary>
    /// Same as LoadJson, but reads through a FileStream and uses LitJson to map the array straight
    /// to GameWord objects, using each object's word field.
    /// </summary>
    void LoadJsonIOS()
    {
        System.IO.FileStream fs = System.IO.File.OpenRead(Application.streamingAssetsPath + "/gameWord.json");
        System.IO.StreamReader sr = new System.IO.StreamReader(fs);   //实例化流读取器
        string s = sr.ReadToEnd();    //读取文件
        sr.Close();     //关闭流读取器
        sr.Dispose();   //释放内存 
        GameWord[] gameWords = LitJson.JsonMapper.ToObject<GameWord[]>(s);

        int leng = gameWords.Length;
        leng = gameWords.Length > leng ? leng : gameWords.Length;
        for (int i = 0; i < leng; i++)
        {
            string loadWord = gameWords[i].word;

            if (loadWord.Length == 3)
            {
                listLetter3.Add(loadWord);
            }

            if (loadWord.Length == 4)
            {
                listLetter4.Add(loadWord);
            }


            if (loadWord.Length == 5)
            {
                listLetter5.Add(loadWord);
            }


            if (loadWord.Length == 6)
            {
                listLetter6.Add(loadWord);
            }

            if (loadWord.Length == 7)
            {
                listLetter7.Add(loadWord);
            }

            if (loadWord.Length == 8)
            {
                listLetter8.Add(loadWord);
            }
        }
        listGameLetters.Add(listLetter3);
        listGameLetters.Add(listLetter4);
        listGameLetters.Add(listLetter5);
        listGameLetters.Add(listLetter6);
        listGameLetters.Add(listLetter7);
        listGameLetters.Add(listLetter8);

    }
}
