/*
 * Shows the chapter map panel and fills it from saved progress. Init starts loading two sprite
 * lists from asset bundles. The coroutine getters wait until their list is non-empty, then hand
 * out sprites by a wrapping index. ShowPanel creates the map prefab on first use. Once the open
 * animation ends, each chapter's title, group icons and lock state are refreshed.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChapterManager : UIPanelBase {
    GameObject mapObj;
    public static ChapterManager instance;
    public Sprite[] GroupMapSprite;
    public Sprite[] mapSpriteLock;
    public Color[] outLineColor;
    public List<Sprite> sprGroupIcon = new List<Sprite>();
    public List<Sprite> miniSprGroupIcon = new List<Sprite>();

    public List<LevelChapter> levelChapters = new List<LevelChapter>();
    public LevelChooseIcon leveChooseIcon;
    bool isFirst = true; //初始化 一次
    public override void Awake() {
        instance = this;
    }

    protected override void Start() {
        base.Start();
    }

    //专门处理 打开 活动界面时候的 UODATE 
    void MapUpdate() {
        // Chapters are collected only once, from the map that ShowPanel created. Later refreshes
        // reuse the list, which InitValue may have grown with clones.
        if (isFirst) {
            GetAllLevelChapter();
            isFirst = false;
        }
        InitValue();
        GotoStartPos();
    }

    public override void Init() {
        StartCoroutine(LoadAssetBundleTest.instants.LoadPic("guoguan.asset", sprGroupIcon, false));
        StartCoroutine (LoadAssetBundleTest.instants.LoadPic ("minimap.asset", miniSprGroupIcon,true));
        isInit = true;
    }

    public override bool IsThisObjOpen() {
        if (mapObj == null) {
            return false;
        }
        return mapObj.activeSelf;
    }

    public override void ShowPanel(bool _isShow) {
        if (_isShow) {
            if (mapObj == null) {
                GameObject temp = Resources.Load("PlayCanvas/MapPanel") as GameObject;
                mapObj = Instantiate(temp, UIChoiceManagerPanel.instance.controllTrans);
                mapObj.name = "MapPanel";
            }
            AnimTool.instance.ScaleOpen(mapObj, 0f);
            // MapUpdate runs in the completion callback, so chapters are refreshed only after the
            // open animation has finished.
            AnimTool.instance.MoveOpen(mapObj, Vector3.left * 0f, Vector3.zero, Ease.Flash, () => { MapUpdate(); });
            SoundManager.instance.PlayClip("打开dailybonus 1");


        } else {
            AnimTool.instance.MoveClose(mapObj, Vector3.left * 0f);
            SoundManager.instance.PlayClip("翻页");
        }
    }

    private void GetAllLevelChapter() {
        LevelChapter[] temp = mapObj.GetComponentsInChildren<LevelChapter>();
        for (int i = 0; i < temp.Length; i++) {
            levelChapters.Add(temp[i]);
        }
    }

    public IEnumerator GetMinniMap(int _index, Image _dest, MyDelegate myDelegate = null) {
        yield return new WaitUntil(() => {
            return miniSprGroupIcon.Count != 0;
        });
        Debug.Log(" 组的 图片 已经 赋值 当前的 INDEX = " + _index);
        // The index wraps, so with 10 mini icons an _index of 12 uses icon 2.
        _dest.sprite = miniSprGroupIcon[_index % miniSprGroupIcon.Count];
        if (myDelegate != null) {
            myDelegate();
        }
    }

    /// <summary>
    /// 获取背景
    /// </summary>
    /// <param name="_groupIndex"></param>
    /// <returns></returns>
    public IEnumerator GetBg(int _groupIndex, MyDelegate myDelegate = null) {
        // Waits for the group icons and then only invokes the callback.
        yield return new WaitUntil(() => {
            return sprGroupIcon.Count != 0;
        });
        if (myDelegate != null) {
            myDelegate();
        }
    }

    public IEnumerator GetBg(int _groupIndex, Image _dest, MyDelegate myDelegate = null) {
        yield return new WaitUntil(() => {
            return sprGroupIcon.Count != 0;
        });
        _dest.sprite = GetGroupIcon(_groupIndex);
        if (myDelegate != null) {
            myDelegate();
        }
    }


    public System.Collections.IEnumerator GetGroupIcon(int groupIconIndex, Image _dest, MyDelegate myDelegate = null) {
        yield return new WaitUntil(() => {
            return sprGroupIcon.Count != 0;
        });
      
        if (myDelegate != null) {
            myDelegate();
        }
        _dest.sprite = GetGroupIcon(groupIconIndex);
    }

    public Sprite GetGroupIcon(int groupIconIndex) {
        // Precondition: sprGroupIcon must be non-empty, since the modulo by its count throws on
        // zero. The coroutine variants wait for that before calling here.
        return sprGroupIcon[groupIconIndex % sprGroupIcon.Count];
    }

    public void InitValue() {
        // Both values count chapters of totalLevels (90) levels. With MaxRecordLevelId 200,
        // curMaxChapter is 2, so chapters 0 and 1 show fully open, chapter 2 shows partial
        // progress and the rest stay locked.
        int curMaxChapter = GameData.instance.MaxRecordLevelId / LevelChapter.totalLevels;
        int curLength = UILevelChoosePanel.instance.allLeveBtn.Count / LevelChapter.totalLevels;
        for (int i = 0; i < curLength; i++) {
            if (i == levelChapters.Count) {
                // When more chapters are needed than the list holds, chapter 0 is cloned under the
                // same parent, so the map prefab must contain at least one LevelChapter. The
                // clone's Awake takes its level range from its new sibling index.
                GameObject temp = GameObject.Instantiate(levelChapters[0].gameObject, levelChapters[0].transform.parent);
                levelChapters.Add(temp.GetComponent<LevelChapter>());
            }
            if (i < leveChooseIcon.listKeyWord.Count) {
                levelChapters[i].titleWord.text = leveChooseIcon.listKeyWord[i].ToUpper();
            } else {
                levelChapters[i].gameObject.SetActive(false);
            }

            for (int j = 0; j < levelChapters[i].chapterGroups.Length; j++) {
                // Mini icons are laid out five per chapter, so chapter 1's groups take icons 5 to
                // 9. Groups past the loaded icons keep their current sprite.
                if (i * 5 + j < miniSprGroupIcon.Count) {
                    levelChapters[i].chapterGroups[j].sprite = miniSprGroupIcon[i * 5 + j];
                }
            }
            if (i < curMaxChapter) {
                levelChapters[i].SetImageValue(1);
            } else if (i == curMaxChapter) {
                levelChapters[i].CurChapterSetValue(GameData.instance.MaxRecordLevelId);
            } else {
                levelChapters[i].SetImageValue(0);
            }
        }
    }
    public void GotoStartPos() {
        // Tweens the chapters' parent back to anchored Y 0 over half a second, so each open starts
        // from the same position.
        levelChapters[0].transform.parent.GetComponent<RectTransform>().DOAnchorPosY(0, 0.5f);
    }
}
