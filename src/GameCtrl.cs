/*
 * Runs a letter-swipe word game: letters sit on a circle, dragging across them builds a word in a
 * label while a line renderer traces the chain, and releasing the pointer checks, scores, animates
 * and saves the result. ResetTouchObjs lays out a level, and OnTouchEnter grows the chain or steps
 * it back by one letter. Update redraws the line each frame and calls CheckTouch on mouse-up, and
 * CheckTouchWord sorts the word into a numeric result that drives the feedback. listTouchText and
 * listTouchbg are kept in step as the current chain, and the static instance is set in Awake.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameCtrl : MonoBehaviour
{
    /// <summary>
    /// Grows only while the current level equals the highest recorded level; CheckTouch passes the
    /// value before each increase to UIMenu.AddScoreAnim.
    /// </summary>
    public int score=0;
    /// <summary>
    /// Count of finds in a row. A new visible word adds scoreLevel+1 to score and a new hidden word
    /// adds scoreLevel, so three visible finds in a row add 1, 2 and 3. A misspelling of two or
    /// more letters resets it to 0.
    /// </summary>
    public int scoreLevel = 0;

    private int q = 1;

    public Text txtTouchWord;

    public Image imgTouchWordBg;

    public Transform touchItems;

    /// <summary>
    /// Replaced in Awake by the Text children of touchItems. After ResetTouchObjs, entry i shows
    /// character i of levelTouchChars.
    /// </summary>
    public Text[] txtTouchs;

    public static GameCtrl instance;

    public Image hezi; 

    /// <summary>
    /// Letters in the order they were swiped. OnTouchEnter checks Contains, so no letter appears
    /// twice, and the TouchWord setter clears it when given an empty word.
    /// </summary>
    List<Text> listTouchText = new List<Text>();

    /// <summary>
    /// Kept parallel to listTouchText: entry i is child 0 of letter i, shown while that letter is
    /// in the chain.
    /// </summary>
    List<GameObject> listTouchbg = new List<GameObject>(); 

    public GameObject effict;

    /// <summary>
    /// Rebuilt every frame in Update, with one point per chained letter plus a trailing point.
    /// </summary>
    Vector3[] touchPos;

    /// <summary>
    /// One character per letter. ResetTouchObjs divides by its length, and RandomTouchPos indexes
    /// txtTouchs by positions in it, so it needs at least two characters and no more than txtTouchs
    /// has entries.
    /// </summary>
    public string levelTouchChars;

    public LineRenderer touchLine;

    /// <summary>
    /// Scale for letters and line width, set in ResetTouchObjs from the letter count.
    /// </summary>
    private float touchCharRate = 1;

    public int lineWidth=4;

    public GameObject objTouchMask;

    /// <summary>
    /// Seconds the hidden-word effect copy takes to fly to hezi and shrink.
    /// </summary>
    public float duration = 1.5f;

    /// <summary>
    /// The getter returns lower case while the label shows upper case. An empty value clears the
    /// text only after its fade ends, so the getter still returns the old word for about 0.6 s.
    /// </summary>
    public string TouchWord
    {
        get
        {
            return txtTouchWord.text.ToLower();
        }
        set
        {
            string str = value.ToUpper();
            // A non-empty word shows at once, and its background is sized to the text width plus
            // 40 by 60 high.
            if (str.Length > 0)
            {
                txtTouchWord.text = str;
                imgTouchWordBg.GetComponent<RectTransform>().sizeDelta = new Vector2(txtTouchWord.preferredWidth + 40, 60);
                // Starting a new word kills any running fade left by an earlier clear and restores
                // full white, otherwise the first letter could appear faded out.
                if (value.Length == 1)
                {
                    imgTouchWordBg.DOKill();
                    imgTouchWordBg.color = Color.white;
                    txtTouchWord.DOKill();
                    txtTouchWord.color = Color.white;

                }
            }
            else
            {
                // Label and background fade to 0.9 over 0.4 s and then to 0 over 0.2 s; only then
                // is the text emptied and the background set to zero size.
                imgTouchWordBg.DOFade(0.9f, 0.4f).OnComplete(() =>
                {

                    imgTouchWordBg.DOFade(0, 0.2f).OnComplete(() =>
                    {
                        txtTouchWord.text = string.Empty;
                        imgTouchWordBg.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
                    });
                });
                txtTouchWord.DOFade(0.9f, 0.4f).OnComplete(() =>
                {

                    txtTouchWord.DOFade(0, 0.2f);
                });
                // Clearing the chain here, before the fades finish, is what ends drawing in
                // Update.
                listTouchText.Clear();
            }
        }
    }


    /// <summary>
    /// Colour of the last check, used by ClearTouchLine for its flash. A one-letter non-word that
    /// gets no hint leaves it unchanged, so the line then flashes in the previous result's colour.
    /// </summary>
    private Color checkColor = MyColor.touchLine;

    private void Awake()
    {
        instance = this;
        txtTouchs = touchItems.GetComponentsInChildren<Text>();
    }

    // Use this for initialization
    void Start()
    {
        Application.runInBackground = true;
        Application.targetFrameRate = 60;
    }

    // Update is called once per frame
    void Update()
    {

        if (listTouchText.Count > 0)
        {
            // The extra last slot holds the trailing point after the chained letters.
            touchPos = new Vector3[listTouchText.Count + 1];
            for (int i = 0; i < listTouchText.Count; i++)
            {
                // Letter positions go to screen pixels and are pushed 100 back on z.
                touchPos[i] = Camera.main.WorldToScreenPoint(listTouchText[i].transform.position) - Vector3.forward * 100;
            }
            // The trail snaps onto the last letter while the pointer rests on it, unless that
            // letter is also the first. With chain A,B and the pointer on B the points are A,B,B;
            // with only A chained the trail follows the mouse.
            touchPos[touchPos.Length - 1] = TouchItem.isOverText && listTouchText.Contains(TouchItem.curTouchText) && listTouchText[listTouchText.Count - 1] == TouchItem.curTouchText && listTouchText[0] != TouchItem.curTouchText ? touchPos[touchPos.Length - 2] : Input.mousePosition;
            touchLine.positionCount = touchPos.Length;
            // Maps pixel coordinates to a 1280-high space: on a 720-pixel-high screen rate is
            // about 1.78, so a point at y=360 becomes y=640.
            float rate = 1280f / Screen.height;
            for (int i = 0; i < touchPos.Length; i++)
            {
                touchPos[i] *= rate;
            }
            touchLine.SetPositions(touchPos);
            // Release is checked only while a chain exists, so a click that entered no letter
            // never reaches CheckTouch.
            if (Input.GetMouseButtonUp(0))
            {
                CheckTouch();
            }
        }
    }

    public void ResetTouchObjs()
    {

        // Works out to 1.0 - 0.05 per letter: 4 letters give 0.8, and 6 letters give 0.7 and a
        // line width of 4 * 0.7 = 2.8.
        touchCharRate = 1.2f - 0.05f * levelTouchChars.Length - 0.2f;
        touchLine.startWidth = lineWidth * touchCharRate;
        touchLine.endWidth = lineWidth * touchCharRate;
        float angle = 360f / levelTouchChars.Length;
        float radius = 150;
        for (int i = 0; i < txtTouchs.Length; i++)
        {
            if (i < levelTouchChars.Length)
            {
                txtTouchs[i].gameObject.SetActive(true);
                txtTouchs[i].text = levelTouchChars[i].ToString().ToUpper();
                // Letters go counterclockwise on a radius-150 circle centred at (0,-290), starting
                // at the top. With 4 letters the angles are 90, 180, 270 and 360, giving (0,-140),
                // (-150,-290), (0,-440) and (150,-290).
                txtTouchs[i].transform.localPosition = new Vector3(radius * Mathf.Cos((90 + i * angle) * Mathf.Deg2Rad), -290 + radius * Mathf.Sin((90 + i * angle) * Mathf.Deg2Rad), 0);
                txtTouchs[i].transform.localScale = Vector3.one * touchCharRate;
            }
            else
            {
                txtTouchs[i].gameObject.SetActive(false);
            }
        }
        // Setting an empty word also clears any leftover chain, and the line is faded out in the
        // last check colour.
        TouchWord = string.Empty;
        objTouchMask.SetActive(false);
        ClearTouchLine(checkColor);
        score = 0;
        scoreLevel = 0;
        UIMenu.instance.OnBtnRandomTouchCharPos();
    }

    public void RandomTouchPos()
    {
        // The loop keeps drawing index pairs until three have had distinct indices, so exactly
        // three swaps happen. The same pair can be drawn twice and undo its own swap.
        int count = 3;
        while (count > 0)
        {
            int id = Random.Range(0, levelTouchChars.Length);
            int id2 = Random.Range(0, levelTouchChars.Length);
            if(id2 != id)
            {

                // Earlier swaps of these letters are finished first, so the positions read are where
                // they end. The first position is copied before either tween starts, so both letters
                // move to each other's place.
                txtTouchs[id].transform.DOComplete();
                txtTouchs[id2].transform.DOComplete();
                Vector3 pos = new Vector3(txtTouchs[id].transform.localPosition.x, txtTouchs[id].transform.localPosition.y, txtTouchs[id].transform.localPosition.z);
                txtTouchs[id].transform.DOLocalMove(txtTouchs[id2].transform.localPosition, 0.5f);
                txtTouchs[id2].transform.DOLocalMove(pos, 0.5f);
                count--;
            }
        }
       
    }

    public void OnTouchEnter(Text curText)
    {

        // A letter not yet chained is appended; otherwise the else branch may step the chain back.
        if (!listTouchText.Contains(curText))
        {
            // curText must be one of txtTouchs, since an index of -1 would fail when the chain is
            // extended.
            int index = new List<Text>(txtTouchs).IndexOf(curText);

            // Finishing earlier tweens first lets the pop restart from a known scale: half size,
            // up to 1.3 over 0.2 s, then back to 1 with OutBack over 0.3 s, all multiplied by
            // touchCharRate.
            curText.DOComplete();
            curText.transform.localScale = Vector3.one * touchCharRate * 0.5f;
            curText.transform.DOScale(touchCharRate * 1.3f, 0.2f).OnComplete(() =>
            {
                curText.transform.DOScale(touchCharRate * 1, 0.3f).SetEase(Ease.OutBack);
            });
            listTouchText.Add(txtTouchs[index]);
            listTouchbg.Add(curText.transform.GetChild(0).gameObject);

            // World positions of the chain. Update replaces them on the next frame with
            // screen-space points plus the trailing point.
            Vector3[] touchPos = new Vector3[listTouchText.Count];
            string str = string.Empty;
            for (int i = 0; i < touchPos.Length; i++)
            {
                touchPos[i] = listTouchText[i].transform.position;
                str += listTouchText[i].text;
            }

            // ClearTouchLine leaves the line transparent, so the first letter of a new chain stops
            // its tweens and restores the normal colour.
            if (listTouchText.Count == 1)
            {
                touchLine.DOKill();
                touchLine.startColor = MyColor.touchLine;
                touchLine.endColor = MyColor.touchLine;
            }

            touchLine.positionCount = touchPos.Length;
            touchLine.SetPositions(touchPos);
            TouchWord = str;
            // The clip is picked by chain position: the first letter plays "char0", the second
            // "char1", and so on.
            SoundManager.instance.PlayClip("char" + (listTouchText.Count - 1), 0);


        }
        else if (listTouchText.Count > 1 && listTouchText[listTouchText.Count - 2] == TouchItem.curTouchText)
        {
            listTouchText.RemoveAt(listTouchText.Count - 1);



            listTouchbg[listTouchbg.Count - 1].SetActive(false);
            listTouchbg.RemoveAt(listTouchbg.Count - 1);
            if (listTouchText.Count == 0)
            {
                touchLine.positionCount = 0;
            }
            TouchWord = GetCurTouchStr();
        }



        // Every letter still in the chain has its highlight shown again, which also covers letters
        // passed over earlier.
        for (int i = 0; i < listTouchText.Count; i++)
        {
            listTouchbg[i].SetActive(true);
        }
    }


    /// <summary>
    /// Joins the shown letter texts in chain order; these are upper case, and the TouchWord setter
    /// upper-cases them anyway.
    /// </summary>
    public string GetCurTouchStr()
    {
        string str = string.Empty;
        for (int i = 0; i < listTouchText.Count; i++)
        {
            str += listTouchText[i].text;
        }
        return str;
    }

    public void OnTouchExit(Text curText)
    {
        int index = new List<Text>(txtTouchs).IndexOf(curText);
    }

    /// <summary>
    /// Result codes: 1 is a new visible word, 11 a new hidden word, 2 a visible word already found,
    /// 12 a hidden word already found, and -1 not a word. TouchWord is read here before it is
    /// cleared near the end.
    /// </summary>
    public void CheckTouch()
    {

        int result = CheckTouchWord(TouchWord);


        MyWord curWord = WordManager.instance.GetWordScriptByStr(TouchWord);

        print("check result:" + result);
        switch (result)
        {
            case 1:
                checkColor = MyColor.green;
                imgTouchWordBg.DOColor(checkColor, 0.2f);
                // The label's parent pulses to 1.2 and back over 0.4 s.
                imgTouchWordBg.transform.parent.DOScale(1.2f, 0.2f).OnComplete(() =>
                {
                    imgTouchWordBg.transform.parent.DOScale(1f, 0.2f);
                });

                curWord.FinishWord();
                // The word moves from the shown list to the finished list. When the shown list
                // becomes empty the level is complete, so input is masked and the level's finished
                // words and special-mode data are cleared.
                LevelManager.instance.listFinishWords.Add(curWord.word);

                LevelManager.instance.listShowWords.Remove(curWord.word);

                SpecialMode.instance.OnFinishWord(curWord);

                if (LevelManager.instance.listShowWords.Count == 0)
                {
                    objTouchMask.SetActive(true);
                    LevelManager.instance.LevelFinishAnim();
                    LevelManager.instance.listFinishWords.Clear();

                    SoundManager.instance.PlayClip("关卡完成", 1.7f);
                    SpecialMode.instance.ClearData();

                    Debug.Log(" 特殊模式的 数据已被清空");
                }
                SoundManager.instance.PlayClip("完成单词", 0);

                UIMenu.instance.AddScoreAnim(score);

                // AddScoreAnim above is given the score before this increase.
                if (GameData.instance.LevelId == GameData.instance.MaxRecordLevelId)
                {
                    score += scoreLevel+1;
                   
                }
                scoreLevel++;

                GameData.instance.CheckTask();

                TipPanel.instance.ShowAccess();

                break;
            case 11:

                checkColor = MyColor.yellow;
                imgTouchWordBg.DOColor(checkColor, 0.2f);

                imgTouchWordBg.transform.parent.localScale = Vector3.one;
                imgTouchWordBg.transform.parent.DOScale(1.2f, 0.2f).OnComplete(() =>
                {
                    imgTouchWordBg.transform.parent.DOScale(1f, 0.2f);
                });

                // The copy of the word label gets its own Canvas with sorting order 50 so it draws
                // above the rest. It rises 20 while growing to 4 times size, then flies to hezi
                // over duration while shrinking and shaking, and is destroyed when it arrives.
                GameObject tempEffectObj = Instantiate(imgTouchWordBg.transform.parent.gameObject, imgTouchWordBg.transform.parent.parent);

                Canvas tempCanvas = tempEffectObj.AddComponent<Canvas>();

                tempCanvas.overrideSorting = true;
                tempCanvas.sortingOrder = 50;
                tempEffectObj.transform.DOMoveY(tempEffectObj.transform.position.y + 20, 0.5f);

                tempEffectObj.transform.DOScale(4f, 0.5f).OnComplete(()=> {
                    tempEffectObj.transform.DOMove(hezi.transform.position, duration).OnComplete(() =>
                    {
                        Destroy(tempEffectObj);
                    });
                    tempEffectObj.transform.DOScale(0.5f, duration);
                    tempEffectObj.transform.DOShakeRotation(duration, 90f, 10, 90, true);


                });

                
              

                // The word is passed to HideWordsStr only if GameData does not already list it as
                // a found hidden word.
                if (!GameData.instance.listFinishHideWords.Contains(TouchWord))
                {
                    GameData.instance.HideWordsStr = TouchWord;
                }
                LevelManager.instance.listFinishWords.Add(TouchWord);
                SoundManager.instance.PlayClip("完成单词", 0);
                UIMenu.instance.AddScoreAnim(score);

                if (GameData.instance.LevelId == GameData.instance.MaxRecordLevelId)
                {
                    // Unlike case 1 there is no +1, so a hidden word found with no streak adds
                    // nothing.
                    score += scoreLevel;
                }
                scoreLevel++;

                GameData.instance.CheckTask();
                
                TipPanel.instance.ShowAccess();
                break;
            case 2:

                checkColor = MyColor.green;
                imgTouchWordBg.DOColor(checkColor, 0.2f);

                imgTouchWordBg.transform.parent.DOShakeRotation(0.3f, 15, 15, 100, false);
                // The word already on the board is punched sideways, and its images dip to half
                // alpha and recover.
                curWord.transform.DOPunchPosition(Vector3.right * 15, 0.8f, 4);
                Image[] imgs = curWord.GetComponentsInChildren<Image>();
                for (int i = 0; i < imgs.Length; i++)
                {
                    // Each callback needs its own copy of the index; the loop variable alone would
                    // not give that.
                    int curId = i;
                    imgs[i].DOFade(0.5f, 0.25f).OnComplete(() =>
                    {
                        imgs[curId].DOFade(1, 0.6f);
                    });
                }


                SoundManager.instance.PlayClip("已经完成单词", 0);
                break;
            case 12:
                checkColor = MyColor.yellow;
                imgTouchWordBg.DOColor(checkColor, 0.2f);
                imgTouchWordBg.transform.parent.DOShakeRotation(0.3f, 15, 15, 100, false);
                UIMenu.instance.btnHideWords.transform.DOPunchPosition(Vector3.right * 20, 0.8f,7);
                Image imgHide = UIMenu.instance.btnHideWords.GetComponent<Image>();
                imgHide.DOFade(0.5f, 0.3f).OnComplete(() => {

                    imgHide.DOFade(1f, 1f);
                });
                // isCanShowTip is set just before ShowTip, so the tip is allowed for this message.
                TipPanel.instance.isCanShowTip = true;
                TipPanel.instance.ShowTip("You’ve already found this word.", 1.5f);
                SoundManager.instance.PlayClip("已经完成单词", 0);

                break;
            case -1:
                // Misspelling feedback and the combo reset apply only to chains of two or more
                // letters.
                if (listTouchText.Count > 1)
                {
                    checkColor = MyColor.red;
                    imgTouchWordBg.DOColor(checkColor, 0.2f);

                    imgTouchWordBg.transform.parent.DOShakeRotation(0.3f, 15, 15, 100, false);
                    scoreLevel = 0;
                    SoundManager.instance.PlayClip("拼写错误", 0);

                    TipPanel.instance.obj.transform.DOScale(new Vector3(2, 2, 2), 0.3f);
                }
                // Random.Range on ints returns 0 to 99, so values 91 to 99 pass: a 9% chance to
                // hint after a single-letter tap.
                if (listTouchText.Count == 1 && Random.Range(0,100)>90)
                {
                    checkColor = MyColor.green;
                    TipPanel.instance.ShowTip("Swipe The Letters", 1.5f);
                }
                break;
                
        }

        Debug.Log("当前  的 分数为-------------------------" + score+ "-----------------");

        // Highlights are hidden and their list emptied whatever the result.
        for (int i = 0; i < listTouchbg.Count; i++)
        {
            listTouchbg[i].SetActive(false);
        }
        print(listTouchbg.Count);
        listTouchbg.Clear();
        // Letters shake for every result except a new find. This must run before the word is
        // cleared, because clearing empties listTouchText.
        if (result != 1 && result != 11)
        {
            for (int i = 0; i < listTouchText.Count; i++)
            {

                listTouchText[i].transform.DOComplete();
                listTouchText[i].transform.DOShakePosition(0.5f, 20, 10, 90, false, true);
            }
        }
     
        TouchWord = string.Empty;

        LevelManager.instance.SaveCurLevelData();

        ClearTouchLine(checkColor);
    }

    void ClearTouchLine(Color checkColor)
    {
        // The line holds the result colour for 0.15 s, then fades to transparent over 0.5 s, and
        // its points are removed only after that.
        touchLine.DOColor(new Color2(checkColor, checkColor), new Color2(checkColor, checkColor), 0.15f).OnComplete(() =>
        {
            touchLine.DOColor(new Color2(checkColor, checkColor), new Color2(new Color(0, 0, 0, 0), new Color(0, 0, 0, 0)), 0.5f).OnComplete(() =>
            {
                touchLine.positionCount = 0;

            });
        });
    }


    /// <summary>
    /// Checks a given word with the same result codes, but for a new visible word it does not
    /// recolour or pulse the label. Its hidden-word copy grows to 2.5 instead of 4, and it leaves
    /// the displayed word and the line as they are. The -1 branch and the shake still read the
    /// current chain in listTouchText.
    /// </summary>
    public void CheckTouch(string _touchword)
    {
        int result = CheckTouchWord(_touchword);


        MyWord curWord = WordManager.instance.GetWordScriptByStr(_touchword);

        print("check result:" + result);
        switch (result)
        {
            case 1:
                curWord.FinishWord();
                LevelManager.instance.listFinishWords.Add(curWord.word);

                LevelManager.instance.listShowWords.Remove(curWord.word);

                SpecialMode.instance.OnFinishWord(curWord);

                if (LevelManager.instance.listShowWords.Count == 0)
                {
                    objTouchMask.SetActive(true);
                    LevelManager.instance.LevelFinishAnim();
                    LevelManager.instance.listFinishWords.Clear();

                    SoundManager.instance.PlayClip("关卡完成", 1.7f);
                    SpecialMode.instance.ClearData();

                    Debug.Log(" 特殊模式的 数据已被清空");
                }
                SoundManager.instance.PlayClip("完成单词", 0);

                UIMenu.instance.AddScoreAnim(score);
                if (GameData.instance.LevelId == GameData.instance.MaxRecordLevelId)
                {
                    score += scoreLevel+1;

                }
                scoreLevel++;

                GameData.instance.CheckTask();

                
                TipPanel.instance.ShowAccess();

                break;
            case 11:

                checkColor = MyColor.yellow;
                imgTouchWordBg.DOColor(checkColor, 0.2f);

                imgTouchWordBg.transform.parent.localScale = Vector3.one;
                imgTouchWordBg.transform.parent.DOScale(1.2f, 0.2f).OnComplete(() =>
                {
                    imgTouchWordBg.transform.parent.DOScale(1f, 0.2f);
                });

                GameObject tempEffectObj = Instantiate(imgTouchWordBg.transform.parent.gameObject, imgTouchWordBg.transform.parent.parent);

                Canvas tempCanvas = tempEffectObj.AddComponent<Canvas>();

                tempCanvas.overrideSorting = true;
                tempCanvas.sortingOrder = 50;
                tempEffectObj.transform.DOMoveY(tempEffectObj.transform.position.y + 20, 0.5f);

                tempEffectObj.transform.DOScale(2.5f, 0.5f).OnComplete(() => {
                    tempEffectObj.transform.DOMove(hezi.transform.position, duration).OnComplete(() =>
                    {
                        Destroy(tempEffectObj);
                    });
                    tempEffectObj.transform.DOScale(0.5f, duration);
                    tempEffectObj.transform.DOShakeRotation(duration, 90f, 10, 90, true);


                });

                if (!GameData.instance.listFinishHideWords.Contains(_touchword))
                {
                    GameData.instance.HideWordsStr = _touchword;
                }
                LevelManager.instance.listFinishWords.Add(_touchword);
                SoundManager.instance.PlayClip("完成单词", 0);
                UIMenu.instance.AddScoreAnim(score);

                if (GameData.instance.LevelId == GameData.instance.MaxRecordLevelId)
                {
                    score += scoreLevel;

                }
                scoreLevel++;

                GameData.instance.CheckTask();
                TipPanel.instance.ShowAccess();
                break;
            case 2:

                checkColor = MyColor.green;
                imgTouchWordBg.DOColor(checkColor, 0.2f);

                imgTouchWordBg.transform.parent.DOShakeRotation(0.3f, 15, 15, 100, false);
                curWord.transform.DOPunchPosition(Vector3.right * 15, 0.8f, 4);
                Image[] imgs = curWord.GetComponentsInChildren<Image>();
                for (int i = 0; i < imgs.Length; i++)
                {
                    int curId = i;
                    imgs[i].DOFade(0.5f, 0.25f).OnComplete(() =>
                    {
                        imgs[curId].DOFade(1, 0.6f);
                    });
                }


                SoundManager.instance.PlayClip("已经完成单词", 0);
                break;
            case 12:
                checkColor = MyColor.yellow;
                imgTouchWordBg.DOColor(checkColor, 0.2f);
                imgTouchWordBg.transform.parent.DOShakeRotation(0.3f, 15, 15, 100, false);
                UIMenu.instance.btnHideWords.transform.DOPunchPosition(Vector3.right * 20, 0.8f, 7);
                Image imgHide = UIMenu.instance.btnHideWords.GetComponent<Image>();
                imgHide.DOFade(0.5f, 0.3f).OnComplete(() => {

                    imgHide.DOFade(1f, 1f);
                });
                TipPanel.instance.isCanShowTip = true;
                TipPanel.instance.ShowTip("You’ve already found this word.", 1.5f);
                SoundManager.instance.PlayClip("已经完成单词", 0);

                break;
            case -1:
                if (listTouchText.Count > 1)
                {
                    checkColor = MyColor.red;
                    imgTouchWordBg.DOColor(checkColor, 0.2f);

                    imgTouchWordBg.transform.parent.DOShakeRotation(0.3f, 15, 15, 100, false);
                    scoreLevel = 0;
                    SoundManager.instance.PlayClip("拼写错误", 0);

                    TipPanel.instance.obj.transform.DOScale(new Vector3(2, 2, 2), 0.3f);
                }
                if (listTouchText.Count == 1 && Random.Range(0, 100) > 90)
                {
                    checkColor = MyColor.green;
                    TipPanel.instance.ShowTip("Swipe The Letters", 1.5f);
                }
                break;

        }
        Debug.Log("当前  的 分数为-------------------------" + score + "-----------------");

        for (int i = 0; i < listTouchbg.Count; i++)
        {
            listTouchbg[i].SetActive(false);
        }
        print(listTouchbg.Count);
        listTouchbg.Clear();
        if (result != 1 && result != 11)
        {
            for (int i = 0; i < listTouchText.Count; i++)
            {

                listTouchText[i].transform.DOComplete();
                listTouchText[i].transform.DOShakePosition(0.5f, 20, 10, 90, false, true);
            }
        }


        LevelManager.instance.SaveCurLevelData();
    }

    /// <summary>
    /// A word counts only if it appears in listAllSimilarWords. A new match stops the scan at once,
    /// while an already-found match leaves the scan running. For example, "cat" in the finished
    /// list but not the hidden list gives 2, and a word missing from the similar list gives -1 even
    /// if it is in the hidden list.
    /// </summary>
    int CheckTouchWord(string curStr)
    {

        int result = -1;
        curStr = curStr.ToLower();
        for (int i = 0; i < LevelManager.instance.listAllSimilarWords.Count; i++)
        {
            if (curStr == LevelManager.instance.listAllSimilarWords[i])
            {
                int finishIndex = ChickListContains(LevelManager.instance.listFinishWords, curStr);
                if (finishIndex == -1)
                {
                    result = ChickListContains(LevelManager.instance.listHideWords, curStr) != -1 ? 11 : 1;
                    break;
                }
                else
                {
                    result = ChickListContains(LevelManager.instance.listHideWords, curStr) != -1 ? 12 : 2;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the index of the first exact, case-sensitive match, or -1 when there is none or the
    /// list is empty.
    /// </summary>
    int ChickListContains(List<string> _list, string _str)
    {
        int curId = -1;
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i] == _str)
            {
                return i;
            }
        }
        return curId;
    }
}
