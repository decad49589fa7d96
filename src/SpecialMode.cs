/*
 * Shows markers over the letters of one chosen word. When that word or one of its letters is
 * finished, the markers fly to the hide-words button and pulse hezi, and finishing the whole word
 * also adds to HideWordsScore. InitSpecialMode stores the word and places the markers after a
 * delay. OnFinishWord and OnFinishSingleChar act only while a word is stored, and ClearData hides
 * the markers and drops the word. Awake exposes the instance through a static field.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SpecialMode : MonoBehaviour
{
    public bool isTestModeSpe1;
    public bool isTestModeSpe2;
    public List<Transform> listSpecialObj1;
    public Transform specialObj2;

    public static SpecialMode instance;
    /// <summary>
    /// The word whose letters carry the markers; null means no special word is active.
    /// </summary>
    public MyWord specialModeWord;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
    }

    public void ClearData()
    {
        specialObj2.gameObject.SetActive(false);

        for (int i = 0; i < listSpecialObj1.Count; i++)
        {
            listSpecialObj1[i].gameObject.SetActive(false);
        }

        specialModeWord = null;
    }

    public void InitSpecialMode(MyWord word, int mode)
    {
        specialModeWord = word;
        StartCoroutine("DelayInitSpecialMode", mode);
    }

    IEnumerator DelayInitSpecialMode(int mode)
    {
        yield return new WaitForSeconds(0.2f);

        // ClearData may run during the 0.2 s wait, and a cleared word ends the setup here.
        if (!specialModeWord)
        {
            yield break;
        }

        // Markers appear for mode 0, or for any mode when isTestModeSpe1 is set on an iPhone
        // player.
        if (mode == 0 || (isTestModeSpe1 && Application.platform == RuntimePlatform.IPhonePlayer))
        {
            if (!specialModeWord.gameObject.activeSelf)
            {
                specialModeWord.gameObject.SetActive(true);
            }

            // Marker i pairs with letter i, so listSpecialObj1 needs at least as many entries as
            // charScripts.
            for (int i = 0; i < specialModeWord.charScripts.Length; i++)
            {
                if (specialModeWord.charScripts[i].isActiveAndEnabled)
                {
                    listSpecialObj1[i].gameObject.SetActive(true);

                    // Parenting the marker to the letter and zeroing localPosition snaps it onto
                    // that letter; moving it back under this object keeps that world position.
                    listSpecialObj1[i].transform.SetParent(specialModeWord.charScripts[i].transform);
                    listSpecialObj1[i].localPosition = Vector3.zero;
                    listSpecialObj1[i].transform.SetParent(transform);
                    listSpecialObj1[i].localScale = Vector3.zero;
                    // Each marker grows from zero to the scale of the word's grandparent over 0.5
                    // s, starting 0.1 s after the previous one, so three letters begin at 0, 0.1
                    // and 0.2 s.
                    listSpecialObj1[i].transform.DOScale(specialModeWord.transform.parent.parent.localScale, 0.5f).SetDelay(0.1f * i);
                }
            }
            SoundManager.instance.PlayClip("樱桃出现");
        }
    }

    public void OnFinishWord(MyWord word)
    {
        if (!specialModeWord)
        {
            return;
        }

        // Words are matched by their word text, not by object.
        if (specialModeWord.word != word.word)
        {
            return;
        }

        for (int i = 0; i < listSpecialObj1.Count; i++)
        {
            // curIndex gives each completion callback its own copy of the index.
            int curIndex = i;
            // An alpha of zero hides the marker's own image while its first child is shown for the
            // flight.
            listSpecialObj1[i].gameObject.GetComponent<Image>().color = new Color(255, 255, 255, 0);
            listSpecialObj1[i].GetChild(0).gameObject.SetActive(true);
            Invoke("", 2.5f);
            // On arrival the effict object is switched off and on to restart it, and hezi is
            // scaled to 1.2, 1, 1.1 and then 1 in a chain of tweens.
            listSpecialObj1[i].DOMove(UIMenu.instance.btnHideWords.transform.position, 0.8f).SetEase(Ease.InOutQuint).SetDelay(0.1f * i).OnComplete(() =>
            {
                print("doule");
                SoundManager.instance.PlayClip("提示按钮抖动");
                UIMenu.instance.hideWordAnimObj.SetActive(false);
                GameCtrl.instance.effict.SetActive(false);
                GameCtrl.instance.effict.SetActive(true);
                GameCtrl.instance.hezi.transform.DOScale(1.2f, 0.2f)
                    .OnComplete(() =>
                    {
                        GameCtrl.instance.hezi.transform.DOScale(1f, 0.1f).OnComplete(() =>
                        {
                            GameCtrl.instance.hezi.transform.DOScale(1.1f, 0.2f).OnComplete(() =>
                            {
                                GameCtrl.instance.hezi.transform.DOScale(1f, 0.2f);
                            });
                        });
                    });
                listSpecialObj1[curIndex].gameObject.GetComponent<Image>().color = new Color(255, 255, 255, 255);
                listSpecialObj1[curIndex].gameObject.SetActive(false);
                listSpecialObj1[curIndex].GetChild(0).gameObject.SetActive(false);
                specialModeWord = null;
            });
            listSpecialObj1[i].DOScale(listSpecialObj1[i].localScale, 0.1f).OnComplete(() => { listSpecialObj1[curIndex].DOScale(listSpecialObj1[curIndex].localScale, 0.1f); });
        }

        // The reward is granted at once, before any marker has landed.
        GetReward(1);
    }

    /// <summary>
    /// Runs the same flight as OnFinishWord for one letter's marker, but the stored word stays set
    /// and no reward is given.
    /// </summary>
    public void OnFinishSingleChar(int _index)
    {
        if (!specialModeWord)
        {
            return;
        }

        listSpecialObj1[_index].gameObject.GetComponent<Image>().color = new Color(255, 255, 255, 0);
        listSpecialObj1[_index].GetChild(0).gameObject.SetActive(true);
        listSpecialObj1[_index].DOMove(UIMenu.instance.btnHideWords.transform.position, 0.8f).SetEase(Ease.InOutQuint).SetDelay(0.1f * _index).OnComplete(() =>
        {
            print("doule");
            SoundManager.instance.PlayClip("提示按钮抖动");
            UIMenu.instance.hideWordAnimObj.SetActive(false);
            GameCtrl.instance.effict.SetActive(false);
            GameCtrl.instance.effict.SetActive(true);
            GameCtrl.instance.hezi.transform.DOScale(1.2f, 0.2f)
                .OnComplete(() =>
                {
                    GameCtrl.instance.hezi.transform.DOScale(1f, 0.1f).OnComplete(() =>
                    {
                        GameCtrl.instance.hezi.transform.DOScale(1.1f, 0.2f).OnComplete(() =>
                        {
                            GameCtrl.instance.hezi.transform.DOScale(1f, 0.2f);
                        });
                    });
                });
            listSpecialObj1[_index].gameObject.GetComponent<Image>().color = new Color(255, 255, 255, 255);
            listSpecialObj1[_index].gameObject.SetActive(false);
            listSpecialObj1[_index].GetChild(0).gameObject.SetActive(false);
        });
        listSpecialObj1[_index].DOScale(listSpecialObj1[_index].localScale, 0.1f).OnComplete(() => { listSpecialObj1[_index].DOScale(listSpecialObj1[_index].localScale, 0.1f); });
    }

    /// <summary>
    /// Only type 1 adds to HideWordsScore; the sound plays for any type.
    /// </summary>
    void GetReward(int speType)
    {
        SoundManager.instance.PlayClip("樱桃获得");
        if (speType == 1)
        {
            GameData.instance.HideWordsScore += 1;
        }
    }
}
