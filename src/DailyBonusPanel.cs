/*
 * Runs a 28-day login reward calendar kept in PlayerPrefs. Start fills the calendar to 28 rows by
 * cloning the first row and loads the claimed-day count, restarting the cycle once all 28 days are
 * claimed. It then draws every row, scrolls to the next day and lets CheckDailyBonus decide
 * whether today's reward popup opens. Rows run in reverse, so child i shows day 28 - i. A claim
 * through OnBtnGetBonus increments Daily, grants each reward through RewardManager and flies
 * reward images toward the coin panel. It also saves today's day count so the popup stays closed
 * until that count changes.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusPanel : UIPanelBase
{
    /// <summary>
    /// When set, the popup opens on every start in the Windows editor even after today's bonus was
    /// taken.
    /// </summary>
    public bool isTestDailyBonus;
    public Button btnGetBonus;
    public Transform transMainBonusParent;

    public static DailyBonusPanel instance;
    public Sprite green, red;
    /// <summary>
    /// Days already claimed, 0 to 28; Start reads it straight into the field, while the Daily
    /// setter also saves it under "daily".
    /// </summary>
    int daily;

    public int Daily
    {
        get
        {
            return daily;
        }

        set
        {
            daily = value;
            PlayerPrefs.SetInt("daily", daily);
        }
    }

    public Transform transTodayLogo, transTomorrowLogo;
    public GameObject bonusResultPanel;
    public Transform transBonusParent;
    public Transform[] transBonus;

    /// <summary>
    /// Whole days from a fixed reference date to the current local time, truncated by the cast;
    /// saved under "dayOfYear" on a claim and compared on the next start to detect a new day.
    /// </summary>
    public int baseTimeLength
    {
        get
        {
            return (int)(System.DateTime.Now - new DateTime(2018, 12, 10)).TotalDays;
        }
    }

    public override void Awake()
    {
        instance = this;
    }

    void Start()
    {
        int childCount = transMainBonusParent.childCount;
        // The bound is computed once, so with 3 existing rows the loop clones 25 times to reach
        // 28; with 28 or more nothing is cloned.
        for (int i = 0; i < 28 - childCount; i++)
        {
            GameObject go = Instantiate(transMainBonusParent.GetChild(0).gameObject, transMainBonusParent);
        }
        daily = PlayerPrefs.GetInt("daily");
        // A value above 27 means all 28 days were claimed, so the flags and count are reset and
        // day 1 comes next.
        if (daily > 27)
        {
            ClearDaily();
        }
        SetDailyBonus();
        StartCoroutine(Move());
        CheckDailyBonus();
    }
    /// <summary>
    /// Waiting for end of frame lets the layout place the rows first. Child 28 - (daily + 1) is the
    /// next day's row, e.g. daily 0 gives child 27, day 1. The parent's anchored Y is tweened over
    /// 0.5 seconds to the negative of that row's local Y.
    /// </summary>
    IEnumerator Move()
    {
        yield return new WaitForEndOfFrame();
        transform.localPosition = Vector3.zero;
        transMainBonusParent.GetComponent<RectTransform>().DOAnchorPosY(-transMainBonusParent.GetChild(28 - (daily + 1)).localPosition.y, 0.5f);
    }

    private void SetDailyBonus()
    {
        int[] bonusFlag = new int[transMainBonusParent.childCount];
        for (int i = 0; i < bonusFlag.Length; i++)
        {
            bonusFlag[i] = PlayerPrefs.GetInt("dailyBonus" + (i + 1), 0);
        }
        for (int i = 0; i < transMainBonusParent.childCount; i++)
        {
            // Within a row, child 1 is the background image, 3 the day label, 4 and 5 the reward
            // slots and 6 the claimed marker.
            Transform trans = transMainBonusParent.GetChild(i);
            trans.GetChild(3).GetComponent<Text>().text = (28 - i).ToString();
            Transform trans4 = trans.GetChild(4);
            Transform trans5 = trans.GetChild(5);
            List<RewardData> listReward = GetRewardByDay(28 - i);
            SetBonus(trans4, listReward[0]);
            // Days with a single reward hide the second slot.
            if (listReward.Count == 2)
            {
                SetBonus(trans5, listReward[1]);
            }
            else
            {
                trans5.gameObject.SetActive(false);
            }
            // A saved flag of 1 marks the day as claimed: the marker shows and the background
            // takes the green sprite instead of red.
            bool bonusIsOver = PlayerPrefs.GetInt("dailyBonus" + (28 - i)) == 1;
            trans.GetChild(6).gameObject.SetActive(bonusIsOver);
            if (bonusIsOver)
            {
                trans.GetChild(1).GetComponent<Image>().sprite = green;
            }
            else
            {
                trans.GetChild(1).GetComponent<Image>().sprite = red;
            }
        }
    }

    private void SetBonus(Transform bonus, RewardData rewardData)
    {
        bonus.GetComponentInChildren<Image>().sprite = rewardData.sprReward;
        // A canUseTime of 0 shows the count as "×" followed by num; any other value shows as that
        // many minutes.
        bonus.GetComponentInChildren<Text>().text = rewardData.canUseTime == 0 ? "×" + rewardData.num : rewardData.canUseTime + " min";
    }

    public void CheckDailyBonus()
    {
        bool isTodayFirstLogin = IsTodayFirstLogin();
        // The test flag only counts when running in the Windows editor.
        if (isTodayFirstLogin == true || (isTestDailyBonus && Application.platform == RuntimePlatform.WindowsEditor))
        {
            // Daily counts claimed days, so the reward offered is the next day's, e.g. Daily 4
            // offers day 5.
            listTodayReward = GetRewardByDay(Daily + 1);
            ShowBonusResult(true);
        }
        else
        {
            // Nothing to claim today, so the whole panel is deactivated.
            bonusResultPanel.SetActive(false);
            this.gameObject.SetActive(false);
        }
    }
    bool IsTodayFirstLogin()
    {
        // A zero difference means the saved day count is today's, so the bonus was already taken.
        // A fresh install reads 0 for the key and counts as a first login, as does any other
        // nonzero difference, including a negative one.
        int dayOflogin = baseTimeLength - PlayerPrefs.GetInt("dayOfYear", 0);
        if (dayOflogin == 0)
        {
            int palyerPrefTime = PlayerPrefs.GetInt("dayOfYear");
            return false;
        }
        else
            return true;
    }
    void ClearDaily()
    {
        // The loop bound reads Daily, so flags for days 1 through Daily are cleared before Daily
        // itself is zeroed.
        for (int i = 0; i < Daily; i++)
        {
            PlayerPrefs.SetInt("dailyBonus" + (i + 1), 0);
        }
        this.Daily = 0;
        SetDailyBonus();
    }
    public override void ShowPanel(bool _isShow)
    {
        if (_isShow)
        {
            AnimTool.instance.ScaleOpen(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void ShowBonusResult(bool _isShow)
    {
        if (_isShow)
        {
            AnimTool.instance.ScaleOpen(bonusResultPanel,1.5f);
            AnimTool.instance.CanNotControl(2.0f);
            UpdateBonusResult();
            SoundManager.instance.PlayClip("每日奖励爆炸");
        }
        else
        {
            AnimTool.instance.ScaleClose(bonusResultPanel);
            SoundManager.instance.PlayClip("翻页");
        }
    }
    public void UpdateBonusResult()
    {

        // Loops over the children of transBonusParent but indexes transBonus, so transBonus needs
        // at least that many entries; slots past the reward count are hidden.
        for (int i = 0; i < transBonusParent.childCount; i++)
        {
            if (i < listTodayReward.Count)
            {
                transBonus[i].gameObject.SetActive(true);
                transBonus[i].GetComponentInChildren<Image>().sprite = listTodayReward[i].sprReward;
                transBonus[i].GetComponentInChildren<Text>().text = listTodayReward[i].canUseTime == 0 ? "×" + listTodayReward[i].num : listTodayReward[i].canUseTime + " min";
            }
            else
            {
                transBonus[i].gameObject.SetActive(false);
            }
        }

    }
    public List<RewardData> listTodayReward = new List<RewardData>();
    public void OnBtnGetBonus()
    {
        SoundManager.instance.PlayClip("每日奖励爆炸");
        // Going through the property saves the new count, and daily then points at the row just
        // claimed: 0 becomes 1, and child 28 - 1 = 27 is the day 1 row.
        Daily++;
        // Child 7 fades to half-transparent black over one second, then child 8 appears, pops to
        // 1.5 scale and settles back to 1. The callbacks read daily at the moment they run.
        transMainBonusParent.GetChild(28 - daily).GetChild(7).GetComponent<Image>().DOColor(new Color(0, 0, 0, 0.5f), 1).OnComplete(() =>
        {
            transMainBonusParent.GetChild(28 - daily).GetChild(8).gameObject.SetActive(true);
            transMainBonusParent.GetChild(28 - daily).GetChild(8).DOScale(1.5f, 0.1f).OnComplete(() =>
            {
                transMainBonusParent.GetChild(28 - daily).GetChild(8).DOScale(1, 0.5f);
            });
        });
        // Disabling the button stops a second claim while the animations play.
        btnGetBonus.interactable = false;
        // Each reward is granted inside this loop right after its image's tweens start, before the
        // image reaches the coin panel.
        for (int i = 0; i < listTodayReward.Count; i++)
        {
            //生成图片飞
            GameObject temp = new GameObject();
            temp.transform.SetParent(bonusResultPanel.transform, false);
            //现在就得到了Image组件
            temp.layer = 5;
            // Each image starts 150 units further left than the one before, e.g. the second reward
            // at x = -150.
            temp.transform.localPosition = Vector3.zero - new Vector3(150, 0, 0) * i;
            Image image = temp.AddComponent<Image>();
            image.sprite = listTodayReward[i].sprReward;
            Debug.Log("图片已经生成");

            temp.transform.DOMoveY(CoinAndScorePanel.instance.transform.position.y, 1);
            // Every image's completion closes the result panel and this panel, so with two rewards
            // the closing calls run twice.
            temp.transform.DOMoveX(CoinAndScorePanel.instance.transform.position.x, 1).OnComplete(() =>
            {
                Destroy(temp);
                ShowBonusResult(false);
                ShowPanel(false);
                Debug.Log("已关闭");
            });

            //开始发放奖励
            RewardManager.instance.GetReward(listTodayReward[i]);
        }
        transBonusParent.gameObject.SetActive(false);
        transMainBonusParent.GetChild(28 - daily).GetChild(1).GetComponent<Image>().sprite = green;
        // With today's day count saved, IsTodayFirstLogin returns false until that count changes;
        // the day's flag lets SetDailyBonus draw the row as claimed on later starts.
        PlayerPrefs.SetInt("dayOfYear", baseTimeLength);
        PlayerPrefs.SetInt("dailyBonus" + daily, 1);
    }



    /// <summary>
    /// Fixed schedule of one or two rewards per day; a second entry fills the row's second slot,
    /// and days outside 1 to 28 get an empty list.
    /// </summary>
    List<RewardData> GetRewardByDay(int day)
    {
        List<RewardData> listDailyBonus = new List<RewardData>();
        switch (day)
        {
            case 1:
                listDailyBonus.Add(new RewardData(RewardType.normalTip50CutOff, 1, 30));
                break;
            case 2:
                listDailyBonus.Add(new RewardData(RewardType.coin, 100));
                break;
            case 3:
                listDailyBonus.Add(new RewardData(RewardType.chooseTip, 1));
                break;
            case 4:
                listDailyBonus.Add(new RewardData(RewardType.coin, 150));
                listDailyBonus.Add(new RewardData(RewardType.chooseTip50CutOff, 1, 30));
                break;
            case 5:
                listDailyBonus.Add(new RewardData(RewardType.chooseTip, 1));
                break;
            case 6:
                listDailyBonus.Add(new RewardData(RewardType.coin, 150));
                listDailyBonus.Add(new RewardData(RewardType.randRangeTip50CutOff, 1, 30));
                break;
            case 7:
                listDailyBonus.Add(new RewardData(RewardType.randRangeTip));
                break;
            case 8:
                listDailyBonus.Add(new RewardData(RewardType.normalTip50CutOff, 1, 40));
                break;
            case 9:
                listDailyBonus.Add(new RewardData(RewardType.coin, 50));
                break;
            case 10:
                listDailyBonus.Add(new RewardData(RewardType.randRangeTip));
                break;
            case 11:
                listDailyBonus.Add(new RewardData(RewardType.coin, 50));
                listDailyBonus.Add(new RewardData(RewardType.chooseTip50CutOff, 1, 40));
                break;
            case 12:
                listDailyBonus.Add(new RewardData(RewardType.chooseTip));
                break;
            case 13:
                listDailyBonus.Add(new RewardData(RewardType.coin, 150));
                listDailyBonus.Add(new RewardData(RewardType.randRangeTip50CutOff, 1, 40));
                break;
            case 14:
                listDailyBonus.Add(new RewardData(RewardType.randRangeTip));
                break;
            case 15:
                listDailyBonus.Add(new RewardData(RewardType.normalTip50CutOff, 1, 50));
                break;
            case 16:
                listDailyBonus.Add(new RewardData(RewardType.coin, 50));
                break;
            case 17:
                listDailyBonus.Add(new RewardData(RewardType.normalTip));
                break;
            case 18:
                listDailyBonus.Add(new RewardData(RewardType.coin, 50));
                listDailyBonus.Add(new RewardData(RewardType.chooseTip50CutOff, 1, 50));
                break;
            case 19:
                listDailyBonus.Add(new RewardData(RewardType.chooseTip));
                break;
            case 20:
                listDailyBonus.Add(new RewardData(RewardType.coin, 150));
                listDailyBonus.Add(new RewardData(RewardType.randRangeTip50CutOff, 1, 50));
                break;
            case 21:
                listDailyBonus.Add(new RewardData(RewardType.randRangeTip));
                break;
            case 22:
                listDailyBonus.Add(new RewardData(RewardType.normalTip50CutOff, 1, 60));
                break;
            case 23:
                listDailyBonus.Add(new RewardData(RewardType.coin, 50));
                break;
            case 24:
                listDailyBonus.Add(new RewardData(RewardType.normalTip));
                break;
            case 25:
                listDailyBonus.Add(new RewardData(RewardType.coin, 50));
                listDailyBonus.Add(new RewardData(RewardType.normalTip50CutOff, 1, 60));
                break;
            case 26:
                listDailyBonus.Add(new RewardData(RewardType.chooseTip));
                break;
            case 27:
                listDailyBonus.Add(new RewardData(RewardType.coin, 150));
                listDailyBonus.Add(new RewardData(RewardType.randRangeTip50CutOff, 1, 60));
                break;
            case 28:
                listDailyBonus.Add(new RewardData(RewardType.randRangeTip));
                break;
        }
        return listDailyBonus;
    }

}
