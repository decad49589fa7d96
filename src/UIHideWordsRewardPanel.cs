/*
 * Shows progress toward the hidden-words coin reward and pays it out. UpdateUI reads
 * HideWordsScore and hideWordsRewardLimit from GameData to set the claim button, the reward
 * amount, the fill bar and the full-bar effect. It also lists the hidden words found so far in
 * LevelManager. GetHideWordsReward flies five coins to the coin panel and only on arrival adds the
 * coins and deducts the limit. The panel starts hidden and opens through ShowPanel, OpenPanel or
 * the one-second DelayOpenPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIHideWordsRewardPanel : UIPanelBase
{
    public GameObject getRewardBtn;
    public Text txtHideWordRate;
    public Text txtHideWordRreward;
    public Text txtFinishHideWords;
    public Image imgHideWordRate;
    public GameObject maxFillEffect;

    public float hideWordRate;
    public int rewordCoin;
    public static UIHideWordsRewardPanel instance;
    public Vector3 animStartPos;
    public Vector3 animEndPos;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        gameObject.SetActive(false);
        maxFillEffect.SetActive(false);
        imgHideWordRate.fillAmount = 0;
    }

    void UpdateUI()
    {
        getRewardBtn.SetActive(GameData.instance.HideWordsScore >= GameData.instance.hideWordsRewardLimit ? true : false);
        // Half the limit plus 10, truncated: a limit of 25 gives 22.
        rewordCoin = (int)(GameData.instance.hideWordsRewardLimit * 0.5f + 10);
        txtHideWordRate.text = GameData.instance.HideWordsScore + "／" + GameData.instance.hideWordsRewardLimit;
        txtHideWordRreward.text = "+" + rewordCoin;

        // Clamped to 1 on the next line: 18 against a limit of 30 fills 0.6, while 45 against 30
        // fills the bar completely.
        hideWordRate = (GameData.instance.HideWordsScore * 1.0f / GameData.instance.hideWordsRewardLimit);
        hideWordRate = hideWordRate > 1 ? 1 : hideWordRate;
        imgHideWordRate.DOFillAmount(hideWordRate, 0.5f);

        // DOComplete ends any running scale tween first; the effect shows after the new 0.5-second
        // tween only if the bar is full.
        maxFillEffect.transform.DOComplete();
        maxFillEffect.transform.DOScale(1, 0.5f).OnComplete(() =>
        {
            maxFillEffect.SetActive(hideWordRate >= 1 ? true : false);
        });

        string finishWordStr = string.Empty;
        int finishWordNum = 0;
        for (int i = 0; i < LevelManager.instance.listHideWords.Count; i++)
        {
            if (LevelManager.instance.listFinishWords.Contains(LevelManager.instance.listHideWords[i]))
            {
                finishWordNum++;
                finishWordStr = finishWordStr + LevelManager.instance.listHideWords[i] + "  ";
            }
        }
        txtFinishHideWords.text = finishWordStr;

    }



    private bool isCanGetReward()
    {
        bool canGetSuccess = false;

        // Also refused while a coin animation runs, so repeated taps cannot start overlapping
        // payouts.
        if (GameData.instance.HideWordsScore >= GameData.instance.hideWordsRewardLimit && AnimTool.instance.isCoinAnim == false)
        {
            canGetSuccess = true;
        }

        return canGetSuccess;
    }

    /// <summary>
    /// 获取隐藏单词的奖励
    /// </summary>
    public void GetHideWordsReward()
    {
        if (isCanGetReward())
        {
            // Copied before the animation so the payout matches the amount shown now, since
            // UpdateUI recomputes rewordCoin.
            int lastRewardCoin = rewordCoin;
            AnimTool.instance.CoinCollect(getRewardBtn.transform.position,
                CoinAndScorePanel.instance.transform.position + Vector3.right * 8,
                5, () =>
                {
                    GameData.instance.Coin += lastRewardCoin;
                    // Only the limit is deducted, so any surplus carries over: 35 against 30
                    // leaves 5.
                    GameData.instance.HideWordsScore -= GameData.instance.hideWordsRewardLimit;
                    UpdateUI();
                });
            SoundManager.instance.PlayClip("金币飞出");
        }
    }


    override public void ShowPanel(bool _show = true)
    {
        if (_show == false)
        {
            SoundManager.instance.PlayClip("单击(click)");
            AnimTool.instance.MoveClose(this.gameObject, animStartPos);
            maxFillEffect.SetActive(false);
            AnimTool.instance.ShowMask(false);
        }
        else
        {
            SoundManager.instance.PlayClip("单击(click)");
            AnimTool.instance.MoveOpen(this.gameObject, animStartPos, animEndPos, Ease.Flash);
            AnimTool.instance.ScaleOpen(this.gameObject);
            UpdateUI();
        }

    }

    public void DelayOpenPanel()
    {
        // Invoke finds the method by name, so renaming OpenPanel breaks the delayed open without a
        // compile error.
        Invoke("OpenPanel", 1);
    }

    public void OpenPanel()
    {
        ShowPanel(true);
    }
}
