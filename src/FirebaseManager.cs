/*
 * Connects the game to Firebase Realtime Database. After the dependency check succeeds, it listens
 * to the root, ordered by score, as the live leaderboard, and to the datamanager node for the
 * Facebook switch, version notices and mail. Player records are written at the root under the
 * local GUID, and weekly boards live under Leaders<week>, where a transaction adds scores.
 * Incoming notices pass through noticeList, which a five-second coroutine drains into MailManager
 * and which is saved to and restored from PlayerPrefs. PlayerPrefs flags keyed by notice number or
 * version keep notices from being delivered twice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Firebase;
using Firebase.Unity.Editor;
using Firebase.Database;
using UnityEngine;
using UnityEngine.SceneManagement;


public class FirebaseManager : MonoBehaviour
{
    /// <summary>
    /// The Leaders&lt;week&gt; transaction keeps at most this many entries; with 1, a new score
    /// replaces the single stored one only when it is at least as high.
    /// </summary>
    private const int MaxScores = 1;

    public List<FireBasePlayerData> gameLeaderBoard = new List<FireBasePlayerData>();
    /// <summary>
    /// Filled by the Leaders&lt;week&gt; listener that CheckDatabase starts for the current week;
    /// GetPersonDataById searches it.
    /// </summary>
    public List<FireBasePlayerData> curWeakLeaderBoard = new List<FireBasePlayerData>();
    /// <summary>
    /// Filled asynchronously for the previous week once GetLastWeakLeaderBoard subscribes.
    /// </summary>
    public List<FireBasePlayerData> lastWeakLeaderBoard = new List<FireBasePlayerData>();


    /// <summary>
    /// Compared with the server's versions/value in gen_versionsdo and stamped into every
    /// NoticeRes.
    /// </summary>
    public static string version = "1.18";
    public GUISkin fb_GUISkin;

    private Vector2 controlsScrollViewVector = Vector2.zero;
    /// <summary>
    /// Pending notices: gen_GetEmail and LoadMail add to it, ShowMail drains it into MailManager,
    /// and SaveMail stores whatever is left on destroy.
    /// </summary>
    private List<GetNotice> noticeList = new List<GetNotice>();

    /// <summary>
    /// Creates a GUID on first read and keeps it in PlayerPrefs under "ID", so it stays the same
    /// across sessions and is never empty. It names the player's node at the root and is matched
    /// against private notice keys.
    /// </summary>
    private string id
    {
        get
        {
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("ID")))
            {
                PlayerPrefs.SetString("ID", Guid.NewGuid().ToString());
            }
            return PlayerPrefs.GetString("ID");
        }
    }

    /// <summary>
    /// Upper bound on logText length in characters; DebugLog trims whole lines from the front to
    /// stay under it.
    /// </summary>
    private const int kMaxLogSize = 16382;
    private string logText = string.Empty;

    /// <summary>
    /// Set by AddScore before the transaction runs and read by AddScoreTransaction.
    /// </summary>
    private int score = 100;

    private Vector2 scrollViewVector = Vector2.zero;

    protected bool UIEnabled = true;

    /// <summary>
    /// Starts as unavailable, so IsFireBaseAvailable returns false until the dependency check has
    /// finished successfully.
    /// </summary>
    private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

    /// <summary>
    /// Integer week bucket from the local day of year. Days 1 to 6 give 0, day 7 gives 1 and day
    /// 365 gives 52, so values run from 0 to 52, the 53 buckets GetPreWeak wraps over.
    /// </summary>
    public int weakOfYear
    {
        get
        {
            return DateTime.Now.DayOfYear / 7;
        }
    }

    #region  初始化

    void Awake()
    {
        // The last manager to wake becomes the static instance.
        FirebaseManager.instance = this;
    }

    // Use this for initialization
    protected virtual void Start()
    {
        // Firebase setup and the first leaderboard subscription wait for the dependency check; the
        // mail loading and mail coroutine below start at once without waiting for it.
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
       {
           dependencyStatus = task.Result;
           if (dependencyStatus == DependencyStatus.Available)
           {
               InitializeFirebase();

               GetLeaderboard();
           }
           else
           {
               Debug.LogError(
                 "Could not resolve all Firebase dependencies: " + dependencyStatus);
           }
       });

        // Restores saved notices before ShowMail's first pass, so they are delivered with the
        // rest.
        LoadMail();

        StartCoroutine(ShowMail());
    }

    void OnDestroy()
    {
        // Queued mail and this week's top ranks are written to PlayerPrefs here, so they carry
        // over to the next session.
        SaveMail();

        SaveWeakRank();

        // The database's events outlive this object: a destroyed manager must not hear them.
        if (dataManagerRef != null)
        {
            dataManagerRef.ValueChanged -= GetDataManagerInfo;
        }
        if (leaderBoardQuery != null)
        {
            leaderBoardQuery.ValueChanged -= HandleValueChanged;
        }

        if (th != null)
        {
            th.Abort();
        }
    }

    protected virtual void InitializeFirebase()
    {
        FirebaseApp app = FirebaseApp.DefaultInstance;

        // The fixed address is only a fallback: it is replaced right after by the app's configured
        // database URL whenever one is set.
        FirebaseEditorExtensions.SetEditorDatabaseUrl(app, "https://test-db.example");

        if (app.Options.DatabaseUrl != null)
            FirebaseEditorExtensions.SetEditorDatabaseUrl(app, app.Options.DatabaseUrl);

        else
            Debug.LogError(" -----------------------");
    }

    #endregion

    /// <summary>
    /// 初始化  的时候 检查本地的记录是否为空
    /// </summary>
    void CheckDatabase()
    {
        // Deletes the board from three weeks back, for example Leaders52 during week 2, then
        // starts listening to the current week's board.
        string preLeaderBoardStr = "Leaders" + GetPreWeak(3);

        DatabaseReference preReference = FirebaseDatabase.DefaultInstance.GetReference(preLeaderBoardStr);

        preReference.RemoveValueAsync();

        LoadLeaderBoard(curWeakLeaderBoard, GetPreWeak(0));

    }


    #region  调试用

    // Update is called once per frame
    void Update()
    {
        // Debug keys: B logs the local id, N adds a coin reward mail locally, and K writes one
        // notice into datamanager/notice, the node gen_noticedo reads.
        if (Input.GetKeyDown(KeyCode.B))
        {
            Debug.Log(id);
        }
        if (Input.GetKeyDown(KeyCode.N))
        {
             MailManager.instance.AddMessage(new RewardData(RewardType.coin, 10, 0), "System", "Get Your Reward!", string.Empty, true);
        }
        if (Input.GetKeyDown(KeyCode.K))
        {
            
            DatabaseReference reference = FirebaseDatabase.DefaultInstance.RootReference.Child("datamanager");

            Debug.Log("收到 点击 ");
            Dictionary<string, System.Object> _notices = new Dictionary<string, System.Object>();
            _notices.Add("00000000-0000-0000-0000-000000000000_9910_no", new oneMassage("coin", "30", "Thanks for your feedback. We will fix it as soon as possible!"));

            foreach (var item in _notices)
            {
                // Each value is serialized by JsonUtility and written under its key, replacing any
                // notice already stored there.
                reference.Child("notice").Child(item.Key).SetRawJsonValueAsync(JsonUtility.ToJson(item.Value));
            }

            Dictionary<string, System.Object> childUpdates = new Dictionary<string, System.Object>();
        }


    }
    #endregion

    protected void LoadLeaderBoard(List<FireBasePlayerData> tarLeaderBoard, int tarWeak)
    {
        // Listens to Leaders<tarWeak> ordered by score; the handler refills tarLeaderBoard on
        // every change, so the list stays empty until the first snapshot arrives.
        string nameStr = "Leaders" + tarWeak;
        DatabaseReference _dataBase = FirebaseDatabase.DefaultInstance.GetReference(nameStr);
        _dataBase.OrderByChild("score").ValueChanged += (sender2, e2) => HandleValueChanged(sender2, e2, tarLeaderBoard, tarWeak);
    }


    void HandleValueChanged(object sender, ValueChangedEventArgs e2, List<FireBasePlayerData> tarLeaderBoard, int tarWeak)
    {
        if (e2.DatabaseError != null)
        {
            Debug.LogError(e2.DatabaseError.Message);
            return;
        }

        Debug.Log("Received values for Leaders.weak:" + tarWeak);
        // The list is rebuilt from scratch on each snapshot rather than patched.
        tarLeaderBoard.Clear();
        if (e2.Snapshot != null && e2.Snapshot.ChildrenCount > 0)
        {
            foreach (var childSnapshot in e2.Snapshot.Children)
            {
                if (childSnapshot.Child("score") == null
                    || childSnapshot.Child("score").Value == null)
                {
                    Debug.LogError("Bad data in sample.  Did you forget to call SetEditorDatabaseUrl with your project id?");
                    // One child without a score stops the loop, leaving the list with only the
                    // entries read before it.
                    break;
                }
                else
                {
                    Debug.Log("Leaders entry : " +
                        childSnapshot.Child("id").Value + " - " + childSnapshot.Child("score").Value);

                    FireBasePlayerData _playerData = new FireBasePlayerData();

                    _playerData.id = childSnapshot.Child("id").Value.ToString();
                    _playerData.name = childSnapshot.Child("name").Value.ToString();
                    _playerData.iconUrl = childSnapshot.Child("iconUrl").Value.ToString();
                    _playerData.recordLevel = childSnapshot.Child("recordLevel").Value.ToString();
                    _playerData.score = childSnapshot.Child("score").Value.ToString();

                    // The query yields ascending scores, so inserting each at the front leaves the
                    // list highest first; for example, 10, 40, 90 become 90, 40, 10.
                    tarLeaderBoard.Insert(0, _playerData);
                }
            }
        }
    }

    public void DebugLog(string s)
    {
        Debug.Log(s);
        logText += s + "\n";

        // Drops whole lines from the front until the text fits. Every append ends in a newline, so
        // a single line longer than the cap is removed entirely rather than cut.
        while (logText.Length > kMaxLogSize)
        {
            int index = logText.IndexOf("\n");
            logText = logText.Substring(index + 1);
        }

        scrollViewVector.y = int.MaxValue;
    }

    TransactionResult AddScoreTransaction(MutableData mutableData)
    {
        // The node's value arrives as a list when it holds array-like data; anything else,
        // including an empty node, starts a new list.
        List<object> leaders = mutableData.Value as List<object>;

        if (leaders == null)
        {
            leaders = new List<object>();
        }
        else if (mutableData.ChildrenCount >= FirebaseManager.MaxScores)
        {
            long minScore = long.MaxValue;
            object minVal = null;
            foreach (var child in leaders)
            {
                // Entries that are not key-value maps are ignored when looking for the lowest
                // score.
                if (!(child is Dictionary<string, object>))
                    continue;
                long childScore = (long)((Dictionary<string, object>)child)["score"];
                if (childScore < minScore)
                {
                    minScore = childScore;
                    minVal = child;
                }
            }

            if (minScore > score)
            {
                return TransactionResult.Abort();
            }

            leaders.Remove(minVal);
        }

        Dictionary<string, object> newScoreMap = new Dictionary<string, object>();
        newScoreMap["id"] = id;
        // Uses the Facebook name and picture when a name is known; otherwise the name is built
        // from the local id, and the id is also stored as iconUrl.
        if (FacebookManager.instance != null && !string.IsNullOrEmpty(FacebookManager.instance.playerName))
        {
            newScoreMap["name"] = FacebookManager.instance.playerName;
            newScoreMap["iconUrl"] = FacebookManager.instance.playerIconUrl;
        }
        else
        {
            newScoreMap["name"] = "new user" + id;
            newScoreMap["iconUrl"] = id;
        }
        newScoreMap["score"] = this.score;
        newScoreMap["recordLevel"] = GameData.instance.MaxRecordLevelId;

        leaders.Add(newScoreMap);

        // Writing back the whole list is what commits the change; the database may run this method
        // again if the node changed in the meantime.
        mutableData.Value = leaders;

        return TransactionResult.Success(mutableData);
    }



    public void AddScore()
    {
        // A zero total score is rejected; the id check cannot fail, since the id property creates
        // an id when one is missing.
        score = GameData.instance.TotalScore;

        if (score == 0 || string.IsNullOrEmpty(id))
        {
            DebugLog("invalid score or id.");
            return;
        }

        DebugLog(System.String.Format("Attempting to add score {0} {1}", id, score.ToString()));

        // Targets the current week's board, for example Leaders10 during week 10.
        string leaderBoardStr = "Leaders" + GetPreWeak(0);

        DatabaseReference reference = FirebaseDatabase.DefaultInstance.GetReference(leaderBoardStr);

        DebugLog("Running Transaction...");

        // Use a transaction to ensure that we do not encounter issues with
        // simultaneous updates that otherwise might create more than MaxScores top scores.
        reference.RunTransaction(AddScoreTransaction)
          .ContinueWith(task =>
          {
              // The continuation only logs; nothing is retried on failure.
              if (task.Exception != null)
              {
                  DebugLog(task.Exception.ToString());
              }
              else if (task.IsCompleted)
              {
                  DebugLog("Transaction complete.");
              }
          });
    }


    /// <summary>
    /// Returns the week preOffset weeks before the current one, wrapping through 53 buckets: at
    /// week 0 an offset of 1 gives 52, and at week 10 an offset of 0 gives 10.
    /// </summary>
    public int GetPreWeak(int preOffset = 1)
    {
        return (weakOfYear + 53 - preOffset) % 53;
    }

    private int lastWeakLoaded = -1;

    public List<FireBasePlayerData> GetLastWeakLeaderBoard()
    {
        // Subscribes once for each new previous week; the list returned on that call is still
        // empty and fills when the database answers.
        if (lastWeakLoaded != GetPreWeak(1))
        {
            lastWeakLoaded = GetPreWeak(1);
            LoadLeaderBoard(lastWeakLeaderBoard, lastWeakLoaded);
        }

        return lastWeakLeaderBoard;
    }

    /// <summary>
    /// Linear search of the current week's board; returns the stored object itself, not a copy, or
    /// null when no entry has that id.
    /// </summary>
    public FireBasePlayerData GetPersonDataById(string id)
    {
        FireBasePlayerData _data = null;

        for (int i = 0; i < curWeakLeaderBoard.Count; i++)
        {
            if (curWeakLeaderBoard[i].id == id)
            {
                return curWeakLeaderBoard[i];
            }
        }

        return _data;
    }
    /// <summary>
    /// Gets the player rank.
    /// </summary>
    /// <returns>The player rank.</returns>
    /// <param name="leaderBoard">Leader board.</param>
    public int GetPlayerRank(List<FireBasePlayerData> leaderBoard)
    {
        int rank = -1;      //  -1为查找失败   0是未入榜；其他数值为名次

        if (!IsFireBaseAvailable())
            return rank;

        Debug.LogError("leaderBoard.Count:" + leaderBoard.Count);

        // An empty board also yields -1; otherwise the result is one more than the position the
        // player's total score would take on a board sorted highest first.
        if (leaderBoard.Count > 0)
        {
            int start = 0;
            int end = leaderBoard.Count - 1;
            int half = (end + start) / 2;

            rank = HalfSearch(leaderBoard, start, end, half) + 1;
        }

        return rank;
    }

    /// <summary>
    /// Binary search over a list sorted by descending score for the index where the player's total
    /// would go; an equal score goes before the matching entry. For scores 300, 200, 100 and a
    /// total of 150, the search ends at index 2 and GetPlayerRank returns 3; a total of 400 returns
    /// index 0.
    /// </summary>
    int HalfSearch(List<FireBasePlayerData> leaderBoard, int start, int end, int half)
    {
        // half is read before the end test, but it still lands inside the list once start passes
        // end; for example, start 0 and end -1 give 0, because integer division truncates toward
        // zero.
        int _standScore = int.Parse(leaderBoard[half].score);

        if (start > end)        //  找到位置了
        {
            return ((GameData.instance.TotalScore < _standScore) ? (half + 1) : half);
        }

        if (GameData.instance.TotalScore < _standScore)         //  在后面找
        {
            int _start = half + 1;
            int _end = end;
            int _half = (_end + _start) / 2;

            return HalfSearch(leaderBoard, _start, _end, _half);
        }
        else                                                   //  在前面找
        {
            int _start = start;
            int _end = half - 1;
            int _half = (_end + _start) / 2;

            return HalfSearch(leaderBoard, _start, _end, _half);
        }
    }

    public bool IsFireBaseAvailable()
    {
        return (dependencyStatus == DependencyStatus.Available);
    }

    /// <summary>
    /// 保存历史Rank数据
    /// </summary>
    public void SaveWeakRank()
    {
        // Sorting never stops before passing index 10, so the first ten rows written below are in
        // order; myIndex is the player's position, or -1.
        int myIndex = FastSort(listLeaderBoard, listLeaderBoard.Count);

        string _str = string.Empty;

        // Each row is index,id,name,recordLevel,score,iconUrl,lastUpdateTime ended by '/'. The
        // player's own row is appended after the top ten, so it appears twice when it is also
        // among them.
        for (int i = 0; i < 10 && i < listLeaderBoard.Count; i++)
        {
            _str += i.ToString() + ",";
            _str += listLeaderBoard[i].id + ",";
            _str += listLeaderBoard[i].name + ",";
            _str += listLeaderBoard[i].recordLevel + ",";
            _str += listLeaderBoard[i].score + ",";
            _str += listLeaderBoard[i].iconUrl + ",";
            _str += listLeaderBoard[i].lastUpdateTime + "/";
        }
        if (myIndex != -1)
        {
            _str += myIndex.ToString() + ",";
            _str += listLeaderBoard[myIndex].id + ",";
            _str += listLeaderBoard[myIndex].name + ",";
            _str += listLeaderBoard[myIndex].recordLevel + ",";
            _str += listLeaderBoard[myIndex].score + ",";
            _str += listLeaderBoard[myIndex].iconUrl + ",";
            _str += listLeaderBoard[myIndex].lastUpdateTime + "/";
        }


        // Stored per week number, so GetLastWeakInfo reads this key back during the following
        // week.
        PlayerPrefs.SetString("weakRank" + GetPreWeak(0), _str);
    }

    /// <summary>
    /// 获取上周的记录信息
    /// </summary>
    /// <returns></returns>
    public List<FireBasePlayerData> GetLastWeakInfo()
    {
        List<FireBasePlayerData> _list = new List<FireBasePlayerData>();

        string _str = PlayerPrefs.GetString("weakRank" + GetPreWeak(1), string.Empty);

        if (!string.IsNullOrEmpty(_str))
        {

            // The text ends with '/', so the split leaves a trailing empty piece; that piece, like
            // any row with fewer than seven fields, is skipped.
            string[] _message = _str.Split('/');

            for (int i = 0; i < _message.Length; i++)
            {
                string[] _deitalMessage = _message[i].Split(',');

                if (_deitalMessage.Length < 7)
                {
                    continue;
                }

                FireBasePlayerData _value = new FireBasePlayerData();

                _value.index = _deitalMessage[0];
                _value.id = _deitalMessage[1];
                _value.name = _deitalMessage[2];
                _value.recordLevel = _deitalMessage[3];
                _value.score = _deitalMessage[4];
                _value.iconUrl = _deitalMessage[5];
                _value.lastUpdateTime = _deitalMessage[6];

                _list.Add(_value);
            }

        }

        return _list;
    }

    /// <summary>
    /// 根据FaceBook  Id   查找排行榜上是否存在该玩家
    /// </summary>
    /// <param name="_faceBookId"></param>
    /// <returns></returns>
    public FireBasePlayerData GetPlayerInfoByFaceBookId(string _faceBookId)
    {
        FireBasePlayerData _playerData = null;
        // Returns a copy of the first entry whose faceBookId matches, or null. Entries without a
        // Facebook id keep an empty string, so an empty argument matches the first of them.
        for (int i = 0; i < listLeaderBoard.Count; i++)
        {
            if (listLeaderBoard[i].faceBookId == _faceBookId)
            {
                _playerData = FireBasePlayerData.EqualOther(listLeaderBoard[i]);
                break;
            }
        }
        return _playerData;
    }

    // 用来搜索 当前 周 的排行榜
    void GetCurLeaderboardNew()
    {
        var _board = FirebaseDatabase.DefaultInstance.RootReference.OrderByChild("score");
        Task<DataSnapshot> DBTask = FirebaseDatabase.DefaultInstance.RootReference.GetValueAsync();
    }

    #region  邮件服务器

    IEnumerator ShowMail()
    {
        // Checks every five seconds; when MailManager is absent, the notices stay queued for a
        // later pass or for SaveMail.
        yield return new WaitForSeconds(5f);
        Debug.Log("正在检测 邮件");
        if (MailManager.instance != null)
        {
            while (noticeList.Count > 0)
            {
                MailManager.instance.AddMessage(noticeList[0]);
                noticeList.RemoveAt(0);
                Debug.Log("已经将 邮件放入到了 邮件中");
            }
        }
        // Starting a fresh coroutine as this one ends keeps the check repeating for the object's
        // lifetime.
        StartCoroutine(ShowMail());
    }

    void SaveMail()
    {
        // Notices are joined with '∫', the separator LoadMail splits on.
        string _str = string.Empty;
        foreach (var item in noticeList)
        {
            if (item != null)
            {
                _str += NoticeToString(item) + '∫';
            }
        }

        // Nothing is written when the queue is empty, which leaves the key as LoadMail cleared it.
        if (!string.IsNullOrEmpty(_str))
        {
            PlayerPrefs.SetString("NoInstantiateMail", _str);
            Debug.Log("已经保存了 没有  读到得  邮件");
        }
    }

    void LoadMail()
    {
        string _str = PlayerPrefs.GetString("NoInstantiateMail", string.Empty);
        if (string.IsNullOrEmpty(_str))
        {
            Debug.Log("保存得 邮件为空 ");
            return;
        }
        string[] _list = _str.Split('∫');
        for (int i = 0; i < _list.Length; i++)
        {
            if (!string.IsNullOrEmpty(_list[i]))
            {
                noticeList.Add(StringToNotice(_list[i]));
            }
        }

        // Clearing the key after loading restores each saved notice once; it is saved again only
        // if it is still undelivered on destroy.
        PlayerPrefs.SetString("NoInstantiateMail", string.Empty);
        Debug.Log("已添加 未度得 邮件");
    }

    string NoticeToString(GetNotice _notice)
    {
        // '_' parts the fields, so a '_' inside a text or link is kept as '‗' and read back as '_'.
        return _notice.noticeNub + "_" + _notice.bounsType + "_" + _notice.bounsCount.ToString() + "_" + _notice.bounsUseTime.ToString() + "_" + _notice.noticeFrom.Replace('_', '‗') + "_" + _notice.noticeValue.Replace('_', '‗') + "_" + _notice.picURL.Replace('_', '‗');
    }

    GetNotice StringToNotice(string _str)
    {
        if (_str == null)
        {
            return null;
        }

        GetNotice _notice = new GetNotice();
        // Expects the seven '_'-separated fields that NoticeToString writes; a notice saved
        // without a picture link still has a seventh, empty piece. For "n-1_coin_30_30_system_hi_"
        // the fields are n-1, coin, 30, 30, system, hi and an empty link.
        string[] _strArray = _str.Split('_');
        _notice.noticeNub = _strArray[0];
        _notice.bounsType = _strArray[1];
        _notice.bounsCount = int.Parse(_strArray[2]);
        _notice.bounsUseTime = int.Parse(_strArray[3]);
        _notice.noticeFrom = _strArray[4].Replace('‗', '_');
        _notice.noticeValue = _strArray[5].Replace('‗', '_');
        if (_strArray.Length > 6)
        {
            _notice.picURL = _strArray[6].Replace('‗', '_');
        }
        return _notice;
    }

    #endregion 
    #region 排行榜

    /// <summary>
    /// Live board from the root query, rebuilt on every change; SaveWeakRank sorts it in place and
    /// GetPlayerInfoByFaceBookId searches it.
    /// </summary>
    public List<FireBasePlayerData> listLeaderBoard = new List<FireBasePlayerData>();

    /// <summary>
    /// /// 获取当前 排行榜
    /// </summary>
    void GetLeaderboard()
    {
        // isManager is not set anywhere in this class, so while it stays false the datamanager
        // listener is added here.
        if (!isManager)
        {
            DatabaseReference _dataBaseRe = FirebaseDatabase.DefaultInstance.GetReference("datamanager");
            if (_dataBaseRe != null)
            {
                // The references are kept so OnDestroy can unsubscribe the same handlers.
                dataManagerRef = _dataBaseRe;
                _dataBaseRe.ValueChanged += GetDataManagerInfo;
            }
        }

        var _dataBase = FirebaseDatabase.DefaultInstance.RootReference;

        // WriteNewUser writes player records as children of the root, so the root ordered by score
        // serves as the leaderboard.
        leaderBoardQuery = _dataBase.OrderByChild("score");
        leaderBoardQuery.ValueChanged += HandleValueChanged;
    }

    private DatabaseReference dataManagerRef;
    private Query leaderBoardQuery;

    // 完成该转换
    void HandleValueChanged(object sender, ValueChangedEventArgs e2)
    {
        if (e2.DatabaseError != null)
        {
            Debug.LogError(e2.DatabaseError.Message);
            return;
        }

        Debug.Log("Received values for Leaders.weak:");

        listLeaderBoard.Clear();

        if (e2.Snapshot != null && e2.Snapshot.ChildrenCount > 0)
        {
            foreach (var childSnapshot in e2.Snapshot.Children)
            {
                if (childSnapshot.Child("score") == null
                    || childSnapshot.Child("score").Value == null)
                {
                    Debug.LogError("Bad data in sample.  Did you forget to call SetEditorDatabaseUrl with your project id?");
                    // Here a child without a score is skipped and reading goes on, so root nodes
                    // that are not player records, such as datamanager, do not cut the list short.
                    continue;
                }
                else
                {
                    FireBasePlayerData _playerData = new FireBasePlayerData();

                    _playerData.id = childSnapshot.Child("id").Value.ToString();
                    _playerData.name = childSnapshot.Child("name").Value.ToString();
                    _playerData.iconUrl = childSnapshot.Child("iconUrl").Value.ToString();
                    _playerData.recordLevel = childSnapshot.Child("recordLevel").Value.ToString();
                    _playerData.score = childSnapshot.Child("score").Value.ToString();

                    // index and faceBookId are optional children; when absent, they stay empty
                    // strings.
                    if (childSnapshot.Child("index").Value != null)
                    {
                        _playerData.index = childSnapshot.Child("index").Value.ToString();
                    }

                    if (childSnapshot.Child("faceBookId").Value != null)
                    {
                        _playerData.faceBookId = childSnapshot.Child("faceBookId").Value.ToString();
                    }

                    listLeaderBoard.Insert(0, _playerData);
                }
            }
        }
    }


    /// <summary>
    /// 获取 服务器传回的 总 数据 信息
    /// 1. facebook ， notice ，version
    /// </summary>
    private void GetDataManagerInfo(object sender, ValueChangedEventArgs valuerChanger)
    {

        // 根据服务器传来的信息来设置是否打开 FF 功能

        if (valuerChanger.DatabaseError != null)
        {
            Debug.LogError(valuerChanger.DatabaseError.Message);
            return;
        }
        if (sender != null)
        {
            Debug.Log(" 当前改变者 为 " + sender.ToString());
        }


        Debug.LogError("获取到数据信息");
        // Only the facebook, versions and notice children are acted on, matched
        // case-insensitively. Other children, such as the get and LetterOfThePlayer entries this
        // class writes, fall through. Writing them changes this node and runs the handler again,
        // and the PlayerPrefs flags keep notices from repeating.
        foreach (var childSnapshot in valuerChanger.Snapshot.Children)
        {
            switch (childSnapshot.Key.ToLower())
            {
                case "facebook":
                    gen_facebookdo(childSnapshot.Value.ToString());
                    break;
                case "versions":
                    gen_versionsdo(childSnapshot);
                    break;
                case "notice":
                    gen_noticedo(childSnapshot);
                    break;
                default:

                    break;
            }
        }
    }

    void gen_facebookdo(string _value)
    {
        string _faceMessage = _value.ToLower();
        // Only "yes", in any case, enables Facebook; any other value disables it.
        if (_faceMessage == "yes")
        {
            UISetManagerPanel.instance.CloseFaceBook(false);
            Debug.Log("已经打开了  facebook ");
        }
        else
        {
            UISetManagerPanel.instance.CloseFaceBook(true);
            Debug.Log("  facebook 功能 已经关闭 ");
        }
    }
    void gen_noticedo(DataSnapshot _value)
    {
        foreach (var item in _value.Children)
        {
            String _notKey = item.Key.ToString().ToLower();

            // Notice keys are lower-cased and split on '_' into a target, a number and an optional
            // flag, and they need at least the first two parts. The target is "all" or a player
            // id; an id matches because Guid.ToString produces lower-case text.
            String[] _Key = _notKey.Split('_');

            if (_Key[0] == "all")
            {
                string _allDone = PlayerPrefs.GetString("allNoticedo" + _Key[1], string.Empty);
                // Without a flag, or with the flag "no", a notice is delivered once and then
                // marked done under its number; any other flag delivers it on every change of the
                // node. So all_7 and all_7_no share the flag allNoticedo7, while all_7_yes arrives
                // each time.
                if (_Key.Length > 2)
                {
                    if (_Key[2].ToLower() == "no")
                    {
                        if (!string.IsNullOrEmpty(_allDone))
                        {
                            continue;
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(_allDone))
                    {
                        continue;
                    }
                }
                gen_GetEmail(item);
                PlayerPrefs.SetString("allNoticedo" + _Key[1], "1");
            }
            else if (_Key[0] == id)
            {
                string _privateDone = PlayerPrefs.GetString("plivateNoticedo" + _Key[1], string.Empty);
                if (_Key.Length > 2)
                {
                    if (_Key[2].ToLower() == "no")
                    {
                        if (!string.IsNullOrEmpty(_privateDone))
                        {
                            continue;
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(_privateDone))
                    {
                        continue;
                    }
                }

                gen_GetEmail(item);
                PlayerPrefs.SetString("plivateNoticedo" + _Key[1], "1");

                DatabaseReference _dataBaseRe = FirebaseDatabase.DefaultInstance.GetReference("datamanager");
                NoticeRes _res = new NoticeRes(id, "get");

                // Each private delivery writes a reply under datamanager/get, replacing the
                // previous reply.
                _dataBaseRe.Child("get").SetRawJsonValueAsync(JsonUtility.ToJson(_res));

            }
        }
    }

    void gen_GetEmail(DataSnapshot _value)
    {
        GetNotice _notice = new GetNotice();
        _notice.noticeNub = _value.Key.Replace('_', '-');   // the notice's key, without the mail format's separator
        // Missing children leave the defaults: bounsCount 0, bounsUseTime 30 and empty texts.
        foreach (var item in _value.Children)
        {
            switch (item.Key.ToString())
            {
                case "bounsType":
                    _notice.bounsType = item.Value.ToString();
                    break;
                case "bounsCount":
                    _notice.bounsCount = int.Parse(item.Value.ToString());
                    break;
                case "bounsUseTime":
                    if (item.Value != null)
                    {
                        _notice.bounsUseTime = int.Parse(item.Value.ToString());
                    }
                    break;
                case "noticeFrom":
                    _notice.noticeFrom = item.Value.ToString();
                    break;
                case "noticeValue":
                    _notice.noticeValue = item.Value.ToString();
                    break;
                case "picURL":
                    if (item.Value != null)
                    {
                        _notice.picURL = item.Value.ToString();
                    }
                    break;
                default:

                    break;
            }
        }
        // The notice reaches MailManager only on ShowMail's next pass.
        noticeList.Add(_notice);
    }

    /// <summary>
    /// 检测当前版本是否为 最新版
    /// </summary>
    /// <param name="_value"></param>
    void gen_versionsdo(DataSnapshot _value)
    {
        // A server version that differs from the local one in either direction sends the
        // versionDifrient notice once per server version; for example, server 1.19 against local
        // 1.18 sets the flag versionDifrient1.19.
        string _version = _value.Child("value").Value.ToString();

        if (string.Compare(_version, version) != 0)      // 过去得版本  变更
        {
            string _vers = PlayerPrefs.GetString("versionDifrient" + _version, string.Empty);
            if (!string.IsNullOrEmpty(_vers))
            {
                return;
            }
            gen_GetEmail(_value.Child("versionDifrient"));
            PlayerPrefs.SetString("versionDifrient" + _version, "1");
        }
        else
        {
            // Sent once, and only when the server has a notice for this version.
            string _vers = PlayerPrefs.GetString("versionNow" + _version, string.Empty);
            if (!string.IsNullOrEmpty(_vers) || _value.Child("versionNow" + _version).Value == null)
            {
                return;
            }
            gen_GetEmail(_value.Child("versionNow" + _version));
            PlayerPrefs.SetString("versionNow" + _version, "1");
        }
    }


    /// <summary>
    /// sent  feedback 。。//   反馈给 服务器
    /// </summary>
    public void ContactUs(string _value)
    {
        if (string.IsNullOrEmpty(_value))
        {
            return;
        }
        var _feedback = new NoticeRes(id, _value);

        DatabaseReference _dataBaseRe = FirebaseDatabase.DefaultInstance.RootReference.Child("datamanager").Child("LetterOfThePlayer");

        // Stored under the player's id, so a newer message replaces the earlier one from the same
        // player.
        _dataBaseRe.Child(id).SetRawJsonValueAsync(JsonUtility.ToJson(_feedback));
    }

    #endregion


    #region  更新排行榜信息 更新排行榜信息

    /// <summary>
    /// 对整个排行榜从大到小的排名 并获取自己所处的位置
    /// </summary>
    public int UpdateRankArray(List<FireBasePlayerData> tarLeaderBoard)
    {
        // Sorts the given list in place, highest score first, and returns the player's index, or
        // -1.
        return FastSort(tarLeaderBoard, tarLeaderBoard.Count);
    }
    //  快速排序  最好： 只做 一次 的情况
    int FastSort(List<FireBasePlayerData> tarLeaderBoard, int _count)
    {
        int _selfLocation = -1;
        for (int i = 0; i < _count; i++)        // 一直遍历下去
        {

            int _maxScore = int.Parse(tarLeaderBoard[i].score);
            for (int j = i + 1; j < tarLeaderBoard.Count; j++)
            {
                int _curScore = int.Parse(tarLeaderBoard[j].score);
                if (_curScore > _maxScore)
                {
                    _maxScore = _curScore;

                    // Position i takes the later entry, and a copy of the old entry goes to j.
                    FireBasePlayerData _value = FireBasePlayerData.EqualOther(tarLeaderBoard[i]);
                    tarLeaderBoard[i] = tarLeaderBoard[j];
                    tarLeaderBoard[j] = _value;
                }
            }

            bool isSelf = false;
            if (tarLeaderBoard[i].id == id)
            {
                isSelf = true;
                _selfLocation = i;
            }
            if (isSelf && i > 10)
            {
                break;
            }
        }

        return _selfLocation;
    }

    public void DeleteUserDateById(string _id)
    {
        var reference = FirebaseDatabase.DefaultInstance.RootReference;

        // Setting null removes the node, which drops the player from the root leaderboard.
        reference.Child(_id).SetValueAsync(null);
    }
    public FireBasePlayerData playerFirebaseData
    {
        // Built from PlayerPrefs and GameData on first use; later reads return the same object
        // without refreshing it.
        get
        {
            if (myUser == null)
            {
                ChangeUploadInfo();
            }
            return myUser;
        }
    }

    /// <summary>
    /// firebase  的 名称就是 这个 id  
    /// </summary>
    public void ChangeUploadInfo()
    {
        // Refreshes every field: name, Facebook id and picture from PlayerPrefs, score, level and
        // coins from GameData, the local GUID as id and the current UTC time.
        if (myUser == null)
        {
            myUser = new FireBasePlayerData();
        }

        myUser.name = PlayerPrefs.GetString("playerName");

        myUser.faceBookId = PlayerPrefs.GetString("playerId");

        myUser.iconUrl = PlayerPrefs.GetString("playerUrl");

        myUser.id = id;

        myUser.score = GameData.instance.TotalScore.ToString();

        myUser.recordLevel = GameData.instance.MaxRecordLevelId.ToString();

        myUser.totleCoin = GameData.instance.Coin.ToString();

        myUser.lastUpdateTime = DateTime.UtcNow.ToString();
    }

    private FireBasePlayerData myUser;


    private void WriteNewUser()
    {
        // The first write builds the whole record; later writes refresh only score, level, coins
        // and time, keeping the name and Facebook fields from the last ChangeUploadInfo.
        if (myUser == null)
        {
            myUser = new FireBasePlayerData();
            ChangeUploadInfo();
        }
        else
        {
            myUser.score = GameData.instance.TotalScore.ToString();

            myUser.recordLevel = GameData.instance.MaxRecordLevelId.ToString();

            myUser.totleCoin = GameData.instance.Coin.ToString();


            myUser.lastUpdateTime = DateTime.UtcNow.ToString();
        }
        var reference = FirebaseDatabase.DefaultInstance.RootReference;

        string json = JsonUtility.ToJson(myUser);

        // The record replaces the root node named by the local id, which the root leaderboard
        // listener then picks up.
        reference.Child(myUser.id).SetRawJsonValueAsync(json);
    }

    /// <summary>
    /// Writes the player's record a second later; calls within that second write it once.
    /// </summary>
    public void UpdateScoreAndLevel()
    {
        // Stopping by name works only because the coroutine is also started by name; restarting it
        // moves the write to one second after the latest call.
        StopCoroutine("Test");

        StartCoroutine("Test");
    }

    IEnumerator Test()
    {
        yield return new WaitForSeconds(1f);

        WriteNewUser();
    }

    /// <summary>
    /// Scans from _index, 10 by default, for the first entry whose score is at most _score,
    /// assuming highest-first order, and returns -1 when none is found. Scores 80, 60, 40 at
    /// indices 10 to 12 and a score of 50 give 12.
    /// </summary>
    public int GetIndex(List<FireBasePlayerData> leaderBoard, int _score, int _index = 10)
    {
        for (int i = _index; i < leaderBoard.Count; i++)
        {
            if (_score >= int.Parse(leaderBoard[i].score))
            {
                return i;
            }
        }
        return -1;
    }

    #endregion


    #region  单例设置

    private Thread th;


    /// <summary>
    /// Set in Awake; other classes reach the manager through it.
    /// </summary>
    public static FirebaseManager instance;

    private bool isManager = false;

    #endregion


    #region  等待更新的线程

    private Thread UpdateScoreTh;

    private bool isUpdate;

    #endregion



}
