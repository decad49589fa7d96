/*
 * Shows the scrollable level map and keeps it in step with the player's progress. Start records
 * the scroll's deceleration rate and shows ads unless they are turned off. One frame later it
 * numbers the LevelBtn and GroupIcons found under the map root and calls UpdateUI. UpdateUI
 * reveals every button up to the recorded level, cloning the top block of the map when progress
 * needs more buttons. It then unlocks groups of 18 levels, moves the current-level marker, places
 * friend avatars and scrolls the map to the record.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UILevelChoosePanel : UIPanelBase
{
  public static UILevelChoosePanel instance;
  public GameObject BgRenderCaverObj;
  private float inertiaIntension;
  private float inertiaOrg;

  public Transform transChapterRealParent;
  public GameObject objLevelFriendIcon;

  [HideInInspector]
  public LevelBtn[] btnLevels;
  public GroupIcons[] groupIcons;

  public List<LevelBtn> allLeveBtn = new List<LevelBtn>();
  public List<GroupIcons> allGroupIcons = new List<GroupIcons>();

  public Image imgBg;
  public Sprite sprNormalBg;
  public Sprite sprLockBg;
  public Sprite sprnowBg;
  public CurLevelData objCurLevel;
  private LevelChooseIcon levelChooseIcon;

  public override void Awake()
  {
    instance = this;
  }

  void OnEnable()
  {
    if (CoinAndScorePanel.instance != null)
    {
      CoinAndScorePanel.instance.ShowPanel(true);
    }

    if (BgRenderCaverObj != null && BgRenderCaverObj.activeSelf == false)
    {
      BgRenderCaverObj.SetActive(true);
    }
  }

  void OnDisable()
  {

  }

  void Start()
  {
    levelChooseIcon = GetComponentInChildren<LevelChooseIcon>();


    // The original rate is kept so it can be restored after OnBtnSetRecordLevelPosition sets it to
    // zero for its scroll tween.
    inertiaIntension = transChapterRealParent.GetComponentInParent<ScrollRect>().decelerationRate;
    inertiaOrg = inertiaIntension;

    StartCoroutine(LaterInit());


    if (!ADManager.instance.IsNoAd())
    {
      ADManager.instance.ShowBanner();
    }

    if (!ADManager.instance.IsNoAd())
    {
      ADManager.instance.ShowInterstitial();
    }

  }
  IEnumerator LaterInit()
  {
    // Waiting for the end of the first frame lets the map children exist before they are collected
    // and numbered.
    yield return new WaitForEndOfFrame();
    isInit = true;
    GetLevelAndGroup(transChapterRealParent, 1);
    Debug.LogError("--------------------------");
    UpdateUI();

  }


  void GetLevelAndGroup(Transform _transform, int _fromIndex)
  {
    // Children come back in hierarchy order, so the loops below walk them backwards. This gives
    // the last child the lowest number. For example, with three buttons and _fromIndex 1,
    // btnLevels[2] gets level 1, [1] gets 2 and [0] gets 3. They are appended in that order, so
    // allLeveBtn[k] holds level k+1 on the first call.
    LevelBtn[] btnLevels = _transform.GetComponentsInChildren<LevelBtn>();
    GroupIcons[] groupIcons = _transform.GetComponentsInChildren<GroupIcons>();
    for (int i = btnLevels.Length - 1; i >= 0; i--)
    {
      btnLevels[i].InitLevel(_fromIndex + btnLevels.Length - 1 - i);
      allLeveBtn.Add(btnLevels[i]);
    }

    // Groups hold 18 levels each, so the first group number is _fromIndex / 18. For example,
    // _fromIndex 1 gives group 0.
    int _tempIndex = _fromIndex / 18;
    for (int i = groupIcons.Length - 1; i >= 0; i--)
    {
      groupIcons[i].groupIndex = _tempIndex + groupIcons.Length - 1 - i;
      allGroupIcons.Add(groupIcons[i]);
    }
  }

  void Update()
  {

  }


  public void UpdateUI()
  {
    // UpdateUI can be reached through OnEnable paths before LaterInit has run. Until then the
    // button lists are empty, so the method does nothing.
    if (isInit == false)
    {
      return;
    }

    // The bound is inclusive, so MaxRecordLevelId + 1 buttons are shown: every finished level plus
    // the next one to play.
    for (int i = 0; i <= GameData.instance.MaxRecordLevelId; i++)
    {
      // When progress outruns the built buttons, the top block is cloned and put first, which
      // places it at the top of the map. The current-level marker is moved out first so it is not
      // copied with the block, and the friend avatars copied with it are dropped.
      if (i >= allLeveBtn.Count)
      {
        objCurLevel.transform.SetParent(transform);
        GameObject _obj = Instantiate(transChapterRealParent.GetChild(0).gameObject, transChapterRealParent);
        _obj.transform.SetSiblingIndex(0);
        foreach (LevelBtn btn in _obj.GetComponentsInChildren<LevelBtn>(true))
        {
          if (btn.friendIcon != null)
          {
            Destroy(btn.friendIcon);
            btn.friendIcon = null;
          }
        }
        // allLeveBtn[i] holds level i+1, so the cloned block starts numbering there. Its buttons
        // are appended right where the loop needs them.
        GetLevelAndGroup(_obj.transform, i + 1);
      }

      allLeveBtn[i].Show();
    }

    // Every group up to the record's group is unlocked. For example, MaxRecordLevelId 40 unlocks
    // groups 0, 1 and 2. allGroupIcons must already hold that many entries.
    for (int i = 0, _maxGroupValue = GameData.instance.MaxRecordLevelId / 18; i <= _maxGroupValue; i++)
    {
      allGroupIcons[i].GetBounsAndUnlock(true);
    }

    CurLevelData.curLevel = GameData.instance.MaxRecordLevelId + 1;

    StartCoroutine(SetCurLevelObjParent());

    StartCoroutine(ChapterManager.instance.GetBg(GameData.instance.MaxRecordLevelId / 18, imgBg));

    // 显示朋友Icon
    LoadFacebookLevelFriendIcon();

    OnBtnSetRecordLevelPosition();


    if (UITaskPanel.instance != null)
    {
      UITaskPanel.instance.UpdateTask();
    }
  }

  IEnumerator SetCurLevelObjParent()
  {
    // The marker sits on the button at index MaxRecordLevelId, which is the next level to play,
    // centred on it by the zero local position.
    objCurLevel.transform.SetParent(allLeveBtn[GameData.instance.MaxRecordLevelId].transform);
    objCurLevel.transform.localPosition = Vector3.zero;
    objCurLevel.Show();

    yield return new WaitUntil(() => objCurLevel.transform.parent ==
        allLeveBtn[GameData.instance.MaxRecordLevelId].transform);
  }

  // 显示朋友 的头像
  List<GameObject> listFacebookIcons = new List<GameObject>();
  public void LoadFacebookLevelFriendIcon()
  {
    
    // Avatars from an earlier call are destroyed so repeated UpdateUI calls do not stack icons on
    // the buttons.
    for (int i = 0; i < listFacebookIcons.Count; i++)
    {
      Destroy(listFacebookIcons[i]);
    }

    if (FacebookManager.instance == null)
    {
      Debug.Log("FaceBook   为空  ");
      return;
    }

    for (int i = 0; i < FacebookManager.instance.listFriends.Count; i++)
    {
      // Each friend entry is read as a dictionary. Its "id" value is used to find that friend's
      // player record, and friends without a record are skipped.
      Dictionary<string, object> friendsDict = (Dictionary<string, object>)FacebookManager.instance.listFriends[i];
      if (friendsDict == null)
      {
        continue;
      }
      FireBasePlayerData firePlayer = FirebaseManager.instance.GetPlayerInfoByFaceBookId(friendsDict["id"].ToString());
      if (firePlayer == null)
      {
        continue;
      }


      // A friend's recorded level is used directly as an index into allLeveBtn. It must parse as
      // an int; a friend past the built buttons is not shown.
      int iLevel = int.Parse(firePlayer.recordLevel);
      if (iLevel >= allLeveBtn.Count)
      {
        continue;
      }
      GameObject _objLevelFriendIcon = Instantiate(objLevelFriendIcon, allLeveBtn[iLevel].transform);
      _objLevelFriendIcon.name = objLevelFriendIcon.name;
      _objLevelFriendIcon.SetActive(true);
      Image imgIcon = _objLevelFriendIcon.GetComponentInChildren<Image>();

      Text txtName = _objLevelFriendIcon.GetComponentInChildren<Text>();
      txtName.text = firePlayer.name;
      allLeveBtn[iLevel].AddFriendsIcon(_objLevelFriendIcon);
      FacebookManager.instance.DownPicFromFacebookId(firePlayer.faceBookId, imgIcon);
      listFacebookIcons.Add(_objLevelFriendIcon);
    }
  }

  /// <summary>
  /// The panel is refreshed and animated only when it goes from hidden to shown, so showing an
  /// already open panel does nothing.
  /// </summary>
  public override void ShowPanel(bool _isShow = true)
  {
    if (_isShow == true)
    {
      if (gameObject.activeSelf == false)
      {
        gameObject.SetActive(true);
        UpdateUI();
        AnimTool.instance.ScaleOpen(gameObject);
      }
    }
    else
    {
       gameObject.SetActive(false);
    }

  }
  public void OpenPanel()
  {
    if (gameObject.activeSelf == false)
    {
      gameObject.SetActive(true);
      UpdateUI();
      AnimTool.instance.ScaleOpen(gameObject);
    }
  }

  public void OnBtnSetRecordLevelPosition()
  {
    // While the tween runs, the icon's collider is off and scroll inertia is zero. Both are
    // restored in OnComplete.
    levelChooseIcon.circleCollider.enabled = false;
    transChapterRealParent.GetComponentInParent<ScrollRect>().decelerationRate = 0;

    // The target keeps the record about five rows from the edge and is capped so the last ten
    // buttons still fill the view. For example, record 20 with 100 buttons gives 15, and record 2
    // gives 0.
    int _pos = Mathf.Max(GameData.instance.MaxRecordLevelId - 5, 0);
    _pos = Mathf.Min(_pos, allLeveBtn.Count - 10);
    // The content moves by a fixed distance per level step, taking half a second.
    transChapterRealParent.GetComponent<RectTransform>().DOAnchorPosY(-111.111115f *
      _pos, 0.5f).OnComplete(
      () =>
      {
        levelChooseIcon.circleCollider.enabled = true;
        // Once scrolling ends, the icon's keyword, background and group sprite are set for the
        // record's group of 18.
        int tempIndex = GameData.instance.MaxRecordLevelId / 18;
        levelChooseIcon.SetKeyWodr(tempIndex);
        StartCoroutine(ChapterManager.instance.GetBg(tempIndex, () =>
        {
          levelChooseIcon.ChangeSprAnim(ChapterManager.instance.GetGroupIcon(tempIndex), false);
        }));

        transChapterRealParent.GetComponentInParent<ScrollRect>().decelerationRate = inertiaOrg;
      });
  }
}
