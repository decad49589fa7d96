/*
 * Holds one chapter of the map: its 90-level range, its title, and five groups of 18 levels, each
 * group with a progress image and a lock image. Awake derives the level range from the chapter's
 * sibling position. Start styles the chapter from ChapterManager's arrays. ChapterManager then
 * calls SetImageValue or CurChapterSetValue to show progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelChapter : MonoBehaviour {
    public int startLevelId;
    public int endLevelId = 29;
    public string txtChapterName;
    [HideInInspector]
    public static LevelChapter instance;
    public Text titleWord;
    public Image[] lockImages;
    public Image[] chapterGroups;
    public string strName = "chapter";
    public static int totalLevels = 90;
    public GroupIcons[] groupIcons = new GroupIcons[5];
    /// <summary>
    /// 精灵
    /// </summary>
    public Sprite[] sprGroupIcons = new Sprite[5];

    /// <summary>
    /// 当前的 索引值
    /// </summary>
    int siblingIndex;

    /// <summary>
    /// 当前的 组的索引值 用于 图集
    /// </summary>
    int index;

    /// <summary>
    /// 计算 当前宽度 如果不够 就 根据比例 缩放
    /// </summary>
    public void ChickTxtWigth() {
        // Compares the scaled title width with this chapter's own rect height and shrinks only the
        // X scale to fit. Narrower titles are left alone.
        float currentWidth = titleWord.rectTransform.rect.width * titleWord.rectTransform.localScale.x;
        float totalWidth = GetComponent<RectTransform>().rect.height;
        if (currentWidth > totalWidth) {
            // The shrink ratio, e.g. width 300 against 240 gives 0.8.
            float shrinkRatio = totalWidth / currentWidth;
            titleWord.transform.localScale = new Vector3 (titleWord.transform.localScale.x * shrinkRatio, titleWord.transform.localScale.y, titleWord.transform.localScale.z);
            Debug.Log ("当前 比例为  " + shrinkRatio);
        }

    }

    void Awake() {
        siblingIndex = transform.GetSiblingIndex ();
        // Five groups of 18 levels make 90 per chapter, so sibling 2 covers levels 180 to 269.
        startLevelId = siblingIndex * 5 * 18;
        endLevelId = (siblingIndex + 1) * 5 * 18 - 1;
    }

    void Start() {
        InitChapterData ();
    }


    public void InitChapterData() {
        // The style repeats every five chapters, so ChapterManager's color and sprite arrays need
        // at least five entries. ChapterManager.instance must already be set when Start runs.
        index = siblingIndex % 5;
        titleWord.GetComponent<Outline>().effectColor = ChapterManager.instance.outLineColor[index];
        GetComponent<Image>().sprite = ChapterManager.instance.GroupMapSprite[index];
        for (int i = 0; i < lockImages.Length; i++) {
            lockImages[i].sprite = ChapterManager.instance.mapSpriteLock[index];
        }
        txtChapterName = "CHAPTER " + (siblingIndex + 1);
    }
    /// <summary>
    /// 设定当前信息
    /// </summary>
    /// <param name="_value">0 隐藏所有图标 1 打开所有图片</param>
    public void SetImageValue(int _value) {
        // A value of 0 hides all progress images and shows all locks; 1 does the reverse with a
        // full fill; any other value changes nothing. Both loops index chapterGroups and
        // lockImages together, so the two arrays must be the same length.
        if (_value == 0) {
            for (int i = 0; i < chapterGroups.Length; i++) {
                if (chapterGroups[i].enabled) {
                    chapterGroups[i].enabled = false;
                }
                if (!lockImages[i].enabled) {
                    lockImages[i].enabled = true;
                }
            }
        } else if (_value == 1) {
            for (int i = 0; i < lockImages.Length; i++) {
                if (!chapterGroups[i].enabled) {
                    chapterGroups[i].enabled = true;
                }
                chapterGroups[i].fillAmount = 1;
                if (lockImages[i].enabled) {
                    lockImages[i].enabled = false;
                }
            }
        }
    }
    /// 每一组的范围
    public void CurChapterSetValue(int _level) {
        // For level 200: 200 % 90 = 20, so group 20 / 18 = 1 is current with fill 2 / 18 ≈ 0.11.
        // Group 0 is full and unlocked, and groups 2 to 4 stay locked with no progress image.
        _level %= totalLevels;
        int curLockImageValue = _level / 18;
        int curLevelValue = _level % 18;
        float iconValue = curLevelValue / 18f;
        for (int i = 0; i < 5; i++) {
            if (i < curLockImageValue) {
                lockImages[i].enabled = false;
                chapterGroups[i].enabled = true;
                chapterGroups[i].fillAmount = 1;
            } else if (i == curLockImageValue) {
                lockImages[i].enabled = true;
                chapterGroups[i].enabled = true;
                chapterGroups[i].fillAmount = iconValue;
            } else {
                lockImages[i].enabled = true;
                chapterGroups[i].enabled = false;
            }
        }
    }

    public void SetOutLineColor() {
        Outline outline = titleWord.GetComponent<Outline>();
        if (outline != null) {
            Destroy(outline);
        }
        // Swaps any existing outline for a new one in the group color chosen in InitChapterData.
        outline = titleWord.gameObject.AddComponent<Outline>();
        outline.effectColor = ChapterManager.instance.outLineColor[index];
    }


}
