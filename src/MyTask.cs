/*
 * Drives one row of the task list. InitMytask fills the row with an id, a reward list, a
 * description, a task type and a target count. CheckTask then compares the matching GameData
 * counter with that target to set the progress bar, the count text and whether Claim or Go shows.
 * OnBtnClaim pays out the rewards and removes the row from UITaskPanel.instance.ListTask. If Id is
 * 100 or more and the panel holds a pending daily task id, it first resets that daily task's
 * counter and saved key. IsComplete repeats the counter lookup for callers that need only a yes or
 * no.
 */
using DG.Tweening;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//主要功能是  当到达任务数量是  可以与 点击领取按钮时 获得奖励
public class MyTask : MonoBehaviour
{
    /// <summary>
    /// Icon for the task type, set from UITaskPanel in InitMytask; daily types swap it to
    /// taskSprite[15] once their target is reached.
    /// </summary>
    public Image imgIcon;
    /// <summary>
    /// Progress bar; CheckTask sets its fill to counter divided by condition without capping the
    /// ratio, so it can go above 1.
    /// </summary>
    public Image imgTaskSlider;
    /// <summary>
    /// Shows "current/condition", with current capped at condition by CheckTask.
    /// </summary>
    public Text txtTaskslider;
    public Text txtTaskDetail;
    /// <summary>
    /// First reward's icon and count; OnBtnClaim also uses this icon's position as the start point
    /// for the first reward.
    /// </summary>
    public Image imgTaskBonusIcon;
    public Text txtTaskBonusNum;
    /// <summary>
    /// Second reward slot, shown only when the list has more than one reward; every reward after
    /// the first is handed out from this icon's position.
    /// </summary>
    public Image imgTaskBonusIcon2;
    public Text txtTaskBonusNum2;


    /// <summary>
    /// Go starts play and Claim takes its place once the target is met; for each handled type
    /// CheckTask shows one of the two and hides the other.
    /// </summary>
    public Button btnGo;
    public Button btnClaim;

    /// <summary>
    /// Id and condition stay -1 until InitMytask runs; Ids of 100 or more make OnBtnClaim also
    /// reset the panel's pending daily task.
    /// </summary>
    public int Id = -1;
    public int condition = -1;
    /// <summary>
    /// Selects which GameData counter CheckTask and IsComplete compare with condition.
    /// </summary>
    public TaskType type = TaskType.amazing;


    //每日任务 存档名
    public string DailyTaskKeyStr = string.Empty;
    /// <summary>
    /// Rewards in payout order; InitMytask reads element 0 unconditionally, so the list needs at
    /// least one entry or the indexer throws ArgumentOutOfRangeException.
    /// </summary>
    public List<RewardData> listRewardData;
    // Use this for initialization
    public void Awake()
    {
        // Listeners are added once here, and the claim button starts hidden until CheckTask finds
        // the target met.
        btnGo.onClick.AddListener(OnBtnGo);
        btnClaim.onClick.AddListener(OnBtnClaim);
        btnClaim.gameObject.SetActive(false);
        // If this runs before InitMytask, the check uses the defaults (type amazing, condition
        // -1); InitMytask calls CheckTask again with the real values.
        CheckTask();
    }

    public void OnBtnGo()
    {
        // Starts the level at GameData.instance.MaxRecordLevelId whatever this row's task type is,
        // then hides the whole task panel.
        UIChoiceManagerPanel.instance.OnBtnPlayGame(GameData.instance.MaxRecordLevelId);
        //隐藏taskPanel
        UITaskPanel.instance.gameObject.SetActive(false);
    }

    /// <summary>
    /// Claim flow: an optional daily reset, then reward payout, list removal, bookkeeping on the
    /// panel and GameData, and finally a delayed destroy.
    /// </summary>
    public void OnBtnClaim()
    {
        // The entry stays on screen for half a second; a second tap in that time claims nothing.
        btnClaim.interactable = false;
        SoundManager.instance.PlayClip("btnCollect");
        //领取每日任务的时候
        if (Id >= 100 && UITaskPanel.instance.dailyTaskId != 0)
        {
            // The reset targets the task whose id the panel holds in dailyTaskId, which need not
            // be this row; with Id under 100, or with dailyTaskId at 0, the whole block is
            // skipped.
            MyTask dailyTask = UITaskPanel.instance.GetTaskById(UITaskPanel.instance.dailyTaskId);
            // Zeroes the GameData counter for that daily type so its progress starts over; a
            // non-daily type matches no case and leaves every counter as it is.
            switch (dailyTask.type)
            {
                case TaskType.dailyGood:
                    GameData.instance.DailyGoodCombo = 0;
                    break;
                case TaskType.dailyGreat:
                    GameData.instance.DailyGreatCombo = 0;
                    break;
                case TaskType.dailyExcellent:
                    GameData.instance.DailyExcellentCombo = 0;
                    break;
                case TaskType.dailyAmazing:
                    GameData.instance.DailyAmazingCombo = 0;
                    break;
                case TaskType.dailyUnbelievable:
                    GameData.instance.DailyUnbelievableCombo = 0;
                    break;
                case TaskType.dailyOutstanding:
                    GameData.instance.DailyOutstandingCombo = 0;
                    break;
                case TaskType.dailyScore:
                    GameData.instance.DailyTotalScore = 0;
                    break;
                case TaskType.dailyHideword:
                    GameData.instance.HideWordDailyBonus = 0;
                    break;
            }
            //已经完成的每日任务会重复执行
            dailyTask.gameObject.SetActive(true);
            // Clears the saved value under the daily task's key, which InitMytask derived from its
            // type; the row was re-activated just before, and GameData refreshes its daily data
            // next.
            PlayerPrefs.SetInt(dailyTask.DailyTaskKeyStr, 0);
            GameData.instance.UpdateDailyTaskData();
            // With dailyTaskId back at 0, a later claim skips the daily reset until the panel sets
            // a new id.
            UITaskPanel.instance.dailyTaskId = 0;
        }

        //点击领取按钮的时候 获得的单个奖励
        for (int i = 0; i < listRewardData.Count; i++)
        {
            // Index 0 flies from the first reward icon and every later reward from the second, so
            // with three rewards indices 1 and 2 both start at imgTaskBonusIcon2.
            if (i == 0)
            {
                RewardManager.instance.GetReward(listRewardData[i], imgTaskBonusIcon.transform.position);
            }
            else
            {
                RewardManager.instance.GetReward(listRewardData[i], imgTaskBonusIcon2.transform.position);
            }
        }

        //移除已领取任务数据
        UITaskPanel.instance.ListTask.Remove(this);
        // The panel receives the same list object as this row, and GameData records the finished
        // id as a string, e.g. Id 103 becomes "103".
        UITaskPanel.instance.listRewardData = listRewardData;
        GameData.instance.FinishTaskId = Id.ToString();
        // The row is already out of ListTask at this point, so DestoryDailyTask and TaskDian run
        // against the list without it.
        UITaskPanel.instance.DestoryDailyTask(Id);

        // Destroy is deferred 0.5 seconds, so the object and its components still exist while
        // TaskDian runs and while the reward payouts above start.
        Destroy(this.gameObject, 0.5f);
        UITaskPanel.instance.TaskDian();
    }

    /// <summary>
    /// Configures the row after creation: it stores id, rewards and type, derives the PlayerPrefs
    /// key for daily types, fills texts and icons, then runs CheckTask so a task already met shows
    /// Claim at once.
    /// </summary>
    public void InitMytask(int TaskId, List<RewardData> listReward, string detail, TaskType taskType, int conditionValue)
    {
        Id = TaskId;
        this.listRewardData = listReward;
        this.type = taskType;

        //每日任务 存档名
        switch (this.type)
        {
            // Only the eight daily types get a save key; other types keep DailyTaskKeyStr as it
            // was, which is empty for a fresh row.
            case TaskType.dailyGood:
                this.DailyTaskKeyStr = "dailyGoodCombo";
                break;
            case TaskType.dailyGreat:
                this.DailyTaskKeyStr = "dailyGreat";
                break;
            case TaskType.dailyExcellent:
                this.DailyTaskKeyStr = "dailyExcellent";
                break;
            case TaskType.dailyAmazing:
                this.DailyTaskKeyStr = "dailyAmazing";
                break;
            case TaskType.dailyUnbelievable:
                this.DailyTaskKeyStr = "dailyUnbelievable";
                break;
            case TaskType.dailyOutstanding:
                this.DailyTaskKeyStr = "dailyOutstanding";
                break;
            case TaskType.dailyHideword:
                this.DailyTaskKeyStr = "dailyHideword";
                break;
            case TaskType.dailyScore:
                this.DailyTaskKeyStr = "dailyScore";
                break;
        }

        txtTaskDetail.text = detail;
        this.condition = conditionValue;
        // The icon comes from the panel by type; CheckTask below may replace it for a daily task
        // that is already met.
        imgIcon.sprite = UITaskPanel.instance.GetTaskSprite(taskType);

        // Text and fill start at zero and are overwritten by CheckTask a few lines down for every
        // handled type.
        txtTaskslider.text = "0/" + condition;
        imgTaskSlider.fillAmount = 0;
        // Only the first two rewards are displayed, although OnBtnClaim pays out every entry in
        // the list.
        imgTaskBonusIcon.sprite = listRewardData[0].sprReward;
        txtTaskBonusNum.text = "X" + listRewardData[0].num.ToString();
        if (listReward.Count > 1)
        {
            imgTaskBonusIcon2.gameObject.SetActive(true);
            txtTaskBonusNum2.gameObject.SetActive(true);
            imgTaskBonusIcon2.sprite = listRewardData[1].sprReward;
            // A second reward with canUseTime 0 shows its count, e.g. num 5 gives "X5"; otherwise
            // it shows the duration, e.g. canUseTime 30 gives "30min".
            txtTaskBonusNum2.text = listRewardData[1].canUseTime == 0 ? "X" + listRewardData[1].num.ToString() : listRewardData[1].canUseTime + "min";
        }
        else
        {
            imgTaskBonusIcon2.gameObject.SetActive(false);
            txtTaskBonusNum2.gameObject.SetActive(false);
        }

        CheckTask();

        // A row that is ready to claim moves to sibling index UITaskPanel.instance.DailyTaskNum,
        // right after the first DailyTaskNum children of its parent.
        if (btnClaim.gameObject.activeSelf)
        {
            this.gameObject.transform.SetSiblingIndex(UITaskPanel.instance.DailyTaskNum);
        }
    }

    /// <summary>
    /// Recomputes the row from GameData. For each handled type the counter is compared with
    /// condition using &gt;=, Claim or Go is shown, and the fill and count text are set. A type
    /// with no case leaves the row unchanged apart from the final sibling move.
    /// </summary>
    public void CheckTask()
    {
        switch (type)
        {
            case TaskType.good:
                if (GameData.instance.GoodCombo >= condition)
                {
                    // Quest is a single object on the panel, so each CheckTask call overwrites it
                    // and the row checked last decides whether it shows.
                    UITaskPanel.instance.Quest.gameObject.SetActive(true);
                    btnClaim.gameObject.SetActive(true);
                    btnGo.gameObject.SetActive(false);
                }
                else
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(false);
                    btnClaim.gameObject.SetActive(false);
                    btnGo.gameObject.SetActive(true);
                }
                // Float division: with condition 10 and GoodCombo 4 the fill is 0.4; with
                // GoodCombo 14 it is 1.4.
                imgTaskSlider.fillAmount = ((float)GameData.instance.GoodCombo) / ((float)(condition));
                // The shown count is capped at condition, so GoodCombo 14 with condition 10 shows
                // "10/10".
                txtTaskslider.text = (GameData.instance.GoodCombo > condition ? condition : GameData.instance.GoodCombo) + "/" + condition;
                break;
            // Daily cases follow the same pattern with their own daily counters and also switch
            // the icon to taskSprite[15] when met; their else branch leaves the icon as it is.
            case TaskType.dailyGood:
                if (GameData.instance.DailyGoodCombo >= condition)
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(true);
                    btnClaim.gameObject.SetActive(true);
                    btnGo.gameObject.SetActive(false);
                    imgIcon.sprite = UITaskPanel.instance.taskSprite[15];
                }
                else
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(false);
                    btnClaim.gameObject.SetActive(false);
                    btnGo.gameObject.SetActive(true);
                }
                imgTaskSlider.fillAmount = ((float)GameData.instance.DailyGoodCombo) / ((float)(condition));
                txtTaskslider.text = (GameData.instance.DailyGoodCombo > condition ? condition : GameData.instance.DailyGoodCombo) + "/" + condition;
                break;
            case TaskType.great:
                if (GameData.instance.GreatCombo >= condition)
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(true);
                    btnClaim.gameObject.SetActive(true);
                    btnGo.gameObject.SetActive(false);
                }
                else
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(false);
                    btnClaim.gameObject.SetActive(false);
                    btnGo.gameObject.SetActive(true);
                }
                imgTaskSlider.fillAmount = ((float)GameData.instance.GreatCombo) / ((float)(condition));
                txtTaskslider.text = (GameData.instance.GreatCombo > condition ? condition : GameData.instance.GreatCombo) + "/" + condition;
                break;
            case TaskType.dailyGreat:
                if (GameData.instance.DailyGreatCombo >= condition)
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(true);
                    btnClaim.gameObject.SetActive(true);
                    btnGo.gameObject.SetActive(false);
                    imgIcon.sprite = UITaskPanel.instance.taskSprite[15];
                }
                else
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(false);
                    btnClaim.gameObject.SetActive(false);
                    btnGo.gameObject.SetActive(true);
                }
                imgTaskSlider.fillAmount = ((float)GameData.instance.DailyGreatCombo) / ((float)(condition));
                txtTaskslider.text = (GameData.instance.DailyGreatCombo > condition ? condition : GameData.instance.DailyGreatCombo) + "/" + condition;
                break;
            case TaskType.excellent:
                if (GameData.instance.ExcellentCombo >= condition)
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(true);
                    btnClaim.gameObject.SetActive(true);
                    btnGo.gameObject.SetActive(false);
                }
                else
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(false);
                    btnClaim.gameObject.SetActive(false);
                    btnGo.gameObject.SetActive(true);
                }
                imgTaskSlider.fillAmount = ((float)GameData.instance.ExcellentCombo) / ((float)(condition));
                txtTaskslider.text = (GameData.instance.ExcellentCombo > condition ? condition : GameData.instance.ExcellentCombo) + "/" + condition;
                break;
            case TaskType.dailyExcellent:
                if (GameData.instance.DailyExcellentCombo >= condition)
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(true);
                    btnClaim.gameObject.SetActive(true);
                    btnGo.gameObject.SetActive(false);
                    imgIcon.sprite = UITaskPanel.instance.taskSprite[15];
                }
                else
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(false);
                    btnClaim.gameObject.SetActive(false);
                    btnGo.gameObject.SetActive(true);
                }
                imgTaskSlider.fillAmount = ((float)GameData.instance.DailyExcellentCombo) / ((float)(condition));
                txtTaskslider.text = (GameData.instance.DailyExcellentCombo > condition ? condition : GameData.instance.DailyExcellentCombo) + "/" + condition;
                break;
            case TaskType.amazing:

                if (GameData.instance.AmazingCombo >= condition)
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(true);
                    btnClaim.gameObject.SetActive(true);
                    btnGo.gameObject.SetActive(false);
                }
                else
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(false);
                    btnClaim.gameObject.SetActive(false);
                    btnGo.gameObject.SetActive(true);
                }
                imgTaskSlider.fillAmount = ((float)GameData.instance.AmazingCombo) / ((float)(condition));
                txtTaskslider.text = (GameData.instance.AmazingCombo > condition ? condition : GameData.instance.AmazingCombo) + "/" + condition;
                break;
            case TaskType.dailyAmazing:

                if (GameData.instance.DailyAmazingCombo >= condition)
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(true);
                    btnClaim.gameObject.SetActive(true);
                    btnGo.gameObject.SetActive(false);
                    imgIcon.sprite = UITaskPanel.instance.taskSprite[15];
                }
                else
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(false);
                    btnClaim.gameObject.SetActive(false);
                    btnGo.gameObject.SetActive(true);
                }
                imgTaskSlider.fillAmount = ((float)GameData.instance.DailyAmazingCombo) / ((float)(condition));
                txtTaskslider.text = (GameData.instance.DailyAmazingCombo > condition ? condition : GameData.instance.DailyAmazingCombo) + "/" + condition;
                break;
            case TaskType.unbelievable:
                if (GameData.instance.UnbelievableCombo >= condition)
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(true);
                    btnClaim.gameObject.SetActive(true);
                    btnGo.gameObject.SetActive(false);
                }
                else
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(false);
                    btnClaim.gameObject.SetActive(false);
                    btnGo.gameObject.SetActive(true);
                }
                imgTaskSlider.fillAmount = ((float)GameData.instance.UnbelievableCombo) / ((float)(condition));
                txtTaskslider.text = (GameData.instance.UnbelievableCombo > condition ? condition : GameData.instance.UnbelievableCombo) + "/" + condition;
                break;
            case TaskType.dailyUnbelievable:
                if (GameData.instance.DailyUnbelievableCombo >= condition)
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(true);
                    btnClaim.gameObject.SetActive(true);
                    btnGo.gameObject.SetActive(false);
                    imgIcon.sprite = UITaskPanel.instance.taskSprite[15];
                }
                else
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(false);
                    btnClaim.gameObject.SetActive(false);
                    btnGo.gameObject.SetActive(true);
                }
                imgTaskSlider.fillAmount = ((float)GameData.instance.DailyUnbelievableCombo) / ((float)(condition));
                txtTaskslider.text = (GameData.instance.DailyUnbelievableCombo > condition ? condition : GameData.instance.DailyUnbelievableCombo) + "/" + condition;
                break;
            case TaskType.outstanding:
                // The non-daily outstanding case reads GameData.instance.OutsstandingCombo; the
                // daily case below reads DailyOutstandingCombo.
                if (GameData.instance.OutsstandingCombo >= condition)
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(true);
                    btnClaim.gameObject.SetActive(true);
                    btnGo.gameObject.SetActive(false);
                }
                else
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(false);
                    btnClaim.gameObject.SetActive(false);
                    btnGo.gameObject.SetActive(true);
                }
                imgTaskSlider.fillAmount = ((float)GameData.instance.OutsstandingCombo) / ((float)(condition));
                txtTaskslider.text = (GameData.instance.OutsstandingCombo > condition ? condition : GameData.instance.OutsstandingCombo) + "/" + condition;

                break;
            case TaskType.dailyOutstanding:
                if (GameData.instance.DailyOutstandingCombo >= condition)
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(true);
                    btnClaim.gameObject.SetActive(true);
                    btnGo.gameObject.SetActive(false);
                    imgIcon.sprite = UITaskPanel.instance.taskSprite[15];
                }
                else
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(false);
                    btnClaim.gameObject.SetActive(false);
                    btnGo.gameObject.SetActive(true);
                }
                imgTaskSlider.fillAmount = ((float)GameData.instance.DailyOutstandingCombo) / ((float)(condition));
                txtTaskslider.text = (GameData.instance.DailyOutstandingCombo > condition ? condition : GameData.instance.DailyOutstandingCombo) + "/" + condition;

                break;
            // Level tasks compare the highest recorded level id, so a condition of 20 is met once
            // MaxRecordLevelId reaches 20.
            case TaskType.level:
                if (GameData.instance.MaxRecordLevelId >= condition)
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(true);
                    btnClaim.gameObject.SetActive(true);
                    btnGo.gameObject.SetActive(false);
                }
                else
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(false);
                    btnClaim.gameObject.SetActive(false);
                    btnGo.gameObject.SetActive(true);
                }
                imgTaskSlider.fillAmount = ((float)GameData.instance.MaxRecordLevelId) / ((float)(condition));
                txtTaskslider.text = (GameData.instance.MaxRecordLevelId > condition ? condition : GameData.instance.MaxRecordLevelId) + "/" + condition;
                break;
            // Score tasks use the running TotalScore; the daily score case uses DailyTotalScore,
            // which OnBtnClaim zeroes when that task is the pending daily one.
            case TaskType.score:
                if (GameData.instance.TotalScore >= condition)
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(true);
                    btnClaim.gameObject.SetActive(true);
                    btnGo.gameObject.SetActive(false);
                }
                else
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(false);
                    btnClaim.gameObject.SetActive(false);
                    btnGo.gameObject.SetActive(true);
                }
                imgTaskSlider.fillAmount = ((float)GameData.instance.TotalScore) / ((float)(condition));
                txtTaskslider.text = (GameData.instance.TotalScore > condition ? condition : GameData.instance.TotalScore) + "/" + condition;
                break;
            // Hidden-word tasks count HideWordBonus; the daily counterpart HideWordDailyBonus is
            // the counter OnBtnClaim resets.
            case TaskType.hideword:
                if (GameData.instance.HideWordBonus >= condition)
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(true);
                    btnClaim.gameObject.SetActive(true);
                    btnGo.gameObject.SetActive(false);
                }
                else
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(false);
                    btnClaim.gameObject.SetActive(false);
                    btnGo.gameObject.SetActive(true);
                }
                imgTaskSlider.fillAmount = ((float)GameData.instance.HideWordBonus) / ((float)(condition));
                txtTaskslider.text = (GameData.instance.HideWordBonus > condition ? condition : GameData.instance.HideWordBonus) + "/" + condition;
                break;
            case TaskType.dailyHideword:
                if (GameData.instance.HideWordDailyBonus >= condition)
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(true);
                    btnClaim.gameObject.SetActive(true);
                    btnGo.gameObject.SetActive(false);
                    imgIcon.sprite = UITaskPanel.instance.taskSprite[15];
                }
                else
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(false);
                    btnClaim.gameObject.SetActive(false);
                    btnGo.gameObject.SetActive(true);
                }
                imgTaskSlider.fillAmount = ((float)GameData.instance.HideWordDailyBonus) / ((float)(condition));
                txtTaskslider.text = (GameData.instance.HideWordDailyBonus > condition ? condition : GameData.instance.HideWordDailyBonus) + "/" + condition;
                break;
            case TaskType.dailyScore:
                if (GameData.instance.DailyTotalScore >= condition)
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(true);
                    btnClaim.gameObject.SetActive(true);
                    btnGo.gameObject.SetActive(false);
                    imgIcon.sprite = UITaskPanel.instance.taskSprite[15];
                }
                else
                {
                    UITaskPanel.instance.Quest.gameObject.SetActive(false);
                    btnClaim.gameObject.SetActive(false);
                    btnGo.gameObject.SetActive(true);
                }
                imgTaskSlider.fillAmount = ((float)GameData.instance.DailyTotalScore) / ((float)(condition));
                txtTaskslider.text = (GameData.instance.DailyTotalScore > condition ? condition : GameData.instance.DailyTotalScore) + "/" + condition;
                break;

        }

        // SetSiblingIndex inserts at that index and pushes the others down, so when several ready
        // rows are checked in turn, the row checked last ends up first among them.
        if (btnClaim.gameObject.activeSelf)
        {
            this.gameObject.transform.SetSiblingIndex(UITaskPanel.instance.DailyTaskNum);
        }
    }

    /// <summary>
    /// Returns true when this row's counter has reached condition and the row's own GameObject is
    /// active; an inactive row never counts as complete.
    /// </summary>
    public bool IsComplete()
    {

        // -1 remains for a type with no case, which then counts as complete only when condition is
        // -1 or lower, as with the defaults.
        int num = -1;
        switch (type)
        {
            case TaskType.good:
                num = GameData.instance.GoodCombo;
                break;
            case TaskType.dailyGood:
                num = GameData.instance.DailyGoodCombo;
                break;
            case TaskType.great:
                num = GameData.instance.GreatCombo;
                break;
            case TaskType.dailyGreat:
                num = GameData.instance.DailyGreatCombo;
                break;
            case TaskType.excellent:
                num = GameData.instance.ExcellentCombo;

                break;
            case TaskType.dailyExcellent:
                num = GameData.instance.DailyExcellentCombo;
                break;
            case TaskType.amazing:
                num = GameData.instance.AmazingCombo;

                break;
            case TaskType.dailyAmazing:
                num = GameData.instance.DailyAmazingCombo;
                break;
            case TaskType.unbelievable:
                num = GameData.instance.UnbelievableCombo;
                break;
            case TaskType.dailyUnbelievable:
                num = GameData.instance.DailyUnbelievableCombo;
                break;
            case TaskType.outstanding:
                num = GameData.instance.OutsstandingCombo;
                break;
            case TaskType.dailyOutstanding:
                num = GameData.instance.DailyOutstandingCombo;
                break;
            case TaskType.level:
                num = GameData.instance.MaxRecordLevelId;
                break;
            case TaskType.score:
                num = GameData.instance.TotalScore;
                break;
            case TaskType.hideword:
                num = GameData.instance.HideWordBonus;

                break;
            case TaskType.dailyHideword:
                num = GameData.instance.HideWordDailyBonus;
                break;
            case TaskType.dailyScore:
                num = GameData.instance.DailyTotalScore;
                break;
        }

        // activeSelf reads only this object's own flag, not its parents', so a row under a hidden
        // panel can still report true.
        if (num >= condition && this.gameObject.activeSelf)
        {
            // Logs DailyTaskKeyStr, which is empty for non-daily types.
            Debug.Log("已经检测到的 完成了的  任务名字 为 " + this.DailyTaskKeyStr);
            return true;
        }

        return false;
    }

}
