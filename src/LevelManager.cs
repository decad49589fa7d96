/*
 * Loads the game's levels and builds each level's word set. Start reads cached level word lists
 * from the Resources text asset into dictWord. It then loads the ordered key characters from
 * streamingAssets/levelWord.json into listAllLevelChars, and PlayNow waits until the requested
 * index exists. ResetCurLevel uses the cached list for a level, or picks a key with
 * GetLevelKeyWord and asks WordTool for similar words, retrying other keys recursively until
 * enough come back. A key that yields fewer than two shown words is removed and recorded in
 * PlayerPrefs, which shifts later levels down by one. The chosen words are split into shown and
 * hidden lists, saved progress is restored, and DOTween animations play the level in, out and
 * finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;
using LitJson;
using DG.Tweening;
using Newtonsoft.Json;
using System.Text;
using System.Linq;//用于Linq中的排序
using UnityEngine.Networking;
using Firebase.Database;

/// <summary>
/// 主界面单例，初始化启动游戏，加载关卡
/// </summary>
public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Single-field shape that CreateLevelWordJson serializes, one object per key.
    /// </summary>
    public class Word
    {
        public string word = string.Empty;
    }

    /// <summary>
    /// Index equals level id: CurWord reads it with GameData.LevelId, and removing an unusable key
    /// moves every later level down one place.
    /// </summary>
    public List<string> listAllLevelChars = new List<string>();        // 全部关卡的字符 
    public List<string> listAllSimilarWords = new List<string>();      // 当前关卡的字 
    public List<string> listShowWords;              //除了显示字之外 其他要显示的同音字  
    public List<string> listHideWords = new List<string>();              //除了显示字之外 其他要隐藏的同音字  
    public List<string> listFinishWords = new List<string>();            //已经完成显示的字 
    private string unusualWordStr = string.Empty;
    /// <summary>
    /// Both loaders overwrite this with the number of keys read from levelWord.json.
    /// </summary>
    public int levelWordsCount = 1;                                   // 当前关卡过关需要找到的总的同音字个数（含默认显示的同音字）   
    /// <summary>
    /// GetLevelKeyWord appends each pick and drops the oldest once the count reaches 20, so at most
    /// 19 recent keys are excluded.
    /// </summary>
    public List<string> listGotWords = new List<string>();             //存储已经抽到过的关键字，用于排除（前20 个不与后面重复）

    /// <summary>
    /// 初始化启动游戏，加载关卡
    /// </summary>
    public static LevelManager instance;
    /// <summary>
    /// True from PlayNow until DoPlayNow has finished ResetCurLevel.
    /// </summary>
    public bool isLoading = false;
    private bool isAuto = false;
    public int SetLevelId = 0;
    //加载木桶
    public Image imgDesk;
    public Image imgCup;
    public bool isRandom = false;
    /// <summary>
    /// Retry counter for LoadLevelFromSql; starts at 1 and goes back to 1 once a level's key search
    /// ends.
    /// </summary>
    private int iteratorCount = 1;
    /// <summary>
    /// Next level index that SaveAllWordToText processes; it advances only when that level
    /// succeeds.
    /// </summary>
    private int fromLevel = 0;
    public Transform bgCupPlane;
    /// <summary>
    /// Resting local position of bgCupPlane, taken in Start; the animations slide the plane 1000
    /// units down and back here.
    /// </summary>
    private Vector3 cupPos;
    private string curLevelFinishWordsStr = string.Empty;
    public Sprite[] bgArray;
    private string keyWord = string.Empty;
    /// <summary>
    /// Bounds for ChickWordCountRange; maxCount is also the size from which LoadLevelFromSql starts
    /// hiding words.
    /// </summary>
    private int minCount = 3, maxCount = 20;
    /// <summary>
    /// Maps "LevelWords&lt;n&gt;" to an array laid out as [key, keyword, word, word, ...];
    /// LoadLevelWord reads the keyword at index 1 and the words from index 2.
    /// </summary>
    Dictionary<string, string[]> dictWord = new Dictionary<string, string[]>();
    /// <summary>
    ///库里已经有的字的  
    /// </summary>
    private string UnusualWordStr
    {
        get
        {
            return unusualWordStr;
        }
        set
        {
            // Empty values are ignored. Each rejected key is appended after a comma, so from an
            // empty start the stored string reads ",A", then ",A,B".
            if (value != string.Empty)
            {
                unusualWordStr = value;
                PlayerPrefs.SetString("unusualWordStr", unusualWordStr);
            }
        }
    }
    //当前关卡的字 
    public string CurWord
    {
        // Requires GameData.LevelId to be below the key count.
        get
        {
            return listAllLevelChars[GameData.instance.LevelId];
        }
    }
    //获取当前关卡是否通关 
    public bool IsComplete
    {
        get
        {
            // Stored as an int; a missing key reads -1 and so counts as not complete.
            return PlayerPrefs.GetInt("isComplete", -1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("isComplete", value ? 1 : 0);
        }
    }
    /// <summary>
    /// The instance and the unusual-word list are set up before Start runs, so InitAllLevels can
    /// already filter with them.
    /// </summary>
    private void Awake()
    {
        instance = this;

        InitData();
    }
    private void Start()
    {
        cupPos = bgCupPlane.localPosition;

        LoadWordFromTxt();

        // On Android the key list arrives later through a coroutine, which is why the first level
        // is started through PlayNow's wait.
        InitAllLevels();
        PlayNow(GameData.playLevel);
    }
    private void InitData()
    {
        unusualWordStr = PlayerPrefs.GetString("unusualWordStr", string.Empty);
    }
    /// <summary>
    /// 立刻开始游戏
    /// </summary>
    public void PlayNow(int _level)
    {
        isLoading = true;
        StartCoroutine(DoPlayNow(_level));
    }
    IEnumerator DoPlayNow(int _level)
    {
        // Polls once per frame; level 5 needs at least 6 keys loaded before it can start.
        yield return new WaitUntil(() =>
        {
            return listAllLevelChars.Count > _level;
        });
        ResetCurLevel(_level);
        isLoading = false;
    }
    /// <summary>
    /// Debug keys: W steps one level forward and S one back, both kept inside the key list.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.W))
        {
            if (GameData.instance.LevelId < listAllLevelChars.Count - 1)
            {
                ResetCurLevel(GameData.instance.LevelId + 1);
            }
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            if (GameData.instance.LevelId > 0)
            {
                ResetCurLevel(GameData.instance.LevelId - 1);
            }
        }
    }
    /// <summary>
    /// Steps through up to 500 levels, one per end of frame, stopping at the last key.
    /// </summary>
    IEnumerator testLoadLevel()
    {
        for (int i = 0; i < 500; i++)
        {
            yield return new WaitForEndOfFrame();
            if (GameData.instance.LevelId < listAllLevelChars.Count - 1)
            {
                GameData.instance.LevelId++;
                ResetCurLevel(GameData.instance.LevelId);
            }
        }
    }

    /// <summary>
    /// 读取所有的关键字
    /// </summary>
    public void InitAllLevels()
    {
        // Files in streamingAssets sit inside the package on Android and have to be read through
        // WWW; other platforms read the file directly.
        if (Application.platform == RuntimePlatform.Android)
        {
            StartCoroutine("LoadLevelWordJsonAndroid");
        }
        else
        {
            LoadLevelWordJson();
        }

        //将缓存的素材移除    
        string[] m_remove = UnusualWordStr.Split(',');
        // The stored string starts with a comma, so piece 0 is empty and skipped: ",A,B" removes A
        // and B from the key list.
        if (m_remove.Length > 1)
        {
            for (int i = 1; i < m_remove.Length; i++)
            {
                listAllLevelChars.Remove(m_remove[i]);
            }
        }
    }
    /// <summary>
    /// Builds the JSON array by hand with one object per line. Remove(Length - 2, 1) deletes the
    /// last comma but keeps its newline, so the text ends "}\n]".
    /// </summary>
    void CreateLevelWordJson()
    {
        StringBuilder sb = new StringBuilder("[\n");

        for (int i = 0; i < listAllLevelChars.Count; i++)
        {
            Word w = new Word();
            w.word = listAllLevelChars[i];

            sb.Append(JsonConvert.SerializeObject(w));
            sb.Append(",\n");
        }
        sb.Remove(sb.Length - 2, 1);
        sb.Append("]");

        File.WriteAllText(Application.streamingAssetsPath + "/levelWord.json", sb.ToString());
    }
    /// <summary>
    /// Reads the whole file, parses it as GameWord[] with LitJson, and appends each word to the key
    /// list without clearing it first.
    /// </summary>
    void LoadLevelWordJson()
    {
        FileStream stream = File.OpenRead(Application.streamingAssetsPath + "/levelWord.json");

        StreamReader streamReader = new StreamReader(stream);
        string data = streamReader.ReadToEnd();

        streamReader.Close();
        streamReader.Dispose();
        //将所有文本转化为对象数组
        GameWord[] gameWords = JsonMapper.ToObject<GameWord[]>(data);
        levelWordsCount = gameWords.Length;
        for (int i = 0; i < levelWordsCount; i++)
        {
            listAllLevelChars.Add(gameWords[i].word);
        }
    }
    /// <summary>
    /// If the request returns no bytes, nothing is added and levelWordsCount keeps its old value.
    /// </summary>
    IEnumerator LoadLevelWordJsonAndroid()
    {
        WWW www = new WWW(Application.streamingAssetsPath + "/levelWord.json");
        yield return www;

        if (www.isDone && www.bytes.Length > 0)
        {
            string data = System.Text.Encoding.UTF8.GetString(www.bytes);
            JsonData obj = JsonMapper.ToObject(data);
            levelWordsCount = obj.Count;
            for (int i = 0; i < obj.Count; i++)
            {
                listAllLevelChars.Add((string)obj[i]["word"]);
            }
        }
    }
    /// <summary>
    /// 获取第_index 个关卡关键字
    /// </summary>
    /// <param name="_index"></param>
    /// <returns></returns>
    public string GetLevelKeyWord(int _index = 0)
    {
        // Order mode starts at _index, or at the last key when _index is past the end, then walks
        // forward, wrapping to 0, past recently used keys. With keys [A,B,C], recent [B] and
        // _index 1, it skips B and returns C. Random mode keeps drawing until it gets a non-empty
        // key that is not recent.
        string keyWord = string.Empty;
        if (isRandom == false)
        {
            if (_index < listAllLevelChars.Count)
            {
                keyWord = listAllLevelChars[_index];
            }
            else
            {
                keyWord = listAllLevelChars[listAllLevelChars.Count - 1];
            }
            while (listGotWords.IndexOf(keyWord) != -1)
            {
                _index++;
                if (_index == listAllLevelChars.Count)
                {
                    _index = 0;
                }
                keyWord = listAllLevelChars[_index];
            }
        }
        else
        {
            //加入缓存机制，避免重复使用一个关键字
            while (string.IsNullOrEmpty(keyWord) || listGotWords.IndexOf(keyWord) != -1)
            {
                // Range with int bounds excludes the max, so any character in the list can be drawn.
                int _randomInt = UnityEngine.Random.Range(0, listAllLevelChars.Count);
                keyWord = listAllLevelChars[_randomInt];
            }
        }
        // Every returned key is recorded, so it is passed over by the next 19 picks.
        listGotWords.Add(keyWord);
        if (listGotWords.Count >= 20)
        {
            listGotWords.RemoveAt(0);
        }
        return keyWord;
    }
    /// <summary>
    /// Uses a persistent PlayerPrefs counter that grows on every call: it returns the key at that
    /// position, or a random key once the counter passes the end of the list.
    /// </summary>
    private string GetAword()
    {
        int n = PlayerPrefs.GetInt("X", 0);
        PlayerPrefs.SetInt("X", n + 1);
        if (n >= listAllLevelChars.Count)
        {
            n = UnityEngine.Random.Range(0, listAllLevelChars.Count);
        }

        return listAllLevelChars[n++];
    }
    /// <summary>
    /// 加载当前关卡的内容（关键字和所有的同音字）
    /// </summary>
    public void ResetCurLevel(int levelId)
    {
        LoadLevelFromSql(levelId);
    }
    //判断当前词语的个数是否在给定的范围中 
    int ChickWordCountRange(int _level, int _wordCount)
    {
        // pageIndex and chapterIndex split the level into page and 18-level chapter, but the
        // result depends only on the count.
        int pageIndex = _level / LevelChapter.totalLevels;
        int chapterIndex = (_level % LevelChapter.totalLevels) / 18;

        // Once the current LevelId passes 100, this permanently switches to random keys and a 5 to
        // 30 range.
        if (GameData.instance.LevelId > 100)
        {
            isRandom = true;
            maxCount = 30;
            minCount = 5;
        }

        // Returns -1 below the range, 1 above it and 0 inside; with 3 to 20, a count of 2 gives
        // -1, 25 gives 1 and 10 gives 0.
        if (_wordCount < minCount)
        {
            return -1;
        }
        if (_wordCount > maxCount)
        {
            return 1;
        }
        return 0;
    }


    /// <summary>
    /// 从SQLChars中加载某一关卡的数据 
    /// </summary>
    /// <param name="levelId"></param>
    void LoadLevelFromSql(int _level)
    {
        // If no cache entry exists, the list is left empty and keyWord keeps its previous value.
        LoadLevelWord(_level, ref listAllSimilarWords, ref keyWord);
        // LevelId is set first so that CurWord and everything below refer to the new level.
        GameData.instance.LevelId = _level;
        bool writeLevel = false;
        // Two or fewer cached words count as no cache, and a new word list is generated.
        if (listAllSimilarWords.Count <= 2)
        {
            keyWord = listAllLevelChars[_level];
            // Levels above 700 switch to random keys, and isRandom stays on for later levels too.
            if (_level > 700)
            {
                isRandom = true;
            }
            // In order mode GetLevelKeyWord walks from this level's own key, one place further on for
            // each retry, past recent picks; the value set just above is replaced.
            keyWord = GetLevelKeyWord((_level + iteratorCount - 1) % listAllLevelChars.Count);
            // WordTool first gathers candidates for the key, then filters them against it.
            listAllSimilarWords = WordTool.instance.GetAllSimilarWords1(keyWord);
            listAllSimilarWords = WordTool.instance.GetRealSimilarWords(listAllSimilarWords, keyWord);
            if (_level < 100)
            {
                // Retries by recursion with a new key until enough words are found: 3 for levels
                // below 100, 12 for the rest. Each retry adds to listGotWords; after one try for
                // each key in the list the last key tried is kept.
                if (listAllSimilarWords.Count < 3 && iteratorCount++ < listAllLevelChars.Count)
                {
                    LoadLevelFromSql(_level);
                    return;
                }
            }
            else if (listAllSimilarWords.Count < 12 && iteratorCount++ < listAllLevelChars.Count)
            {
                LoadLevelFromSql(_level);
                return;
            }
            // Reached when enough words were found or every key has been tried; writeLevel marks
            // the new list for caching in dictWord.
            iteratorCount = 1;
            writeLevel = true;
        }
        // Restarts the background music only when it has been faded to silence.
        if (SoundManager.instance.bgSource.volume == 0)
        {
            SoundManager.instance.PlayDampEnterBg();
        }


        // A copy, so moving words to the hidden list leaves listAllSimilarWords whole for caching.
        listShowWords = new List<string>(listAllSimilarWords);
        listHideWords.Clear();
        listFinishWords.Clear();

        //添加数据
        if (listAllSimilarWords.Count >= maxCount)
        {
            // Each round moves the word at index 1 and the third-from-last word into hiding. With
            // 22 words and LevelId 9: (22 - 2) / 4 = 5, plus 1 because 9 % 3 == 0, gives 6 rounds,
            // so 12 words are hidden and 10 shown.
            int removeCount = (listAllSimilarWords.Count - 2) / 4;
            removeCount = GameData.instance.LevelId % 3 == 0 ? removeCount + 1 : removeCount;
            for (int i = 0; i < removeCount; i++)
            {
                listHideWords.Add(listShowWords[1]);
                listShowWords.RemoveAt(1);
                listHideWords.Add(listShowWords[listShowWords.Count - 3]);
                listShowWords.RemoveAt(listShowWords.Count - 3);
            }
        }

        GameCtrl.instance.levelTouchChars = keyWord;

        // A level is played only if at least two words are shown; otherwise its key is treated as
        // unusable.
        if (listShowWords.Count > 1)
        {
            //记录最大通关纪录 
            if (GameData.instance.LevelId > GameData.instance.MaxRecordLevelId)
            {
                GameData.instance.MaxRecordLevelId = GameData.instance.LevelId;
            }

            // Touch objects and word objects are rebuilt before LoadCurLevelData, because
            // restoring progress looks up the new level's word objects.
            GameCtrl.instance.ResetTouchObjs();
            SpecialMode.instance.ClearData();
            WordManager.instance.ReSetCurLevelWords();
            LoadCurLevelData();

            UIMenu.instance.UpdateUI();

            LevelStartAnim();
        }
        else
        {
            // The key is stored as unusable and removed, and the same LevelId is loaded again with
            // the key that moved into its place, or the last key if it ran past the end. When that
            // nested call returns, the steps below run again for this call's level.
            UnusualWordStr = UnusualWordStr + ',' + keyWord;
            print(CurWord + "+is unavailable");
            listAllLevelChars.Remove(keyWord);
            if (GameData.instance.LevelId < listAllLevelChars.Count)
            {
                ResetCurLevel(GameData.instance.LevelId);
            }
            else
            {
                ResetCurLevel(listAllLevelChars.Count - 1);
            }
        }
        //加载木盆
        imgDesk.sprite = ChapterManager.instance.GetGroupIcon(GameData.instance.LevelId / 18);

        //切换背景音乐  
        SoundManager.instance.PlayBg("chapter");

        UIMenu.instance.ShowScore(false);
        TipPanel.instance.CloseEffect();
        ShowChar();

        // Caches the generated list in the [key, keyword, words...] layout: level 7 with keyword K
        // and words a, b gives ["LevelWords7","K","a","b"]. Dictionary.Add throws if that key is
        // already present.
        if (writeLevel)
        {

            string[] levelEntry;

            //将需要存储的关卡对应的数据写入字典
            levelEntry = new string[listAllSimilarWords.Count + 2];
            levelEntry[0] = "LevelWords" + GameData.instance.LevelId;
            levelEntry[1] = keyWord;
            for (int j = 2; j < levelEntry.Length; j++)
            {
                levelEntry[j] = listAllSimilarWords[j - 2];
            }
            dictWord.Add("LevelWords" + GameData.instance.LevelId.ToString(), levelEntry);
            Debug.Log("新加入 词语  ");
        }

    }

    /// <summary>
    /// 将本地数据保存到文件中
    /// </summary>
    void SaveAllWordToText()
    {
        // Handles one level per call. If the key from GetAword yields fewer than 3 words, it
        // returns without advancing fromLevel, so the next call retries the same level with the
        // counter's next key.
        LoadLevelWord(fromLevel, ref listAllSimilarWords, ref keyWord);
        bool writeLevel = false;
        if (listAllSimilarWords.Count <= 2)
        {
            keyWord = GetAword();
            listAllSimilarWords = WordTool.instance.GetAllSimilarWords1(keyWord);
            listAllSimilarWords = WordTool.instance.GetRealSimilarWords(listAllSimilarWords, keyWord);

            if (listAllSimilarWords.Count < 3)
            {
                return;
            }

            writeLevel = true;
        }
        if (writeLevel)
        {

            string[] levelEntry;

            //将需要存储的关卡对应的数据写入字典
            levelEntry = new string[listAllSimilarWords.Count + 2];
            levelEntry[0] = "LevelWords" + fromLevel;
            levelEntry[1] = keyWord;
            for (int j = 2; j < levelEntry.Length; j++)
            {
                levelEntry[j] = listAllSimilarWords[j - 2];
            }
            dictWord.Add("LevelWords" + fromLevel.ToString(), levelEntry);
            Debug.Log("新加入 词语  ");
        }
        Debug.Log("当前关卡为 " + fromLevel);
        fromLevel++;
    }

    /// <summary>
    /// 加载当前关卡 
    /// </summary>
    private void ShowChar()
    {

        // Reveals the characters of each finished word that LoadCurLevelData restored; words with
        // no matching object are skipped.
        for (int i = 0; i < listFinishWords.Count; i++)
        {
            MyWord _word = WordManager.instance.GetWordScriptByStr(listFinishWords[i]);
            if (_word != null)
            {
                for (int j = 0; j < _word.charScripts.Length; j++)
                {
                    WordManager.instance.ShowAllCombineCharByPos_1(_word.charScripts[j].pos);
                }
            }
        }
    }
    #region 切换关卡动画
    public void LevelStartAnim()
    {
        // Deactivating and reactivating the menu runs its OnDisable and OnEnable again.
        UIMenu.instance.gameObject.SetActive(false);
        UIMenu.instance.gameObject.SetActive(true);
        // The touch area and cup plane start 1000 units down with their texts faded out. The touch
        // area slides in over 0.2 s and then fades its texts in over 1.5 s, while the cup returns
        // to cupPos.
        GameCtrl.instance.touchItems.parent.localPosition = Vector3.down * 1000;
        bgCupPlane.localPosition = Vector3.down * 1000;
        var txtTouchs = GameCtrl.instance.txtTouchs;
        foreach (var item in txtTouchs)
        {
            item.DOFade(0, 0.1f);
        }
        GameCtrl.instance.touchItems.parent.DOLocalMove(Vector3.down * 50, 0.2f).OnComplete(() =>
        {
            foreach (var item in txtTouchs)
            {
                item.DOFade(1, 1.5f);
            }
        });
        bgCupPlane.DOLocalMove(cupPos, 0.2f);

        // Only active words are animated; their characters shrink to zero, then each word runs its
        // own grow-in coroutine.
        var list = WordManager.instance.myWords;
        List<MyWord> listWord = new List<MyWord>();
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i].isActiveAndEnabled)
            {
                listWord.Add(list[i]);
            }
        }
        for (int i = 0; i < listWord.Count; i++)
        {
            for (int j = 0; j < listWord[i].charScripts.Length; j++)
            {
                listWord[i].charScripts[j].transform.localScale = Vector3.zero;
            }
            StartCoroutine("DoShowWordAnim", listWord[i]);
        }
    }

    /// <summary>
    /// Grows each active character to full size over 0.5 s, 0.05 s apart; an inactive character
    /// still uses one step of delay.
    /// </summary>
    IEnumerator DoShowWordAnim(MyWord myWord)
    {
        for (int i = 0; i < myWord.charScripts.Length; i++)
        {
            if (myWord.charScripts[i].isActiveAndEnabled)
            {
                Transform tr = myWord.charScripts[i].transform;
                tr.DOScale(1, 0.5f);
            }
            yield return new WaitForSeconds(0.05f);
        }
    }
    #endregion

    #region 切换界面的动画
    /// <summary>
    /// The menu zooms to twice its size and fades out over 1.5 s, then snaps back to scale 1 and
    /// fades in over 0.1 s. The touch area and cup slide off screen and are brought back by
    /// LevelStartAnim.
    /// </summary>
    public void LevelChangViewAnim()
    {
        UIMenu.instance.transform.DOScale(2f, 1.5f).OnComplete(() =>
        {
            UIMenu.instance.transform.localScale = Vector3.one;
        });
        var menuImgs = UIMenu.instance.GetComponentsInChildren<Image>();
        for (int i = 0; i < menuImgs.Length; i++)
        {
            // A fresh copy for each pass; the for-loop variable is shared by all passes, so
            // capturing i would make every callback use its last value.
            int curIndex = i;
            menuImgs[i].DOFade(0, 1.5f).OnComplete(() =>
            {
                menuImgs[curIndex].DOFade(1, 0.1f);
            });
        }
        //全部移动到屏幕外
        GameCtrl.instance.touchItems.parent.DOLocalMove(Vector3.down * 1000, 0.5f);
        bgCupPlane.DOLocalMove(Vector3.down * 1000, 0.5f);
    }
    #endregion

    #region 达标动画
    public void LevelFinishAnim()
    {
        StartCoroutine("DelayLevelFinishAnim");
    }

    /// <summary>
    /// Timeline: wait 1 s, start the 2.5 s menu zoom and fade, and after another 1 s slide the
    /// words up and the touch area and cup down. After 1.3 s more the finish panel opens, and 0.2 s
    /// later the word container jumps back to its start position.
    /// </summary>
    IEnumerator DelayLevelFinishAnim()
    {
        yield return new WaitForSeconds(1f);
        UIMenu.instance.transform.DOScale(2f, 2.5f).OnComplete(() =>
         {
             UIMenu.instance.transform.localScale = Vector3.one;
         });
        var menuImgs = UIMenu.instance.GetComponentsInChildren<Image>();
        for (int i = 0; i < menuImgs.Length; i++)
        {
            int curIndex = i;
            menuImgs[i].DOFade(0, 2.5f).OnComplete(() =>
            {
                menuImgs[curIndex].DOFade(1, 0.1f);
            });
        }

        yield return new WaitForSeconds(1f);
        Vector3 wordsObjStartPos = WordManager.instance.transform.localPosition;
        WordManager.instance.transform.DOLocalMove(wordsObjStartPos + Vector3.up * 1000, 0.5f);
        //全部移动到屏幕外
        GameCtrl.instance.touchItems.parent.DOLocalMove(Vector3.down * 1000, 0.5f);
        bgCupPlane.DOLocalMove(Vector3.down * 1000, 0.5f);
        yield return new WaitForSeconds(1.3f);
        UILevelFinishPanel.instance.ShowPanel(true);
        yield return new WaitForSeconds(0.2f);
        WordManager.instance.transform.localPosition = wordsObjStartPos;
    }
    #endregion

    #region 保存、加载当前关卡已经通关的词数据
    /// <summary>
    /// 加载已经完成的当前关卡的同音字
    /// </summary>
    public void LoadCurLevelData()
    {
        // Stored as "key,word,word,...". It is used only when piece 0 equals CurWord, so "K,a,b"
        // restores a and b for key K; empty pieces are skipped.
        string finishWordsStr = PlayerPrefs.GetString("curLevelFinishWordsStr", string.Empty);
        string[] finishWords = finishWordsStr.Split(',');
        Debug.Log("finishWords[0]  " + finishWords[0] + "   CurWord  " + CurWord);
        if (finishWords[0] != CurWord)
        {
            return;
        }
        for (int i = 1; i < finishWords.Length; i++)
        {
            if (string.IsNullOrEmpty(finishWords[i]))
            {
                continue;
            }
            MyWord _word = WordManager.instance.GetWordScriptByStr(finishWords[i]);
            if (_word != null)
            {
                _word.FinishWordFast();
            }

            // Each restored word is finished at once, counted as finished and taken off the shown
            // list.
            listFinishWords.Add(finishWords[i]);
            //当前关卡的显示字中移除 
            if (listShowWords.Contains(finishWords[i]))
            {
                listShowWords.Remove(finishWords[i]);
            }
            //将隐藏的字加入列表 
            if (listHideWords.Contains(finishWords[i]) && !GameData.instance.listFinishHideWords.Contains(finishWords[i]))
            {
                // A hidden word that GameData does not yet list is handed to HideWordsStr.
                GameData.instance.HideWordsStr = finishWords[i];
            }
        }
    }
    /// <summary>
    /// 保存已经完成的当前关卡的同音字
    /// </summary>
    public void SaveCurLevelData()
    {
        //当前关卡字
        string str = CurWord;
        // The string starts as CurWord, so each word gets a comma before it unless CurWord is
        // empty, which matches the layout LoadCurLevelData reads.
        for (int i = 0; i < listFinishWords.Count; i++)
        {
            str += str.Length == 0 ? listFinishWords[i] : "," + listFinishWords[i];
        }
        PlayerPrefs.SetString("curLevelFinishWordsStr", str);
    }
    #endregion

    #region 保存、读取本地数据
    public string ReadTxt()
    {
        TextAsset txt = Resources.Load<TextAsset>("myLevelWords_New");
        return txt.text;
    }

    /// <summary>
    /// 写入txt文本
    /// </summary>
    public void Write(string _str)
    {
        //路径
        string path = Application.dataPath + "/Resources";
        //写入器
        TextWriter tw = new StreamWriter(Path.Combine(path, "myLevelWords_New.txt"), false, Encoding.Default);
        //写入
        tw.WriteLine(_str);
        //清缓存
        tw.Flush();
        //关闭
        tw.Close();
    }


    /// <summary>
    /// 将已经通关的关卡数据存储到文件
    /// </summary>
    void SaveFileToTxt()
    {
        // For each level button, collects the non-empty PlayerPrefs entry into a local string, one
        // line per level prefixed with its key.
        string str = string.Empty;
        for (int levelId = 0; levelId < UILevelChoosePanel.instance.btnLevels.Length; levelId++)
        {
            string _saveStr = PlayerPrefs.GetString("LevelWords" + levelId, string.Empty);
            if (!string.IsNullOrEmpty(_saveStr))
            {
                str += "\r\nLevelWords" + levelId + "," + _saveStr;
            }
        }
        Debug.Log("写入成功");
    }
    /// <summary>
    /// 从txt中加载字  
    /// </summary>

    void LoadWordFromTxt()
    {
        string[] lines = null;
        string txt = ReadTxt();
        // Splits on CRLF and drops empty lines. The first comma piece of each line becomes the
        // key, and a line repeating a key makes Dictionary.Add throw.
        lines = txt.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < lines.Length; i++)
        {
            string[] words = lines[i].Split(',');
            dictWord.Add(words[0], words);
        }

        Debug.Log("读取到的 数据的 长度为 " + lines.Length);
    }

    /// <summary>
    /// Does nothing if the level has no cached entry.
    /// </summary>
    void DeleteWordWithLevel(int _level)
    {
        string key = "LevelWords" + _level.ToString();
        if (dictWord.ContainsKey(key))
        {
            dictWord.Remove(key);
        }
    }

    void SaveTxtWordWithDictionary()
    {
        // Every value is followed by a comma and every line ends with CRLF, so
        // ["LevelWords7","K","a"] becomes "LevelWords7,K,a,". The empty piece after the last comma
        // is skipped by LoadLevelWord on reading.
        string saveString = string.Empty;
        foreach (var item in dictWord)
        {
            string saveTemp = string.Empty;
            foreach (var item2 in item.Value)
            {
                saveTemp += item2 + ",";
            }
            saveString += saveTemp + "\r\n";
        }
        Write(saveString);
        Debug.Log("写入成功");
    }

    /// <summary>
    /// Always clears the output list. On a hit it sets the keyword and copies the words from index
    /// 2 on, skipping empty and repeated ones while keeping the first occurrence's order.
    /// </summary>
    public void LoadLevelWord(int _level, ref List<string> _outputList, ref string _keyword)
    {
        _outputList.Clear();
        string key = "LevelWords" + _level.ToString();
        if (dictWord.ContainsKey(key))
        {
            _keyword = dictWord[key][1];

            for (int j = 2; j < dictWord[key].Length; j++)
            {
                if (string.IsNullOrEmpty(dictWord[key][j]))
                {
                    continue;
                }
                if (_outputList.Contains(dictWord[key][j]))
                {
                    continue;
                }
                _outputList.Add(dictWord[key][j]);
            }
        }
    }
    #endregion
}
