/*
 * Changes the level-select background, a keyword label and a blur effect when a group icon's
 * collider leaves this icon's 2D trigger. The side it leaves from decides the group: below this
 * icon selects that group, otherwise the one before it. ChapterManager loads the background in a
 * coroutine, and its callback has ChangeSprAnim cross-fade from the shared panel background to the
 * group's sprite, with imgBg2 as the fading overlay. The keyword comes from a list of twenty
 * words, one word per five groups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class LevelChooseIcon : MonoBehaviour
{
    Image imgBg1;
    public Image imgBg2;
    public Image imgBg2Mask;
    public Text txtKeyWord;

    [HideInInspector]
    public CircleCollider2D circleCollider;
    public List<string> listKeyWord = new List<string>();

    private void Awake()
    {
        circleCollider = GetComponent<CircleCollider2D>();
    }

    /// <summary>
    /// Appends to whatever the inspector already holds, so any inspector entries come first and the
    /// twenty words follow.
    /// </summary>
    void AddKeyWord()
    {
        listKeyWord.Add("Adorable");
        listKeyWord.Add("Awe-Inspiring");
        listKeyWord.Add( "Beautiful");
        listKeyWord.Add("Breathtaking");
        listKeyWord.Add("Dazzling");
        listKeyWord.Add("Gorgeous");
        listKeyWord.Add("Stunning");
        listKeyWord.Add("Swoon-worthy");
        listKeyWord.Add("Heartwarming");
        listKeyWord.Add("Inspiring");
        listKeyWord.Add("Zen");
        listKeyWord.Add("Alive");
        listKeyWord.Add("Light");
        listKeyWord.Add("Glamorous");
        listKeyWord.Add("Luxurious");
        listKeyWord.Add("Fascinating");
        listKeyWord.Add( "Awesome");
        listKeyWord.Add("Delightful");
        listKeyWord.Add("Incredible ");
        listKeyWord.Add("attractiveness");
    }


    private void Start()
    {
        imgBg1 = UILevelChoosePanel.instance.imgBg;
        imgBg2.DOFade(1, 0.1f);

        AddKeyWord();
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        GroupIcons colliderGroupIcon = collision.GetComponent<GroupIcons>();
        if (colliderGroupIcon == null) return;

        int groupIndex = colliderGroupIcon.groupIndex;

        // This icon above the exiting collider selects that collider's group; otherwise the group
        // before it, clamped so group 0 stays at 0.
        if (this.transform.position.y > collision.transform.position.y)  //顶部
        {
            StartCoroutine(ChapterManager.instance.GetBg(groupIndex, () =>
            {
                ChangeSprAnim(ChapterManager.instance.GetGroupIcon(groupIndex), colliderGroupIcon.imgGroupLock.IsActive());
            }));
        }
        else  //底部
        {
            groupIndex = Mathf.Max(groupIndex - 1, 0);
            StartCoroutine(ChapterManager.instance.GetBg(groupIndex, () =>
            {
                ChangeSprAnim(ChapterManager.instance.GetGroupIcon(groupIndex), UILevelChoosePanel.instance.allGroupIcons[groupIndex].imgGroupLock.IsActive());
            }));
        }

        // Set right away rather than in the load callback, using the index after the clamp.
        SetKeyWodr(groupIndex);
    }

    /// <summary>
    /// 设置关键词
    /// </summary>
    public void SetKeyWodr(int _index)
    {
        // Five groups share one word, e.g. group 12 maps to entry 2; an index past the list leaves
        // the text unchanged.
        _index = _index / 5;
        if(_index<listKeyWord.Count)
        {
            txtKeyWord.text = listKeyWord[_index];
        }
    }


    public void ChangeSprAnim(Sprite sprTarget, bool isLock)
    {
        if (circleCollider.enabled == false)
        {
            circleCollider.enabled = true;
        }
        // imgBg2 takes the old sprite, and DOComplete finishes the 0.1-second fade at once, so it
        // covers at full opacity. imgBg1 then gets the new sprite underneath, and imgBg2 fades out
        // over 0.5 seconds to reveal it.
        imgBg2.sprite = imgBg1.sprite;
        imgBg2.DOComplete();
        imgBg2.DOFade(1, 0.1f);

        imgBg2.DOComplete();
        imgBg1.sprite = sprTarget;
        imgBg2.DOFade(0, 0.5f);
        // Locked groups turn the blur on and unlocked ones turn it off; DisplayImage runs either
        // way.
        if (isLock)
        {
            BlurEffect.instance.OpenBlurEffect();
        }
        else
        {
            BlurEffect.instance.CloceBlurEffect();
        }
        BlurEffect.instance.DisplayImage();
    }
}
