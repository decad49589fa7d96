/*
 * Drives transient feedback UI: a score-level effect, a sliding text banner, and four modal panels
 * (tip, mini tip, win, reward). ShowAccess picks one of accessTrans from
 * GameCtrl.instance.scoreLevel. DelayShowAccess then animates that entry, plays a matching clip
 * and lights its first child, and Close turns the child off two seconds later. ShowTip slides
 * tipParentRect between y=200 and y=-200 with DOTween. The modal panels open and close through
 * ShowPanel(GameObject, bool), which also toggles objMask; ShowPanel(bool) closes the first open
 * panel, and isAllTipClose reports whether any panel is still open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TipPanel : UIPanelBase
{
    public Transform accessParent;
    public Transform[] accessTrans;
    public Animator animator;
    public Animator animator1;
    public Animator animator2;
    public Animator animator3;
    public GameObject obj;
    /// <summary>
    /// Set in Awake, so other scripts can reach this panel only after this object has awoken.
    /// </summary>
    public static TipPanel instance;
    /// <summary>
    /// The accessTrans entry chosen by the latest qualifying ShowAccess; DelayShowAccess and Close
    /// both act on whatever it holds when they run.
    /// </summary>
    private Transform curAccess;
    public RectTransform tipParentRect;
    public Text txtTip;
    public GameObject objMask;
    public GameObject tipPanel;
    public Text txtNormalTip;
    public GameObject miniTipPanel;
    public Text txtMiniTip;
    public GameObject winPanel;
    public Text txtWinTip;
    public Text txtWinCoins;
    public Button btnWinCollect;
    public GameObject rewardPanel;
    public Text txtRewardTip;
    public Image imgReward;
    public Image imgRewardmask;
    /// <summary>
    /// ShowTip returns at once while this is false; its slide-out callback sets it back to true.
    /// </summary>
    public bool isCanShowTip = true;
    /// <summary>
    /// Fallback texts used when the matching Show...WithString method receives an empty string.
    /// </summary>
    string oriTip = "TIP PANEL";
    string oriMiniTip = "MINI TIP";
    string oriWinTip = "YOU WIN";
    string oriRewardTip = "×5";

    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        // Parks the banner at y=200, the position ShowTip slides it up to when hiding, so the
        // first ShowTip starts from its hidden place.
        tipParentRect.anchoredPosition = new Vector2(0, 200f);
        tipParentRect.gameObject.SetActive(false);
        objMask.SetActive(false);
        tipPanel.SetActive(false);
        miniTipPanel.SetActive(false);
        winPanel.SetActive(false);
        rewardPanel.SetActive(false);
    }

    /// <summary>
    /// Every call first clears all highlights. Below level 2 it only hides obj. Otherwise it
    /// restarts the delayed animation for the entry matching the level.
    /// </summary>
    public void ShowAccess(float delayTime = 0)
    {

        // Turns off the first child of every child of accessParent, the same child that
        // DelayShowAccess lights and Close hides.
        for (int i = 0; i < accessParent.childCount; i++)
        {
            accessParent.GetChild(i).GetChild(0).gameObject.SetActive(false);
        }


        if (GameCtrl.instance.scoreLevel < 2)
        {
            if (obj.activeSelf)
            {
                obj.SetActive(false);
            }

            return;
        }
        // curAccess has no value until one is picked below. On the first qualifying call it is
        // still unassigned here.
        curAccess.DOComplete();
        // Level n maps to index n-1, clamped to the last entry; with six entries, level 3 gives
        // index 2 and level 9 gives index 5.
        curAccess = accessTrans[Mathf.Min(GameCtrl.instance.scoreLevel-1, accessTrans.Length - 1)];
        print(curAccess);
        // Stops any pending delayed show started with the string form below, so only the latest
        // call animates and plays a clip.
        StopCoroutine("DelayShowAccess");
        obj.transform.DOScale(Vector3.one, 0.5f);
        if (!obj.activeSelf)
        {
            obj.SetActive(true);
        }
        StartCoroutine("DelayShowAccess", delayTime);

        // The animator flags are set right away and are not held back by delayTime.
        animator.SetBool("Isgood", true);
        animator1.SetBool("Isgood", true);
        animator2.SetBool("Isgood", true);
        animator3.SetBool("Isgood", true);
    }

    IEnumerator DelayShowAccess(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        // Finishes any running tweens on the entry so the reset scale and the new tweens below
        // don't fight old ones.
        curAccess.DOComplete();
        curAccess.localScale = Vector3.one * 0.8f;
        // Both tweens are created now: 0.8 grows to 1 between 0.1 s and 0.4 s, then a second tween
        // takes it to 1.2 between 0.8 s and 1.3 s.
        curAccess.DOScale(1f, 0.3f).SetDelay(0.1f);
        curAccess.DOScale(1.2f, 0.5f).SetDelay(0.8f);
        print(curAccess);


        // Levels 2 to 7 each have a clip; any other level plays none but is still highlighted.
        switch (GameCtrl.instance.scoreLevel)
        {
            case 2:
                SoundManager.instance.PlayClip("imgGood");
                break;
            case 3:
                SoundManager.instance.PlayClip("imgGreat");
                break;
            case 4:
                SoundManager.instance.PlayClip("imgExcellent");
                break;
            case 5:
                SoundManager.instance.PlayClip("imgAmazing");
                break;
            case 6:
                SoundManager.instance.PlayClip("imgUnbelievable");
                break;
            case 7:
                SoundManager.instance.PlayClip("imgOutstanding");
                break;
        }

       // Lights the entry's first child; Close, run by the Invoke below, turns the same child off.
       curAccess.GetComponent<Image>().transform.GetChild(0).gameObject.SetActive(true);




        // Hides the highlight 2 s after the latest combo; an earlier pending close is dropped.
        CancelInvoke("Close");
        Invoke("Close", 2f);
    }
    /// <summary>
    /// Acts on curAccess as it is when the invoke fires.
    /// </summary>
    public void Close()
    {
        curAccess.GetComponent<Image>().transform.GetChild(0).gameObject.SetActive(false);

    }

    public void CloseEffect()
    {
        if (obj.activeSelf)
        {
            obj.SetActive(false);
        }
    }

    /// <summary>
    /// The banner arrives at y=-200 after 0.5 s and leaves after showTime, because that tween's
    /// delay counts from this call. With the default 1.5 it rests for 1.0 s and is hidden at 2.0 s.
    /// </summary>
    public void ShowTip(string tip, float showTime = 1.5f)
    {
        if (!isCanShowTip)
            return;

        // Completing pending tweens also runs an earlier OnComplete, which hides the banner, so
        // the object is re-activated after it.
        tipParentRect.DOComplete();
        tipParentRect.gameObject.SetActive(true);
        tipParentRect.DOAnchorPos(new Vector2(0, -200), 0.5f);

        tipParentRect.DOAnchorPos(new Vector2(0, 200), 0.5f).SetDelay(showTime).OnComplete(() =>
        {
            tipParentRect.gameObject.SetActive(false);
            isCanShowTip = true;
        });

        txtTip.text = tip;
    }

    private void Update()
    {
        // Pressing T writes DailyBonusPanel.instance.baseTimeLength + 2 into the "dayOfYear"
        // preference and logs the stored value.
        if (Input.GetKeyDown(KeyCode.T))
        {
            PlayerPrefs.SetInt("dayOfYear", DailyBonusPanel.instance.baseTimeLength + 2);

            Debug.Log("已经重新设置了  时间为 ：" + PlayerPrefs.GetInt("dayOfYear"));

        }
        
    }




    /// <summary>
    /// The mask follows the panel, so each open or close call also shows or hides objMask.
    /// </summary>
    public void ShowPanel(GameObject panel, bool isTrue)
    {
        if (isTrue)
        {
            AnimTool.instance.ScaleOpen(panel);
        }
        else
        {
            AnimTool.instance.ScaleClose(panel);
        }
        objMask.SetActive(isTrue);
    }

    /// <summary>
    /// Only closing is handled. Panels are checked in the order tip, mini, win, reward, and only
    /// the first open one closes per call; showing does nothing.
    /// </summary>
    public override void ShowPanel(bool _isShow)
    {
        if (!_isShow)
        {
            if (tipPanel.activeSelf)
            {
                ClosePanel(tipPanel);
                return;
            }
            if (miniTipPanel.activeSelf)
            {
                ClosePanel(miniTipPanel);
                return;
            }

            if (winPanel.activeSelf)
            {
                ClosePanel(winPanel);
                return;
            }
            if (rewardPanel.activeSelf)
            {
                ClosePanel(rewardPanel);
                return;
            }
        }
    }

    /// <summary>
    /// 是否全部都关闭了
    /// </summary>
    /// <returns></returns>
    public bool isAllTipClose()
    {
        // Checks the same four panels that ShowPanel(bool) closes, in the same order.
        if (tipPanel.activeSelf)
        { 
            return false;           
        }
        if (miniTipPanel.activeSelf)
        {
            return false;
        }
        if (winPanel.activeSelf)
        {
            return false;
        }
        if (rewardPanel.activeSelf)
        {
            return false;
        }

        return true;
    }
    public void OpenPanel(GameObject panel)
    {
        ShowPanel(panel, true);

    }
    /// <summary>
    /// Closing through here also plays the "deal" clip, which ShowPanel(GameObject, bool) alone
    /// does not.
    /// </summary>
    public void ClosePanel(GameObject panel)
    {
        ShowPanel(panel, false);

        SoundManager.instance.PlayClip("deal");

    }

    public void ShowTipPanelWithString(string tip = "")
    {
        // Only an exact empty string falls back to the default; any other text is shown as given.
        txtNormalTip.text = tip == string.Empty ? oriTip : tip;
        ShowPanel(tipPanel, true);
    }
    /// <summary>
    /// Does not go through ShowPanel, so objMask is left as it is; the panel is handed to
    /// AnimTool.DelaySetUnVisible with 3 after opening.
    /// </summary>
    public void ShowMiniTipPanelWithString(string tip = "", Transform transTarPos = null)
    {
        
        txtMiniTip.text = tip == string.Empty ? oriMiniTip : tip;
        miniTipPanel.transform.DOComplete();
        // With no target the panel is centred; otherwise it is placed one world unit above the
        // target's position.
        if (transTarPos == null)
        {
            miniTipPanel.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        }
        else
        {
            miniTipPanel.transform.position = transTarPos.position + Vector3.up * 1f;
        }

        AnimTool.instance.ScaleOpen(miniTipPanel);
        AnimTool.instance.DelaySetUnVisible(miniTipPanel, 3);
    }
    public void ShowWinPanelWithString(bool isTrue, long winCoins, string tip = "")
    {
        #region 居中提示单词
        txtWinTip.text = tip == string.Empty ? oriWinTip : tip;
        ShowPanel(winPanel, isTrue);
        // The coin text restarts at "0" and the collect button stays hidden until the count
        // finishes.
        txtWinCoins.text = "0";
        txtWinTip.DOComplete();
        // The word grows to scale 2 over 0.5 s. After a 0.5 s delay it eases back to 1 over 0.3 s,
        // and only then does AnimTool.ChangeValue count up to winCoins and pop the button in.
        txtWinTip.transform.DOScale(2, 0.5f);
        btnWinCollect.gameObject.SetActive(false);
        //设置了持续时间和结束控制
        txtWinTip.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack).SetDelay(0.5f).OnComplete(() =>
        {
            AnimTool.instance.ChangeValue(txtWinCoins, winCoins,25, () =>
            {
                btnWinCollect.gameObject.SetActive(true);
                btnWinCollect.transform.localScale = Vector3.zero;
                btnWinCollect.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack).SetDelay(0.3f);
            });
        });
        #endregion
        SoundManager.instance.PlayClip("bigWin");     
    }
    public void ShowRewardTipPanelWithString(RewardData rewardData,string tip = "")
    {
        #region 大奖励
        // Fades the reward mask to half-transparent black over 0.3 s; rewardPanel itself is not
        // activated here.
        imgRewardmask.DOColor(new Color(0, 0, 0, 0.5f), 0.3f);
        txtRewardTip.text = tip == string.Empty ? oriRewardTip : tip;
        imgReward.sprite = rewardData.sprReward;
        #endregion
        SoundManager.instance.PlayClip("btnCollect");//领取
    }
}
