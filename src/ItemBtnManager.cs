/*
 * Holds the level screen's tip buttons and bonus box behind a static instance. OnEnable disables
 * the range tip when three or fewer positioned words remain, and LoopBtnTipAnim is an endless loop
 * that periodically shakes the word tip and bonus box to draw attention.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemBtnManager : MonoBehaviour
{
    public Button btnRangeTip;
    public Button btnWordTip;
    public Button btnChooseTip;
    public Button bonusBox;

    public static ItemBtnManager instance;

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        if (WordManager.instance.listHasPosWord.Count <= 3)
            btnRangeTip.interactable = false;
        else
            btnRangeTip.interactable = true;

        if (GameData.instance != null && GameData.instance.BulbTip > 0)
            StopCoroutine(LoopBtnTipAnim());
    }

    IEnumerator LoopBtnTipAnim()
    {
        while (true)
        {
            //get随机提示球等待时间
            yield return new WaitForSeconds(Random.Range(8, 15));

            // Skips the nudge while any overlay panel is showing.
            if (UIStartPanel.instance.isActiveAndEnabled || UIHideWordsRewardPanel.instance.isActiveAndEnabled ||
                UISettingPanel.instance.isActiveAndEnabled || UILevelChoosePanel.instance.isActiveAndEnabled ||
                UILevelFinishPanel.instance.isActiveAndEnabled || UIShopPanel.instance.isActiveAndEnabled)
                continue;

            //根据选中文字判定
            if (btnWordTip && GameCtrl.instance && GameCtrl.instance.TouchWord.Length == 0)
            {
                btnWordTip.transform.DOShakePosition(0.8f, strength: 20, vibrato: 10);
                SoundManager.instance.PlayClip("提示按钮抖动");
            }

            // The bonus box shakes only while hideWordRate is at least half but below 1, after a
            // further 1 or 2 seconds.
            if (UIHideWordsRewardPanel.instance.hideWordRate >= 0.5 && UIHideWordsRewardPanel.instance.hideWordRate < 1)
            {
                yield return new WaitForSeconds(Random.Range(1, 3));
                bonusBox.transform.DOShakePosition(1, strength: 20, vibrato: 10);
            }
        }
    }
}

public enum ItemName
{
    IN_COIN, IN_RANK, IN_CHOOSE, IN_BULB,
    IN_NONE
}
