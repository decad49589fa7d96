/*
 * A scene-wide singleton of UI tween helpers that slides or scales panels in and out, fills a
 * radial image with an optional arrow, flies pooled coin sprites from one point to another, shows
 * a dimming mask behind a panel, and rolls numbers or strings into a Text. Most helpers start
 * DOTween tweens or coroutines on this component and return at once, and they report completion
 * only through optional callbacks. The two coin methods share the listCoinTrans pool and the
 * isCoinAnim flag, so only one coin flight runs at a time. Start hides the coins and both masks.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class AnimTool : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, and other scripts reach the helpers through it; the last AnimTool to wake
    /// replaces it.
    /// </summary>
    public static AnimTool instance;

    //金币飞出 的集合
    public List<Transform> listCoinTrans;
    /// <summary>
    /// True while a coin flight from the listCoinTrans pool runs; CoinCollect and CoinCollect2 both
    /// refuse to start while it is true.
    /// </summary>
    public bool isCoinAnim = false;
    public Image mask;
    /// <summary>
    /// Callback stored by ShowMask1 and run by CloseMaskAction.
    /// </summary>
    System.Action maskCall;
    public GameObject objGameMask;
    /// <summary>
    /// 滚动数字
    /// </summary>
    float singleTime = 0.02f;
    /// <summary>
    /// 滚动字符
    /// </summary>
    float str_singleTime = 0.02f;
    // The number roll running on each text, so that a new roll can stop it.
    Dictionary<Text, Coroutine> valueRolls = new Dictionary<Text, Coroutine>();

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Every pooled coin starts hidden, and each flight activates only the coins it uses, taken
        // from index 0.
        for (int i = 0; i < listCoinTrans.Count; i++)
        {
            listCoinTrans[i].gameObject.SetActive(false);
        }
        // mask and objGameMask may be unassigned at this point, so only the assigned ones are
        // hidden.
        if (mask != null)
        {
            mask.gameObject.SetActive(false);
        }
        if (objGameMask != null)
        {
            objGameMask.SetActive(false);
        }

    }

    void Update()
    {
        // Pressing V flies ten coins from this object to a point 8 units right of the score panel.
        if (Input.GetKeyDown(KeyCode.V))
        {
            CoinCollect2(transform.position, CoinAndScorePanel.instance.transform.position + Vector3.right * 8, 10, null, 10);
        }
    }



    /// <summary>
    /// 界面出现动画的封装
    /// </summary>
    /// <param name="obj">做动画的对象</param>
    /// <param name="startLocalPos">开始位置</param>
    /// <param name="endLocalPos">结束位置</param>
    /// <param name="ease">动画类型</param>
    /// <param name="call">打开之后的回调</param>
    public void MoveOpen(GameObject obj, Vector3 startLocalPos, Vector3 endLocalPos, Ease ease = Ease.Flash, TweenCallback call = null)
    {
        obj.SetActive(true);
        obj.transform.localPosition = startLocalPos;

        // This is a fixed 0.3 second tween, and call runs only when it completes.
        obj.transform.DOLocalMove(endLocalPos, 0.3f)
                        .SetEase(ease)
                        .OnComplete(() =>
                        {
                            if (call != null)
                                call();
                        });
    }


    public void MoveWorldOpen(GameObject obj, Vector3 startWorldPos, Vector3 endWorldPos, Ease ease = Ease.OutBack, TweenCallback call = null)
    {
        obj.SetActive(true);
        obj.transform.position = startWorldPos;
        // It waits 0.5 seconds and then moves for 1 second, so call runs about 1.5 seconds after
        // this method.
        obj.transform.DOMove(endWorldPos, 1f)
                .SetEase(ease)
                .SetDelay(0.5f)
                .OnComplete(()=>
                {
                    if (call != null)
                    {
                        call();
                    }

                });

    }


    public void MoveClose(GameObject obj, Vector3 endLocalPos, float delayTime = 0)
    {
        // Remembers the resting position so it can be restored after hiding, which leaves the
        // object ready to reopen at the same place.
        Vector3 curLocalPos = obj.transform.localPosition;
        obj.transform.DOLocalMove(endLocalPos, 0.3f)
                    .SetDelay(delayTime)
                    .SetEase(Ease.Flash)
                    .OnComplete(() =>
                    {
                        obj.transform.localPosition = curLocalPos;
                        obj.SetActive(false);
                    });
    }
 
    public void ScaleOpen(GameObject obj, float delayTime = 0)
    {
        // With no delay the pop starts from 0.8 scale; with a delay it grows from zero.
        obj.transform.localScale = delayTime == 0 ? Vector3.one * 0.8f : Vector3.zero;
        // Activation waits for the tween to start, which is after delayTime.
        obj.transform.DOScale(Vector3.one, 0.3f)
                    .SetDelay(delayTime)
                    .SetEase(Ease.OutBack)
                    .OnStart(() => { obj.SetActive(true); });
    }

    public void ScaleClose(GameObject obj, float delayTime = 0)
    {
        // Shrinks to 0.2 rather than zero, then restores full scale before hiding, so the next
        // show starts at normal size.
        obj.transform.DOScale(Vector3.one * 0.2f, 0.3f)
                        .SetDelay(delayTime)
                        .SetEase(Ease.InBack)
                        .OnComplete(() =>
                        {
                            obj.transform.localScale = Vector3.one;
                            obj.SetActive(false);
                        });
    }



    //环状的 

    public void CircleFill(Image img, float endValue, float time = 0.6f, float startValue = -1, float delayTime = 0, Transform transArrow = null)
    {
        StartCoroutine(DoCircleFill(img, endValue, time, startValue, delayTime, transArrow));

    }

    IEnumerator DoCircleFill(Image img, float endValue, float time = 0.6f, float startValue = -1, float delayTime = 0, Transform transArrow = null)
    {
        // A startValue of -1 means the fill continues from the image's current amount.
        if (startValue != -1)
        {
            img.fillAmount = startValue;
        }

        // Seconds become a step count at 60 steps per second. For example, 0.6 gives 36 steps, and
        // filling from 0 to 0.9 adds 0.025 per step.
        time *= 60;
        float delta = (endValue - img.fillAmount) / time;
        // The arrow turns clockwise 360 degrees per full fill, so it keeps pointing at the fill
        // edge; 0.025 of fill is 9 degrees.
        float deltaArrow = -(endValue - img.fillAmount) * 360 / time;

        if (transArrow != null)
        {
            transArrow.gameObject.SetActive(true);
            // Places the arrow at the current fill edge before the delay starts.
            transArrow.eulerAngles = new Vector3(0, 0, -img.fillAmount * 360);
        }
        yield return new WaitForSeconds(delayTime);
        for (int i = 0; i < time; i++)
        {
            // Steps run on the physics tick, so the real duration is the step count times the
            // fixed timestep.
            yield return new WaitForFixedUpdate();
            img.fillAmount += delta;
            if (transArrow != null)
            {
                transArrow.eulerAngles += new Vector3(0, 0, deltaArrow);

            }

        }
        // Snaps to endValue, which removes rounding left by the repeated adds.
        img.fillAmount = endValue;

        if (transArrow != null)
        {
            // The arrow is hidden only when its reported z angle ends under 2 degrees; otherwise
            // it stays shown.
            if (Mathf.Abs(transArrow.eulerAngles.z) < 2)
            {
                transArrow.gameObject.SetActive(false);
            }
        }
    }


    //金币飞出
    public void CoinCollect(Vector3 startPos, Vector3 endPos, int coinCount = 5, TweenCallback call = null, int randDis = 10)
    {
        // While a flight runs, call is invoked at once and no coins move, so callers still get
        // their completion.
        if (isCoinAnim)
        {
            if (call != null)
            {
                call();
            }
            return;
        }
        Debug.Log(" 金币 飞出已经打开");
        isCoinAnim = true;
        // Clamps the count to the pool size, so asking for 5 coins with 3 pooled flies 3.
        coinCount = coinCount < listCoinTrans.Count ? coinCount : listCoinTrans.Count;
        int landed = 0;
        for (int i = 0; i < coinCount; i++)
        {
            listCoinTrans[i].gameObject.SetActive(true);
            // This flight happens at z 0.
            startPos = new Vector3(startPos.x, startPos.y, 0f);//专用数值 
            endPos = new Vector3(endPos.x, endPos.y, 0f);//专用数值 

            // Integer Random.Range excludes its upper bound, so with randDis 10 the offset runs
            // from -10 to 9 on each axis.
            listCoinTrans[i].position = startPos + new Vector3(Random.Range(-randDis, randDis), Random.Range(-randDis, randDis), 0);
            // Zeroes the local z as well, since z 0 in world space need not be z 0 under the
            // coin's parent.
            listCoinTrans[i].localPosition = new Vector3(listCoinTrans[i].localPosition.x, listCoinTrans[i].localPosition.y, 0);


            // Copies i for the callback, because the shared loop variable would hold coinCount by
            // the time the callback runs.
            int curIndex = i;
            // The random delay staggers the coins. Each coin shakes for that long and then starts
            // its Y move, while its X move starts up to 0.3 seconds earlier and lasts 1.3 to 1.5
            // seconds.
            float delay = Random.Range(0.1f, 0.8f);
            listCoinTrans[i].transform.DOShakeScale(delay,0.8f);


            listCoinTrans[i].DOMoveX(endPos.x, Random.Range(1.3f,1.5f))
                            .SetDelay(delay + Random.Range(-0.3f,0f))
                            .SetEase(Ease.InFlash);


            // Landing is counted on the Y tween, which lasts 1.3 seconds after the coin's delay.
            listCoinTrans[i].DOMoveY(endPos.y, 1.3f)
                            .SetDelay(delay)
                            .SetEase(Ease.InFlash)
                            .OnComplete(()=>
                            {
                                listCoinTrans[curIndex].gameObject.SetActive(false);
                                // Completion waits for the last coin to land, whichever index it has.
                                if(++landed == coinCount)
                                {
                                    Debug.Log("金币已经动画 完成");
                                    isCoinAnim = false;
                                    if (call != null)
                                    {
                                        call();
                                    }
                                    Debug.Log("动画结束");
                                }
                            });

        }
        // The sound plays once per flight, not once per coin.
        SoundManager.instance.PlayClip("金币飞出");
    }

    //金币飞出 ，另外一种方式
    public void CoinCollect2(Vector3 startPos, Vector3 endPos, int coinCount = 10, TweenCallback call = null, float randDis = 10)
    {
        // Unlike CoinCollect, a busy call here returns without running call.
        if (isCoinAnim)
        {
            return;
        }
        isCoinAnim = true;
        coinCount = coinCount < listCoinTrans.Count ? coinCount : listCoinTrans.Count;
        for (int i = 0; i < coinCount; i++)
        {

            listCoinTrans[i].gameObject.SetActive(true);
            // This variant flies at z 100.
            startPos = new Vector3(startPos.x, startPos.y, 100f);//专用数值 
            endPos = new Vector3(endPos.x, endPos.y, 100f);//专用数值 

            //初始化位置，进行随机偏移
            listCoinTrans[i].position = startPos + new Vector3(Random.Range(-randDis, randDis), Random.Range(-randDis, randDis));

            // Each coin moves in its own coroutine, and nothing here waits for them.
            StartCoroutine(CoinMove(listCoinTrans[i], listCoinTrans[i].position, endPos));

        }

        // The scale tween on this object serves as a 2 second timer: call runs and isCoinAnim
        // clears after it, whether or not the coins have finished.
        transform.DOScale(1, 2)
                .OnComplete(() =>
                {
                    if(call != null)
                    {
                        call();
                    }
                    isCoinAnim = false;
                });

        SoundManager.instance.PlayClip("金币飞出");


    }

    IEnumerator CoinMove(Transform transCoin, Vector3 startPos, Vector3 endPos)
    {
        // The shake lasts as long as the wait before the coin departs, 0.1 to 0.8 seconds.
        float delay = Random.Range(0.1f, 0.8f);
        transCoin.DOShakeScale(delay, 0.8f);

        yield return new WaitForSeconds(delay);
        float frame = 60;
        // This per-frame step would cover the distance in 60 frames, varied by up to 10 percent;
        // for 60 units it is 0.9 to 1.1.
        float speed = Vector3.Distance(endPos, startPos) / frame * Random.Range(0.9f, 1.1f);
        Vector3 oriDir = (endPos - startPos).normalized;
        Vector3 lastDir;
        // Bends the start direction along either x or y by a random amount, so the coins fan out
        // instead of flying straight.
        if (Random.Range(0, 100) > 50)
        {
            lastDir = (oriDir.normalized + new Vector3(-oriDir.x / Mathf.Abs(oriDir.x) * Random.Range(-1f, 1f), 0).normalized).normalized;
        }
        else
        {
            lastDir = (oriDir.normalized + new Vector3(0, -oriDir.y / Mathf.Abs(oriDir.y) * Random.Range(-1f, 1f), 0).normalized).normalized;

        }


        // Runs 42 frames of manual flight, about 70 percent of the distance at the nominal speed.
        // Every seventh frame, starting at frame 0, it pulls the heading back toward the target
        // direction.
        for (int i = 0; i < frame * 0.7f; i++)
        {
            yield return new WaitForEndOfFrame();
            Vector3 curDir = lastDir;
            if (i % 7 == 0)
            {
                curDir = (lastDir + oriDir).normalized;
            }
            transCoin.position += curDir * speed;
            lastDir = curDir;
        }


        // A 0.4 second tween finishes the trip from wherever the coin drifted, so the coin ends at
        // endPos.
        transCoin.DOMove(endPos, 0.4f)
        .SetEase(Ease.InFlash)
        .OnComplete(() =>
        {
            transCoin.gameObject.SetActive(false);
        });
    }



    public void ShowMask(bool isTrue, Transform parent = null, System.Action call = null)
    {
    }

    public void ShowMask1(bool isTrue, Transform parent = null, System.Action call = null)
    {
        if (isTrue)
        {
            // Finishing any pending fade first lets a running fade-out run its hide callback
            // before the mask is turned on again.
            mask.DOComplete();
            mask.gameObject.SetActive(true);
            // With no parent given, the mask goes under this object.
            if (!parent)
            {
                parent = this.transform;
            }
            maskCall = call;
            mask.transform.SetParent(parent);
            // As the first sibling, the mask draws behind the rest of the parent's children.
            mask.transform.SetSiblingIndex(0);
            mask.transform.localPosition = Vector3.zero;
            mask.DOComplete();
            mask.DOFade(.8f, 0.5f);
        }
        else
        {
            // After fading out, it deactivates the mask and every child of the mask's current
            // parent, so the panel it was placed behind closes with it.
            mask.DOFade(0, 0.2f).OnComplete(() =>
            {
                mask.gameObject.SetActive(false);
                foreach (Transform item in mask.gameObject.transform.parent)
                {
                    item.gameObject.SetActive(false);
                }
            });
        }
    }
    //遮罩点击的回调
    void CloseMaskAction()
    {
        // Runs the callback last stored by ShowMask1, or does nothing if none was given.
        if (maskCall != null)
        {
            maskCall();
        }
    }

    //短暂性禁止操作
    public void CanNotControl(float time)
    {
        // objGameMask blocks input for time seconds, and then DelaySetUnVisible hides it.
        objGameMask.SetActive(true);
        DelaySetUnVisible(objGameMask, time);
    }

    public void DelaySetUnVisible(GameObject obj, float time)
    {
        StartCoroutine(DoDelaySetUnVisible(obj, time));
    }

    IEnumerator DoDelaySetUnVisible(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);
        obj.SetActive(false);
    }


    //滚动数字
    
    /// <param name="text">Text UI對象</param>
    /// <param name="endVal">結束值</param>
    /// <param name="times">變化次數</param>
    public void ChangeValue(Text text, long endVal, int times = 25, System.Action call = null)
    {
        // Stops an earlier roll on the same text, so only the latest one writes to it.
        Coroutine roll;
        if (valueRolls.TryGetValue(text, out roll) && roll != null)
        {
            StopCoroutine(roll);
        }
        // Storing the new coroutine lets the next call on this text stop it.
        valueRolls[text] = StartCoroutine(en_ChangeValue(text, endVal, times, call));
    }

    public IEnumerator en_ChangeValue(Text t, long endVal, int times, System.Action call = null)
    {
        // Reads the start value from the text itself. Commas are removed, and if there are spaces,
        // the first word is kept as a prefix and the last word is parsed; for example, "Gold
        // 1,200" gives the prefix "Gold" and the value 1200.
        var str = t.text.Replace(",", string.Empty);
        string preStr = string.Empty;
        var strings = str.Split(' ');
        if (strings.Length > 1)
        {
            preStr = strings[0];
            str = strings[strings.Length - 1];
        }
        // The displayed text must hold a number at this point, since the roll starts from it.
        var startVal = float.Parse(str);
        // For example, going from 1,200 to 1,500 in 25 steps moves 12 a step: 1,200, 1,212 ...
        // 1,488, then 1,500.
        var single = (endVal - startVal) / times;
        for (int i = 0; i < times; i++)
        {
            // A destroyed Text compares equal to null in Unity, so the roll ends quietly.
            if (t == null)
            {
                yield break;
            }
            // The "n0" format adds group separators and drops decimals.
            t.text = preStr + (startVal + single * i).ToString("n0");
            yield return new WaitForSeconds(singleTime);
        }
        if (t == null)
        {
            yield break;
        }
        // The exact endVal is written last, so rounding in the steps never shows as the final
        // value.
        t.text = preStr + endVal.ToString("n0");
        if (call != null)
        {
            call();
        }

    }
    //变化字符
    public void str_ChangeValue(Text text, string endVal, int times = 25, System.Action call = null)
    {
        StopCoroutine(str_en_ChangeValue(text, endVal, times, call));
        StartCoroutine(str_en_ChangeValue(text, endVal, times, call));
    }
    public IEnumerator str_en_ChangeValue(Text t, string endVal, int times, System.Action call = null)
    {
        t.text = string.Empty;
        // For example, "HELLO" with times 3 shows H, HE and HEL, then HELLO.
        for (int i = 0; i < times; i++)
        {
            // Once times passes the string length the roll stops; the whole string is shown below.
            if (i >= endVal.Length)
            {
                break;
            }
            t.text += endVal[i].ToString();
            // Each step is paced by singleTime, the same step the number roll uses.
            yield return new WaitForSeconds(singleTime);
        }
        t.text = endVal;
        if (call != null)
        {
            call();
        }

    }

}
