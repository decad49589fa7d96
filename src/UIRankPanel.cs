/*
 * Runs the leaderboard panel, whose three tabs show the global ranking, the player's Facebook
 * friends ranked by score, and last week's saved ranking, all read from FirebaseManager. Init
 * stores the day of the week in td, checks whether a weekly reward is due and caches last week's
 * data. ShowPanel runs Init on first use, then opens the panel on the global tab. Update counts
 * down to the end of the week from td and the clock. The weekly reward is chosen from the player's
 * rank and sent as mail through MailManager, and the week it was sent for is kept in PlayerPrefs.
 */
using DG.Tweening;
using Firebase;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIRankPanel : UIPanelBase {
    public UnityEngine.Sprite sprDefaultIcon;
    public Button btnGameRank;
    public Button btnFriendRank;
    public Button btnLastWeakRank;
    public Sprite sprToggleOn;
    public Sprite sprToggleOff;
    public Text Name;
    public Text ShowTime;
    /// <summary>
    /// Seconds elapsed since Sunday 00:00, built in Update.
    /// </summary>
    private float NowTime;//now time
    /// <summary>
    /// Day index with Sunday as 0 through Saturday as 6, set once in Init.
    /// </summary>
    private int td = 0;
    private int hour = 0;
    private int minute = 0;
    private int second = 0;
    private float RemainingTime;
    /// <summary>
    /// Seconds in a week, 7 × 24 × 3600, so the countdown reaches zero at the next Sunday 00:00.
    /// </summary>
    private int endtime = 604800;

    #region firebase
    public PlayerRank[] otherRanks;
    public PlayerRank myRanks;
    public static UIRankPanel instance;
    private List<FireBasePlayerData> lastWeakInfo;
    #endregion
    /// <summary>
    /// Week number last rewarded; -1 until it is read from PlayerPrefs.
    /// </summary>
    private int lastGetRewardWeak = -1;
    /// <summary>
    /// Cleared once whole days remain, so Update stops after writing the day text.
    /// </summary>
    private bool isShowEndTime = true;

    public override void Awake() {
        instance = this;
    }
    public override void Init() {
        gameObject.SetActive(false);
        CheckRankReward();
        DayOfWeek day = DateTime.Now.DayOfWeek;
        // Maps DayOfWeek to 0 to 6 with Sunday as 0; td is set only here, so Update keeps using
        // the day seen at Init.
        switch (day) {
            case DayOfWeek.Sunday:
                td = 0;
                break;
            case DayOfWeek.Monday:
                td = 1;
                break;
            case DayOfWeek.Tuesday:
                td = 2;
                break;
            case DayOfWeek.Wednesday:
                td = 3;
                break;
            case DayOfWeek.Thursday:
                td = 4;
                break;
            case DayOfWeek.Friday:
                td = 5;
                break;
            case DayOfWeek.Saturday:
                td = 6;
                break;
            default:
                break;
        }
        Debug.LogError("排名功能 已经 加载");
        lastWeakInfo = FirebaseManager.instance.GetLastWeakInfo();
        isInit = true;
    }
    public void Update() {
        if (!isShowEndTime) return;

        int h = DateTime.Now.Hour;
        int m = DateTime.Now.Minute;
        int s = DateTime.Now.Second;

        // Tuesday 10:30:15 gives 2 × 86400 + 37800 + 1800 + 15 = 212415 seconds.
        NowTime = td * 24 * 3600 + h * 3600 + m * 60 + s;  //turn the current time of the week into seconds
        // For that example, 604800 − 212415 = 392385 seconds remain.
        RemainingTime = endtime - NowTime;  //一周 有 604800 秒 7 * 24 * 3600  距离结束的剩余时间
        second = (int)RemainingTime;
        minute = 0;
        hour = 0;
        // 392385 seconds become 6539 minutes and 45 seconds, then 108 hours and 59 minutes; 108 /
        // 24 gives 4 days.
        if (second > 60) {
            minute = second / 60;
            second = second % 60;
        }
        if (minute > 60) {
            hour = minute / 60;
            minute = minute % 60;
        }
        TimeSpan ts = new TimeSpan(0, 0, second);
        int dayRemaining = hour / 24;
        // With at least one full day left, only the day count is written and the countdown stops;
        // under a day, the clock text is rewritten every frame.
        if (dayRemaining > 0) {
            ShowTime.text = "Re-rank remaining " + dayRemaining + " Days Left.";
            isShowEndTime = false;
        }
        else {
            ShowTime.text = hour.ToString("00") + ":" + minute.ToString("00") + ":" + second.ToString("00");
        }
    }
    public Text txtPlayerRank;
    /// <summary>
    /// Indexed by GetRankReward: 0 to 2 for ranks 1 to 3, 3 for ranks 4 to 10, 4 for 11 to 100, 5
    /// for 101 to 500, and 6 for all others.
    /// </summary>
    List<RewardData> listReward = new List<RewardData>();

    public void CheckRankReward() {
        // The list is rebuilt on each call, so it is cleared first to avoid duplicate entries.
        listReward.Clear();
        listReward.Add(new RewardData(RewardType.randRangeTip, 10, 0));
        listReward.Add(new RewardData(RewardType.randRangeTip, 7, 0));
        listReward.Add(new RewardData(RewardType.randRangeTip, 5, 0));
        listReward.Add(new RewardData(RewardType.randRangeTip, 3, 0));
        listReward.Add(new RewardData(RewardType.randRangeTip, 2, 0));
        listReward.Add(new RewardData(RewardType.randRangeTip, 1, 0));
        listReward.Add(new RewardData(RewardType.chooseTip, 2, 0));
        lastGetRewardWeak = PlayerPrefs.GetInt("lastGetRewardWeak", -1);
        // On first run the current week is stored as already handled, so no reward is given until
        // the week number changes.
        if (lastGetRewardWeak == -1) {
            PlayerPrefs.SetInt("lastGetRewardWeak", FirebaseManager.instance.weakOfYear);
            lastGetRewardWeak = FirebaseManager.instance.weakOfYear;
        }
        // Any different week, earlier or later, triggers one reward; GetRankReward then stores the
        // current week so the reward is not repeated.
        if (lastGetRewardWeak != FirebaseManager.instance.weakOfYear) {
            //发放奖励
            GetRankReward();
        }
    }
    public void ShowGlobleRank() {

        // The result is used as a 0-based index into listLeaderBoard, with -1 meaning the player
        // was not found.
        int myIndex = FirebaseManager.instance.UpdateRankArray(FirebaseManager.instance.listLeaderBoard);
        Debug.Log("当前获取到的  数据总数" + FirebaseManager.instance.listLeaderBoard.Count + "当前玩家在 " + myIndex);
        for (int i = 0; i < otherRanks.Length; i++) {
            if (i < FirebaseManager.instance.listLeaderBoard.Count) {
                otherRanks[i].gameObject.SetActive(true);
                otherRanks[i].SetRank(FirebaseManager.instance.listLeaderBoard[i], i + 1);
            }
            else {
                otherRanks[i].gameObject.SetActive(false);
            }
        }
        if (myIndex == -1) {
            // When the player is absent, their score is sent instead and the own-rank row keeps
            // its previous state.
            FirebaseManager.instance.UpdateScoreAndLevel();//更新当前玩家分数（并发送到数据库）
        }
        else {
            myRanks.gameObject.SetActive(true);
            myRanks.SetMyRank(myIndex + 1);
        }
    }

    public void ShowFriendRank() {
        string myid = PlayerPrefs.GetString("ID");//玩家ID
        List<FireBasePlayerData> firebaseDataInfo = new List<FireBasePlayerData>();
        bool isContain = false;
        for (int i = 0; i < FacebookManager.instance.listFriends.Count; i++) {
            // Each friend entry is cast to a dictionary, and its "id" value is used to look up
            // that friend in Firebase.
            Dictionary<string, object> teamUserData = (Dictionary<string, object>)FacebookManager.instance.listFriends[i];
            FireBasePlayerData friend = FirebaseManager.instance.GetPlayerInfoByFaceBookId(teamUserData["id"].ToString());
            firebaseDataInfo.Add(friend);
            // Friends are matched on the "ID" pref, but the player's row below is found by
            // faceBookId against the "playerId" pref.
            if (friend.id == myid) {
                isContain = true;
            }
        }

        // The player's own data is added so that they always appear among the friends.
        if (!isContain) {
            firebaseDataInfo.Add(FirebaseManager.instance.playerFirebaseData);
        }
        //根据当前的 分数进行 排序
        int maxScore;
        int otherScore;
        int myIndex = -1;//我的当前的排名
        // Descending selection-style sort: any later entry scoring above the best so far is
        // swapped into slot i; scores 5, 9, 7 become 9, 5, 7 and then 9, 7, 5. int.Parse throws on
        // a score that is not a number.
        for (int i = 0; i < firebaseDataInfo.Count; i++) {
            maxScore = int.Parse(firebaseDataInfo[i].score);
            for (int j = i + 1; j < firebaseDataInfo.Count; j++) {
                otherScore = int.Parse(firebaseDataInfo[j].score);
                if (otherScore > maxScore) {
                    maxScore = otherScore;
                    FireBasePlayerData f = FireBasePlayerData.EqualOther(firebaseDataInfo[j]);
                    firebaseDataInfo[j] = firebaseDataInfo[i];
                    firebaseDataInfo[i] = f;

                }
            }
            // Checked after slot i is final, so myIndex matches the displayed order.
            if (firebaseDataInfo[i].faceBookId == PlayerPrefs.GetString("playerId")) {
                myIndex = i;
            }
        }
        for (int i = 0; i < otherRanks.Length; i++) {
            if (i < firebaseDataInfo.Count) {
                otherRanks[i].gameObject.SetActive(true);
                otherRanks[i].SetRank(firebaseDataInfo[i], i + 1);
            }
            else {
                otherRanks[i].gameObject.SetActive(false);
            }
        }
        // If the player is not found, myRanks keeps whatever it showed before.
        if (myIndex != -1) {
            myRanks.SetMyRank(myIndex + 1);//改变 我的排名
        }


    }


    /// <summary>
    /// Rows show lastWeakInfo, last week's saved ranking, up to the player's own entry, which is
    /// taken as the last one; its saved index counts from 0.
    /// </summary>
    public void ShowLastWeakRank() {

        for (int i = 0; i < otherRanks.Length; i++) {
            // Only Count − 1 rows are filled because the last entry is the player's own; 11
            // entries fill at most 10 rows.
            if (i < lastWeakInfo.Count - 1) {
                otherRanks[i].gameObject.SetActive(true);
                otherRanks[i].SetRank(lastWeakInfo[i].iconUrl,
                    lastWeakInfo[i].name,
                    int.Parse(lastWeakInfo[i].score).ToString("n0"),
                    (i + 1).ToString()
                    );
            }
            else {
                otherRanks[i].gameObject.SetActive(false);
            }
        }
        if (lastWeakInfo.Count > 0) {
            myRanks.SetRank(lastWeakInfo[lastWeakInfo.Count - 1]);
            myRanks.txtRankNum.text = (int.Parse(lastWeakInfo[lastWeakInfo.Count - 1].index) + 1).ToString();
        }
    }
    public override void ShowPanel(bool isTrue) {
        // Lazy initialisation, so the panel works even when it is first opened before Init has
        // run.
        if (!isInit) {
            Init();
        }
        if (isTrue) {
            // Invoke takes the method name as a string, so SetMyPic must keep that exact name.
            Invoke("SetMyPic", 0.1f);
            AnimTool.instance.ScaleOpen(gameObject, 0);
            OnBtnShowGameRankPanel();
        }
        else {
            AnimTool.instance.ScaleClose(gameObject, 0);
        }

    }
    void SetMyPic() {
        StopCoroutine(LoadMyPic());
        StartCoroutine(LoadMyPic());
    }
    /// <summary>
    /// Shows the default icon first, then checks every frame until the Facebook player icon exists
    /// and swaps it in.
    /// </summary>
    IEnumerator LoadMyPic() {
        yield return new WaitForEndOfFrame();
        myRanks.imgRankIcon.sprite = sprDefaultIcon;
        yield return new WaitUntil(() => FacebookManager.instance.playerIcon != null);
        myRanks.imgRankIcon.sprite = FacebookManager.instance.playerIcon;
    }


    void ClosePanel() {
        ShowPanel(false);
    }
    public void OnBtnShowGameRankPanel() {

        ShowGlobleRank();
        // Each tab handler fills the rows, then sets its own button sprite on and the other two
        // off.
        btnGameRank.GetComponent<Image>().sprite = sprToggleOn;
        btnFriendRank.GetComponent<Image>().sprite = sprToggleOff;
        btnLastWeakRank.GetComponent<Image>().sprite = sprToggleOff;
        Name.text = "GameRank";
    }
    public void OnBtnShowFriendRankPanel() {

        ShowFriendRank();
        btnGameRank.GetComponent<Image>().sprite = sprToggleOff;
        btnFriendRank.GetComponent<Image>().sprite = sprToggleOn;
        btnLastWeakRank.GetComponent<Image>().sprite = sprToggleOff;
        Name.text = "FriendRank";
    }
    public void OnBtnShowLastWeakRankPanel() {
        FacebookManager.instance.StopAllCoroutines();
        ShowLastWeakRank();
        btnGameRank.GetComponent<Image>().sprite = sprToggleOff;
        btnFriendRank.GetComponent<Image>().sprite = sprToggleOff;
        btnLastWeakRank.GetComponent<Image>().sprite = sprToggleOn;
        Name.text = "LastWeakRank";
    }

    public GameObject rankRewardPanel;
    public void ShowRankRewardPanel(bool isTrue) {
        if (isTrue) {
            AnimTool.instance.ScaleOpen(rankRewardPanel, 0);
            int myIndex = FirebaseManager.instance.UpdateRankArray(FirebaseManager.instance.listLeaderBoard);
            // The 0-based index is shown 1-based; an index of -1 shows 0.
            txtPlayerRank.text = (myIndex + 1).ToString();
        }
        else {
            AnimTool.instance.ScaleClose(rankRewardPanel, 0);
        }

    }
    public void GetRankReward() {
        // Compared against 1, 2 and 3 directly, so this is a 1-based rank; rank 57 falls in 11 to
        // 100 and gets listReward[4], two random-range tips.
        int rankid = FirebaseManager.instance.GetPlayerRank(FirebaseManager.instance.listLeaderBoard);
        //发放处于 第 rankid 排名的奖励
        RewardData r = null;
        if (rankid == 1) {
            r = listReward[0];
        }
        else if (rankid == 2) {
            r = listReward[1];
        }
        else if (rankid == 3) {
            r = listReward[2];
        }
        else if (4 <= rankid && rankid <= 10) {
            r = listReward[3];
        }
        else if (11 <= rankid && rankid <= 100) {
            r = listReward[4];
        }
        else if (101 <= rankid && rankid <= 500) {
            r = listReward[5];
        }
        else {
            // Every other value, including ranks above 500 and values below 1, gets two choose
            // tips.
            r = listReward[6];
        }
        //用邮件来发放
        MailManager.instance.AddMessage(r, "System", "Get Your Rank Reward!");
        // Stored after mailing so that CheckRankReward does not send this week's reward again.
        PlayerPrefs.SetInt("lastGetRewardWeak", FirebaseManager.instance.weakOfYear);
    }

}
