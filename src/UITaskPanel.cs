/*
 * Builds and maintains a task list made of eight daily tasks (ids 100–107) and 36 fixed tasks (ids
 * 0–35) in four tiers of rising goals. Start calls InitData first. InitData restores the saved
 * daily ids, and when DailyBonusPanel.instance.baseTimeLength is past
 * GameData.instance.DayOfYearTime it draws a fresh daily set. The fixed rows are created next, and
 * the panel then deactivates itself. UpdateTask, run at start and each time the panel opens,
 * destroys fixed rows whose ids appear in GameData.instance.FinishTaskId. It then shows the Quest
 * badge when any remaining row reports complete. All lookups go through ListTask by id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITaskPanel : UIPanelBase
{
    /// <summary>
    /// Prefabs and parents for the list: objTask is the row prefab, taskName and dailyTaskName are
    /// header prefabs, and Quest is the badge toggled by TaskDian.
    /// </summary>
    public GameObject objTask, taskName,
        objTaskParent,
        taskResultPanel,
        dailyTaskName,
        Quest
        ;

    public static UITaskPanel instance;

    public Sprite[] taskSprite;

    public Transform transTaskParent;
    public Transform[] transTask;
    /// <summary>
    /// Raised by one for each daily id restored in DailyTaskId.
    /// </summary>
    public int DailyTaskNum = 8; // 登录任务的id值从 100开始，

    /// <summary>
    /// Every MyTask row created, daily and fixed; GetTaskById searches only this list, so removed
    /// rows can't be found.
    /// </summary>
    public List<MyTask> ListTask = new List<MyTask>();
    /// <summary>
    /// Ids of the daily tasks picked for the current day.
    /// </summary>
    private List<int> ListTaskData = new List<int>();  
    /// <summary>
    /// Pool of daily ids not yet drawn; InitData fills it with 100–107 and removes each id it
    /// draws.
    /// </summary>
    public List<int> ListTaskDataId = new List<int>();  

    /// <summary>
    /// Rewards shown by UpdateTaskResult, one per result slot; it is filled from outside this
    /// class.
    /// </summary>
    public List<RewardData> listRewardData;
    /// <summary>
    /// Holds the last id drawn in InitData's daily draw.
    /// </summary>
    public int dailyTaskId;

    public override void Awake()
    {
        instance = this;
       
    }

    private void Start()
    {
        
        // InitData runs first, so the daily header and the eight daily rows sit above everything
        // created below in the hierarchy.
        InitData();

        // The fixed-task header, placed after the daily rows and before the fixed rows.
        GameObject objItem = Instantiate(taskName, objTaskParent.transform);

        // Each tier has nine tasks: six combo counts, levels, flowers and bonus. Later tiers raise
        // the goals, and from id 6 on some tasks get a second reward.
        CreatTask(0, "complete 50 Good combos!", TaskType.good, 50, RewardType.coin, 10);
        CreatTask(1, "complete 30 Great combos!", TaskType.great, 30, RewardType.coin, 15);
        CreatTask(2, "complete 20 Excellent combos!", TaskType.excellent, 20, RewardType.coin, 20);
        CreatTask(3, "complete 15 Amazing combos!", TaskType.amazing, 15, RewardType.coin, 15);
        CreatTask(4, "complete 12 Unbelieveable combos!", TaskType.unbelievable, 12, RewardType.coin, 25);
        CreatTask(5, "complete 10 Outstanding combos!", TaskType.outstanding, 10, RewardType.coin, 25);
        CreatTask(6, "complete 50  Levels!", TaskType.level, 50, RewardType.coin, 30, RewardType.normalTip, 1);
        // Only tasks with a second reward pass the last argument (60 here); the first reward
        // always gets 0 in that place.
        CreatTask(7, "complete 200 Flowers!", TaskType.score, 200, RewardType.coin, 35, RewardType.normalTip50CutOff, 1, 60);
        CreatTask(8, "complete 50 Bonus!", TaskType.hideword, 50, RewardType.coin, 35, RewardType.normalTip, 1);



        CreatTask(9, "complete 100 Good combos!", TaskType.good, 100, RewardType.coin, 20);
        CreatTask(10, "complete 60 Great combos!", TaskType.great, 60, RewardType.coin, 20);
        CreatTask(11, "complete 40 Excellent combos!", TaskType.excellent, 40, RewardType.coin, 10);
        CreatTask(12, "complete 30 Amazing combos!", TaskType.amazing, 30, RewardType.coin, 20);
        CreatTask(13, "complete 24 Unbelieveable combos!", TaskType.unbelievable, 24, RewardType.coin, 30);
        CreatTask(14, "complete 20 Outstanding combos!", TaskType.outstanding, 20, RewardType.coin, 30);
        CreatTask(15, "complete 100  Levels!", TaskType.level, 100, RewardType.coin, 30, RewardType.chooseTip, 1);
        CreatTask(16, "complete 400 Flowers!", TaskType.score, 400, RewardType.coin, 40, RewardType.chooseTip50CutOff, 1, 60);
        CreatTask(17, "complete 100 Bonus!", TaskType.hideword, 100, RewardType.coin, 40, RewardType.chooseTip, 1);



        CreatTask(18, "complete 200 Good combos!", TaskType.good, 200, RewardType.coin, 25);
        CreatTask(19, "complete 120 Great combos!", TaskType.great, 120, RewardType.coin, 25);
        CreatTask(20, "complete 80 Excellent combos!", TaskType.excellent, 80, RewardType.coin, 15);
        CreatTask(21, "complete 60 Amazing combos!", TaskType.amazing, 60, RewardType.coin, 25);
        CreatTask(22, "complete 48 Unbelieveable combos!", TaskType.unbelievable, 48, RewardType.coin, 30);
        CreatTask(23, "complete 40 Outstanding combos!", TaskType.outstanding, 40, RewardType.coin, 30);
        CreatTask(24, "complete 300  Levels!", TaskType.level, 300, RewardType.coin, 30, RewardType.normalTip, 3);
        CreatTask(25, "complete 800 Flowers!", TaskType.score, 800, RewardType.coin, 40, RewardType.randRangeTip50CutOff, 1, 60);
        CreatTask(26, "complete 200 Bonus!", TaskType.hideword, 200, RewardType.coin, 40, RewardType.chooseTip, 3);



        CreatTask(27, "complete 500 Good combos!", TaskType.good, 500, RewardType.coin, 30);
        CreatTask(28, "complete 300 Great combos!", TaskType.great, 300, RewardType.coin, 30);
        CreatTask(29, "complete 250 Excellent combos!", TaskType.excellent, 250, RewardType.coin, 20);
        CreatTask(30, "complete 200 Amazing combos!", TaskType.amazing, 200, RewardType.coin, 30);
        CreatTask(31, "complete 150 Unbelieveable combos!", TaskType.unbelievable, 150, RewardType.coin, 35);
        CreatTask(32, "complete 120 Outstanding combos!", TaskType.outstanding, 120, RewardType.coin, 35);
        CreatTask(33, "complete 1000  Levels!", TaskType.level, 1000, RewardType.coin, 35, RewardType.chooseTip, 5);
        CreatTask(34, "complete 3000 Flowers!", TaskType.score, 3000, RewardType.coin, 45, RewardType.randRangeTip50CutOff, 1, 60);
        CreatTask(35, "complete 800 Bonus!", TaskType.hideword, 800, RewardType.coin, 45, RewardType.randRangeTip, 3);

        // Setup runs while the object is active, and the panel hides itself only after UpdateTask
        // has set the badge.
        taskResultPanel.SetActive(false);

        UpdateTask();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Finished fixed rows are destroyed before the count, so they no longer add to the badge.
    /// </summary>
    public void UpdateTask()
    {
        DestoryTask();

        TaskDian();
    }


    /// <summary>
    /// 初始化生成每个任务
    /// </summary>
    /// <param name="conditionName">展示的条件名，如combo次数</param>
    /// <param name="taskType">任务类型</param>
    /// <param name="condition">任务达成所需的值</param>
    /// <param name="rewardTypeName0">奖励类型1</param>
    /// <param name="date0">奖励数值1</param>
    /// <param name="rewardTypeName1">奖励类型2</param>
    /// <param name="date2">奖励数值2</param>
    /// <param name="date3">奖励数值3</param>
    public void CreatTask(int id, string conditionName, TaskType taskType, int condition, RewardType rewardTypeName0, int date0,
        RewardType rewardTypeName1 = RewardType.none, int date2 = -1, int date3 = 0)
    {
        // Appended as the last sibling, so fixed rows follow call order until CheckTaskIsComplete
        // moves completed ones up.
        GameObject objItem = Instantiate(objTask, objTaskParent.transform);

        objItem.transform.SetAsLastSibling();

        MyTask myTask = objItem.GetComponent<MyTask>();

        // One reward by default; a second is added only when rewardTypeName1 is not none, so the
        // date2 default of -1 never reaches a RewardData.
        List<RewardData> listRewardDataReward = new List<RewardData>();
        listRewardDataReward.Add(new RewardData(rewardTypeName0, date0, 0));

        if (rewardTypeName1 != RewardType.none)
        {
            listRewardDataReward.Add(new RewardData(rewardTypeName1, date2, date3));
        }

        myTask.InitMytask(id, listRewardDataReward, conditionName, taskType, condition);

        ListTask.Add(myTask);
    }
    //清除登录任务
    public void DestoryDailyTask(int DailyId)
    {
        // Removing an id that is not in the list changes nothing.
        ListTaskData.Remove(DailyId);

        // PlayerPrefs receives the cleared value; the rebuild below updates only
        // GameData.instance.DailyTaskIds.
        GameData.instance.DailyTaskIds = string.Empty;
        PlayerPrefs.SetString("dailyTaskIds", GameData.instance.DailyTaskIds);

        // The empty value clears the saved ids; each pass then appends one remaining id, so the
        // saved list holds today's ids that are still unclaimed.
        for (int i = 0; i < ListTaskData.Count; i++)
        {
            GameData.instance.DailyTaskIds = ListTaskData[i].ToString();
        }
    }
    /// <summary>
    /// 改变小红点的状态
    /// </summary>
    public void TaskDian()
    {
        // CheckTaskIsComplete also refreshes every row and moves completed ones up; the count only
        // decides whether Quest shows.
        int completeCount = CheckTaskIsComplete();

        if (completeCount == 0)
        {
            Quest.gameObject.SetActive(false);
        }
        else
        {
            Quest.gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// 每日登录任务
    /// </summary>
    public void DailyTaskId()
    {
        MyTask myTask = null;
        // The saved value is a comma-separated id list. An empty string splits into one empty
        // entry, which the check below treats as nothing saved.
        string[] arrTaskStr = GameData.instance.DailyTaskIds.Split(',');
        int[] arrTaskId = new int[arrTaskStr.Length];

        if (arrTaskStr[0] != string.Empty)
        {
            // At most two ids are restored. "103,100,106" shows rows 103 and 100, adds both to
            // ListTaskData and raises DailyTaskNum from 8 to 10.
            for (int i = 0; i < arrTaskStr.Length && i < 2; i++)
            {
                // int.Parse throws on any entry that is not a whole number.
                arrTaskId[i] = int.Parse(arrTaskStr[i]);
                ListTaskData.Add(arrTaskId[i]);
                myTask = GetTaskById(arrTaskId[i]);
                myTask.gameObject.SetActive(true);
                DailyTaskNum++;
            }
        }
    }


    /// <summary>
    /// Opening rebuilds the list through UpdateTask so newly finished or completed tasks show.
    /// Closing only animates out and plays a clip.
    /// </summary>
    public override void ShowPanel(bool isTrue)
    {
        if (isTrue)
        {
            Debug.Log("----------------------------");
            AnimTool.instance.ScaleOpen(gameObject);
            AnimTool.instance.MoveOpen(gameObject, Vector3.left * 0,Vector3.zero);
            SoundManager.instance.PlayClip("打开dailybonus 1");
            UpdateTask();

        }
        else
        {
            AnimTool.instance.MoveClose(gameObject, Vector3.left * 0);
            SoundManager.instance.PlayClip("翻页");
        }
    }

    /// <summary>
    /// Order matters: the daily rows must exist in ListTask before DailyTaskId and the draw below
    /// look them up by id.
    /// </summary>
    private void InitData()
    {
        // Runs before any saved daily data is read below.
        GameData.instance.InitTaskData();

        #region  dailytasknull

        GameObject objdailyTj = Instantiate(dailyTaskName, objTaskParent.transform);

        // The eight daily rows follow one pattern: id 100 + n, a single reward of 15 coins,
        // entered in ListTask and in the draw pool, and hidden until chosen.
        GameObject objItem0 = Instantiate(objTask, objTaskParent.transform);

        MyTask myTask0 = objItem0.GetComponent<MyTask>();

        List<RewardData> listRewardDataReward0 = new List<RewardData>();

        listRewardDataReward0.Add(new RewardData(RewardType.coin, 15, 0));

        List<MyTask> myTasks = new List<MyTask>();

        myTask0.InitMytask(100, listRewardDataReward0, "complete 15 Good combos!", TaskType.dailyGood, 15);

        ListTask.Add(myTask0);

        ListTaskDataId.Add(myTask0.Id);

        myTask0.gameObject.SetActive(false);

        GameObject objItem1 = Instantiate(objTask, objTaskParent.transform);

        MyTask myTask1 = objItem1.GetComponent<MyTask>();

        List<RewardData> listRewardDataReward1 = new List<RewardData>();

        listRewardDataReward1.Add(new RewardData(RewardType.coin, 15, 0));


        myTask1.InitMytask(101, listRewardDataReward1, "complete 5 Great combos!", TaskType.dailyGreat, 5);

        ListTask.Add(myTask1);

        ListTaskDataId.Add(myTask1.Id);

        myTask1.gameObject.SetActive(false);

        GameObject objItem2 = Instantiate(objTask, objTaskParent.transform);

        MyTask myTask2 = objItem2.GetComponent<MyTask>();

        List<RewardData> listRewardDataReward2 = new List<RewardData>();

        listRewardDataReward2.Add(new RewardData(RewardType.coin, 15, 0));

        myTask2.InitMytask(102, listRewardDataReward2, "complete 3 Excellent combos!", TaskType.dailyExcellent, 3);

        ListTask.Add(myTask2);

        ListTaskDataId.Add(myTask2.Id);

        myTask2.gameObject.SetActive(false);

        GameObject objItem3 = Instantiate(objTask, objTaskParent.transform);

        MyTask myTask3 = objItem3.GetComponent<MyTask>();

        List<RewardData> listRewardDataReward3 = new List<RewardData>();

        listRewardDataReward3.Add(new RewardData(RewardType.coin, 15, 0));

        myTask3.InitMytask(103, listRewardDataReward3, "complete 2 Amazing combos!", TaskType.dailyAmazing, 2);

        ListTask.Add(myTask3);

        ListTaskDataId.Add(myTask3.Id);

        myTask3.gameObject.SetActive(false);

        GameObject objItem4 = Instantiate(objTask, objTaskParent.transform);

        MyTask myTask4 = objItem4.GetComponent<MyTask>();

        List<RewardData> listRewardDataReward4 = new List<RewardData>();

        listRewardDataReward4.Add(new RewardData(RewardType.coin, 15, 0));

        myTask4.InitMytask(104, listRewardDataReward4, "complete 8 Hideword combos!", TaskType.dailyHideword, 8);

        ListTask.Add(myTask4);

        ListTaskDataId.Add(myTask4.Id);

        myTask4.gameObject.SetActive(false);

        GameObject objItem5 = Instantiate(objTask, objTaskParent.transform);

        MyTask myTask5 = objItem5.GetComponent<MyTask>();

        List<RewardData> listRewardDataReward5 = new List<RewardData>();

        listRewardDataReward5.Add(new RewardData(RewardType.coin, 15, 0));

        myTask5.InitMytask(105, listRewardDataReward5, "complete 30 flower!", TaskType.dailyScore, 30);

        ListTask.Add(myTask5);

        ListTaskDataId.Add(myTask5.Id);

        myTask5.gameObject.SetActive(false);

        GameObject objItem6 = Instantiate(objTask, objTaskParent.transform);

        MyTask myTask6 = objItem6.GetComponent<MyTask>();

        List<RewardData> listRewardDataReward6 = new List<RewardData>();

        listRewardDataReward6.Add(new RewardData(RewardType.coin, 15, 0));

        myTask6.InitMytask(106, listRewardDataReward6, "complete 1 Unbelievable combo!", TaskType.dailyUnbelievable, 1);

        ListTask.Add(myTask6);

        ListTaskDataId.Add(myTask6.Id);

        myTask6.gameObject.SetActive(false);

        GameObject objItem7 = Instantiate(objTask, objTaskParent.transform);

        MyTask myTask7 = objItem7.GetComponent<MyTask>();

        List<RewardData> listRewardDataReward7 = new List<RewardData>();

        listRewardDataReward7.Add(new RewardData(RewardType.coin, 15, 0));

        myTask7.InitMytask(107, listRewardDataReward7, "complete 1 Outstanding combo!", TaskType.dailyOutstanding, 1);

        ListTask.Add(myTask7);

        ListTaskDataId.Add(myTask7.Id);

        myTask7.gameObject.SetActive(false);

        #endregion

        // Restores the saved daily ids before the day check, so a new day can hide them again.
        DailyTaskId();

        #region  dailytask

        // A new day is detected only when baseTimeLength is strictly greater than the stored day;
        // equal or smaller keeps the restored set.
        if (DailyBonusPanel.instance.baseTimeLength > GameData.instance.DayOfYearTime)
        {
            GameData.instance.DayOfYearTime = DailyBonusPanel.instance.baseTimeLength;

            GameData.instance.ClearDailyTask();

            // Yesterday's rows restored above are hidden again before today's draw.
            for (int i = 0; i < ListTaskData.Count; i++)
                GetTaskById(ListTaskData[i]).gameObject.SetActive(false);
            ListTaskData.Clear();
            // Three distinct ids are drawn from the remaining pool of eight. Only the first two
            // rows are made visible. DailyTaskIds gains each id, so it holds all three and the
            // restore on a later start shows the first two.
            dailyTaskId = ListTaskDataId[Random.Range(0, ListTaskDataId.Count)];
            ListTaskDataId.Remove(dailyTaskId);
            ListTaskData.Add(dailyTaskId);
            GameData.instance.DailyTaskIds = dailyTaskId.ToString();
            GetTaskById(dailyTaskId).gameObject.SetActive(true);

            dailyTaskId = ListTaskDataId[Random.Range(0, ListTaskDataId.Count)];
            ListTaskDataId.Remove(dailyTaskId);
            ListTaskData.Add(dailyTaskId);
            GameData.instance.DailyTaskIds = dailyTaskId.ToString();
            GetTaskById(dailyTaskId).gameObject.SetActive(true);

            dailyTaskId = ListTaskDataId[Random.Range(0, ListTaskDataId.Count)];
            ListTaskDataId.Remove(dailyTaskId);
            ListTaskData.Add(dailyTaskId);
            GameData.instance.DailyTaskIds = dailyTaskId.ToString();
        }
        #endregion
    }



    /// <summary>
    /// 销毁已完成的任务
    /// </summary>
    public void DestoryTask()
    {
        MyTask myTask = null;
        // FinishTaskId is a comma-separated id list; the length check skips the empty case, whose
        // single empty entry int.Parse would reject.
        string[] TaskStr = GameData.instance.FinishTaskId.Split(',');
        int[] arrTaskId = new int[TaskStr.Length];
        if (GameData.instance.FinishTaskId.Length > 0)
        {
            for (int i = 0; i < TaskStr.Length; i++)
            {
                // "3,7,102" destroys rows 3 and 7 and keeps row 102.
                arrTaskId[i] = int.Parse(TaskStr[i]);
                myTask = GetTaskById(arrTaskId[i]);

                // Ids already destroyed on an earlier call are no longer in ListTask, so they are
                // skipped; so are daily ids (100 and up), which may be drawn again on a later day.
                if (myTask == null || arrTaskId[i] >= 100)
                    continue;

                ListTask.Remove(myTask);
                Destroy(myTask.gameObject);
            }
        }
    }

    /// <summary>
    /// 显示任务领取面板
    /// </summary>
    /// <param name="isTrue"></param>
    public void ShowTaskPanel(bool isTrue)
    {
        // Opening refreshes the reward slots and all rows; closing only animates the panel out.
        if (isTrue)
        {
            AnimTool.instance.ScaleOpen(taskResultPanel);
            // Passes 0.5 to AnimTool.CanNotControl while the result panel scales open.
            AnimTool.instance.CanNotControl(0.5f);
            UpdateTaskResult();
        }
        else
        {
            AnimTool.instance.ScaleClose(taskResultPanel);
        }
    }
    public void UpdateTaskResult()
    {
        // transTask needs at least as many entries as transTaskParent has children. Slots past
        // listRewardData.Count are hidden.
        for (int i = 0; i < transTaskParent.childCount; i++)
        {
            if (i < listRewardData.Count)
            {
                transTask[i].gameObject.SetActive(true);
                transTask[i].GetComponentInChildren<Image>().sprite = listRewardData[i].sprReward;
                // A reward with canUseTime 0 shows a count, for example num 15 gives "×15";
                // otherwise it shows minutes, for example 60 gives "60 min".
                transTask[i].GetComponentInChildren<Text>().text = listRewardData[i].canUseTime == 0 ? "×" + listRewardData[i].num : listRewardData[i].canUseTime + " min";
            }
            else
            {
                SoundManager.instance.PlayClip("单击（click）");
                transTask[i].gameObject.SetActive(false);
            }

        }

        CheckTask();
    }

    /// <summary>
    /// 根据任务类型获取任务图片
    /// </summary>
    public Sprite GetTaskSprite(TaskType taskType)
    {
        // Types without a case leave the result null; the highest index used is 14, so taskSprite
        // needs at least 15 entries.
        Sprite result = null;

        switch (taskType)
        {
            case TaskType.amazing:
                result = taskSprite[0];
                break;
            case TaskType.excellent:
                result = taskSprite[1];
                break;
            case TaskType.good:
                result = taskSprite[2];
                break;
            case TaskType.great:
                result = taskSprite[3];
                break;
            case TaskType.hideword:
                result = taskSprite[4];
                break;
            case TaskType.level:
                result = taskSprite[5];
                break;
            case TaskType.outstanding:
                result = taskSprite[6];
                break;
            case TaskType.score:
                result = taskSprite[7];
                break;
            case TaskType.unbelievable:
                result = taskSprite[8];
                break;
            case TaskType.dailyHideword:
                result = taskSprite[9];
                break;
            case TaskType.dailyGood:
                result = taskSprite[10];
                break;

            case TaskType.dailyGreat:
                result = taskSprite[11];
                break;
            case TaskType.dailyExcellent:
                result = taskSprite[12];
                break;
            case TaskType.dailyAmazing:
                result = taskSprite[13];
                break;
            case TaskType.dailyUnbelievable:
                result = taskSprite[14];
                break;
            case TaskType.dailyOutstanding:
                result = taskSprite[14];
                break;
            case TaskType.dailyScore:
                result = taskSprite[14];
                break;
        }

        return result;
    }

    /// <summary>
    /// 根据id获取task
    /// </summary>
    /// <param name="TaskId"></param>
    /// <returns></returns>
    public MyTask GetTaskById(int TaskId)
    {
        // Linear search that returns the first row with the id, or null when none matches.
        MyTask myTask = null;

        for (int i = 0; i < ListTask.Count; i++)
        {
            if (TaskId == ListTask[i].Id)
                return ListTask[i];
        }
        return myTask;
    }


    /// <summary>
    /// 刷新每个任务的状态
    /// </summary>
    public void CheckTask()
    {
        // Refreshes each row's own state; nothing is counted or reordered here.
        for (int i = 0; i < ListTask.Count; i++)
        {
            ListTask[i].CheckTask();
        }
    }
    /// <summary>
    /// 检测是否有可领取的任务，并根据可领取任务调整位置
    /// </summary>
    /// <returns></returns>
    public int CheckTaskIsComplete()
    {
        int completeCount = 0;

        for (int i = 0; i < ListTask.Count; i++)
        {
            // Each row is refreshed before its IsComplete is read, so the count reflects current
            // progress.
            ListTask[i].CheckTask();

            if (ListTask[i].IsComplete())
            {
                // Moves the row to index 1, just after the first child. Rows are handled in list
                // order, so if rows A then B are complete, B ends at index 1 and A at index 2.
                ListTask[i].transform.SetSiblingIndex(1);
                Debug.Log("调整位置");
                completeCount++;
            }               
        }

        return completeCount;
    }

}
