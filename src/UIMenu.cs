/*
 * Drives the in-game menu bar. It shows the level number and tip buttons, shakes hint buttons from
 * time to time, sends navigation buttons to other panels, and slides a score panel in and out.
 * Start hides the score panel 800 units above its resting position, and AddScoreAnim and ShowScore
 * move it back. Navigation handlers store the panel to open in the shared call field, which
 * DelayOpenPanel invokes after starting the level change animation. OnTip parks one shared tip
 * effect on the hinted character and returns it under this object's parent two seconds after the
 * last tip.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class UIMenu : MonoBehaviour
{
    public Text txtLevel;
    public Text txtScore;
    public Button btnWordTip;
    public Button btnHideWords;
    public GameObject hideWordAnimObj;
    public GameObject randRollEffect;
    
    [Header("免广告")] public Button btnAd;

    //有三个提示，左边的是提示词框
    //中间的是自动下滑
    public Button btnRangeTip;
    public Button bonusBox;
    public Button btnChooseTip;


    /// <summary>
    /// Set in Awake, so it refers to whichever UIMenu woke last.
    /// </summary>
    public static UIMenu instance;
    public bool isChooseEffectOpen = false;
    /// <summary>
    /// Resting position of the score panel, captured in Start; the hidden position is this value
    /// plus 800 units up.
    /// </summary>
    public Vector3 oriScorePos;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        hideWordAnimObj.SetActive(false);

        UpdateUI();
        tipCharEffect.SetActive(false);

        // Reveals the ad button once the ad manager reports a cached video.
        ADManager.instance.del_CacheVideo += OnCacheVideo;
        oriScorePos = txtScore.transform.parent.localPosition;
        txtScore.transform.parent.localPosition = oriScorePos + Vector3.up * 800;
        Debug.Log(" ------积分面板 已关闭 -------");
    }

    private void OnCacheVideo()
    {
        btnAd.gameObject.SetActive(true);
    }

    IEnumerator LoopBtnTipAnim()
    {
        while (true)
        {
            // Integer Random.Range excludes its maximum, so each pause lasts 8 to 14 whole
            // seconds.
            yield return new WaitForSeconds(UnityEngine.Random.Range(8, 15));
            if (UIHideWordsRewardPanel.instance.isActiveAndEnabled || UILevelFinishPanel.instance.isActiveAndEnabled)
                continue;

            // Shakes the word tip button only while the player is not touching any letters.
            if (btnWordTip && GameCtrl.instance && GameCtrl.instance.TouchWord.Length == 0)
            {
                btnWordTip.transform.DOShakePosition(0.8f, 20, 10, 90, false, true);
                SoundManager.instance.PlayClip("提示按钮抖动");
            }

            // With a hide-word rate in [0.5, 1), for example 0.6, the bonus box also shakes 1 to 2
            // seconds later; at 1 or above it stays still.
            if (UIHideWordsRewardPanel.instance.hideWordRate >= 0.5 && UIHideWordsRewardPanel.instance.hideWordRate < 1)
            {
                yield return new WaitForSeconds(UnityEngine.Random.Range(1, 3)); //提示段时间
                if (bonusBox != null)
                {
                    bonusBox.transform.DOShakePosition(1, 20, 10, 90, false, true);
                }
            }
        }
    }

    private void OnEnable()
    {
        // Started by name so the StopCoroutine call below can find it; with BulbTip above zero it
        // is stopped at its first wait, before any shaking happens.
        StartCoroutine("LoopBtnTipAnim");
        btnWordTip.GetComponent<ItemBtnInfo>().ShowTipCutOffTime(true);
        btnRangeTip.GetComponent<ItemBtnInfo>().ShowTipCutOffTime(true);
        btnChooseTip.GetComponent<ItemBtnInfo>().ShowTipCutOffTime(true);

        if (GameData.instance != null && GameData.instance.BulbTip > 0)
        {
            StopCoroutine("LoopBtnTipAnim");
        }
    }

    void Update()
    {
        //测试代码， 描绘遍历缺失
        if (Input.GetKeyDown(KeyCode.H))
        {
            // Debug key H adds 10 to the hide-word score.
            GameData.instance.HideWordsScore += 10;
        }

        if (Input.GetKeyDown(KeyCode.N))
        {
            GameData.instance.AddBlueTipCutOffTime(2);
            GameData.instance.AddRangeTipCutOffTime(2);
            GameData.instance.AddChooseTipCutOffTime(2);
            UpdateUI();
        }
        if (Input.GetKeyDown(KeyCode.V))
        {
            // Debug key V activates every coin in AnimTool's list.
            for (int i = 0; i < AnimTool.instance.listCoinTrans.Count; i++)
            {
                Vector3 vec = Vector3.zero;
                Vector3 dir = Vector3.zero - vec;
                Vector3 pos = new Vector3(UnityEngine.Random.Range(-1, 1), UnityEngine.Random.Range(0, 1), 0);
                AnimTool.instance.listCoinTrans[i].gameObject.SetActive(true);
            }
        }
    }

    public void UpdateUI()
    {
        // LevelId is zero-based, so level 0 shows as 1.
        txtLevel.text = (GameData.instance.LevelId + 1).ToString();
        btnChooseTip.GetComponent<ItemBtnInfo>().UpdateBtnInfo();
        btnRangeTip.GetComponent<ItemBtnInfo>().UpdateBtnInfo();
        btnWordTip.GetComponent<ItemBtnInfo>().UpdateBtnInfo();
    }

    /// <summary>
    /// 0 means no trip home is pending; OnBtnGoHome sets it to 1 and OnBtnGoHome1 clears it, so a
    /// second press during the 2-second wait does nothing.
    /// </summary>
    int openOrCloseMark = 0; //进入首页瞬间会凋用两次，用这个参数控制谁先运行

    public void OnBtnGoHome()
    {
        if (openOrCloseMark == 0)
        {
            openOrCloseMark = 1;
            
            Invoke("OnBtnGoHome1", 2);

            if (UISettingPanel.instance.isActiveAndEnabled)
            {
                UISettingPanel.instance.ShowPanel(false);
            }
            
            UIStartPanel.instance.spineAnim.SetActive(true);
        }
    }

    /// <summary>
    /// Shared target for DelayOpenPanel; the button handler that ran last decides which panel
    /// opens.
    /// </summary>
    TweenCallback call;

    public void OnBtnGoHome1()
    {
        openOrCloseMark = 0;

        call = UIStartPanel.instance.OpenHome;

        if (UILevelChoosePanel.instance.isActiveAndEnabled)
            UILevelChoosePanel.instance.OpenPanel();

        StartCoroutine("DelayOpenPanel");
    }

    #region 关卡界面打开关闭动画

    public void OnBtnLevelChoose()
    {
        call = UILevelChoosePanel.instance.OpenPanel;
        StartCoroutine("DelayOpenPanel");
    }

    IEnumerator DelayOpenPanel()
    {
        LevelManager.instance.LevelChangViewAnim();
        // A zero-second wait still resumes on a later frame, so call runs after the animation has
        // started.
        yield return new WaitForSeconds(0);
        call();
    }

    #endregion

    public void OnBtnShopping()
    {
        UIShopPanel.instance.ShowPanel(true);
    }

    public void OnBtnRandomTouchCharPos()
    {
        if (WordTool.instance.isCanRandomPos)
        {
            WordTool.instance.RandomTouchCharPos();
            // Turning the effect off and then on restarts it, even if it is still playing.
            randRollEffect.SetActive(false);
            randRollEffect.SetActive(true);
            SoundManager.instance.PlayClip("随机位置");
        }
    }

    public void OnBtnWordTip()
    {
        Text txtChar = WordTool.instance.WordTip();
        OnTip(txtChar);
    }

    //播放提示音效,
    //检测隐藏字母是否需要加分
    public void OnTip(Text txtChar)
    {
        // Restarting the timer keeps the effect on the newest hinted character for a full 2
        // seconds after the last tip.
        CancelInvoke("SetTipEffetcParent");
        Invoke("SetTipEffetcParent", 2);
        if (txtChar != null)
        {
            MyWord word = txtChar.GetComponentInParent<MyWord>();
            if (SpecialMode.instance.specialModeWord != null)
            {
                if (SpecialMode.instance.specialModeWord.word == word.word)
                {
                    // Matches the first occurrence only: hinting P in "apple" gives index 1,
                    // whichever p was revealed.
                    int index = word.word.IndexOf(txtChar.text.ToLower()[0]);
                    if (index != -1)
                    {
                        SpecialMode.instance.OnFinishSingleChar(index);
                    }
                }
            }

            tipCharEffect.SetActive(false);
            tipCharEffect.SetActive(true);
            // Parenting to the character with a zero local position makes the effect sit on and
            // follow that letter.
            tipCharEffect.transform.parent = txtChar.transform;
            tipCharEffect.transform.localPosition = Vector3.zero;
            SoundManager.instance.PlayClip("单词提示");
        }
    }

    private void SetTipEffetcParent()
    {
        tipCharEffect.transform.parent = transform.parent;
    }

    public void AddScoreAnim(int oriScore)
    {
        // Finishing any running text tween first stops an old DOText from overwriting the score
        // set next.
        txtScore.DOComplete();
        txtScore.text = oriScore.ToString();
        // The panel slides down over 0.5s. Then the text types from the old score to GameCtrl's
        // score over 0.5s, while the slide back up waits 0.5s, so the panel stays visible about
        // one second.
        txtScore.transform.parent.DOLocalMove(oriScorePos, 0.5f).OnComplete(() =>
        {
            txtScore.DOText(GameCtrl.instance.score.ToString(), 0.5f);
            txtScore.transform.parent.DOLocalMove(oriScorePos + Vector3.up * 800, 0.5f).SetDelay(0.5f);
        });
    }

    public void ShowScore(bool isTrue)
    {
        // Completes any pending score text tween so the label shows its final value before the
        // panel moves.
        txtScore.DOComplete();
        if (isTrue)
        {
            txtScore.transform.parent.DOLocalMove(oriScorePos, 0.5f);
        }
        else
        {
            txtScore.transform.parent.DOLocalMove(oriScorePos + Vector3.up * 800, 0.5f);
        }
    }
    
    /// <summary>
    /// Single shared effect, reparented by OnTip and returned by SetTipEffetcParent.
    /// </summary>
    public GameObject tipCharEffect;
}
