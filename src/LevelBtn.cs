/*
 * Drives one button on the level-select screen. Awake caches the Button and Image on the same
 * object, falls back to the first child Text for the number, and binds clicks to GoToLevel.
 * InitLevel shows the button in its locked, non-clickable look; Show later switches it to the
 * normal background and makes it clickable. The shown number is 1-based, while GameData.LevelId
 * and LevelManager use 0-based indexes, so every call subtracts one. AddFriendsIcon builds, on
 * first use, a horizontal container that holds at most eight friend icons.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class LevelBtn : MonoBehaviour
{
    public Text txtLevelNum;
    Image imgBg;
    Button btnLevel;
    private int levelId;
    int Q;
    public GameObject friendIcon;
    private void Awake()
    {
        btnLevel = GetComponent<Button>();
        imgBg = GetComponent<Image>();
        // A clone of a button keeps its own number text, not a friend avatar's text copied with it.
        if (txtLevelNum == null)
        {
            txtLevelNum = GetComponentInChildren<Text>();
        }

        btnLevel.onClick.AddListener(GoToLevel);
    }
    /// <summary>
    /// Activates the button if needed, writes its number, and leaves it locked until Show is
    /// called.
    /// </summary>
    public void InitLevel(int _levelId)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        // Adding string.Empty turns the int into its decimal text, e.g. 12 becomes "12".
        txtLevelNum.text = _levelId + string.Empty;
        levelId = _levelId;
        imgBg.sprite = UILevelChoosePanel.instance.sprLockBg;
        btnLevel.interactable = false;
    }
    public void Show()
    {
        imgBg.sprite = UILevelChoosePanel.instance.sprNormalBg;
        btnLevel.interactable = true;

    }
    public void GoToLevel()
    {
        // Button 5 opens level index 4.
        UIChoiceManagerPanel.instance.OnBtnPlayGame(levelId - 1);
        // Picking a level other than the one in progress wipes the stored finished-words string,
        // so that level's saved progress is lost; reopening the current level keeps it.
        if (levelId - 1 != GameData.instance.LevelId)
        {
            PlayerPrefs.SetString("curLevelFinishWordsStr", string.Empty);
        }
    }
    /// <summary>
    /// Unlike GoToLevel, this loads the level straight through LevelManager.ResetCurLevel after
    /// opening the level-choose panel and, if the start panel is active, reopening it with true.
    /// </summary>
    public void GoToLevel1()
    {
        Q = 0;
        UILevelChoosePanel.instance.OpenPanel();

        if (UIStartPanel.instance.isActiveAndEnabled)
        {
            UIStartPanel.instance.OpenPanel(true);
        }
        // Like GoToLevel, the button's level number is one more than its LevelId.
        if (levelId - 1 != GameData.instance.LevelId)
        {
            PlayerPrefs.SetString("curLevelFinishWordsStr", string.Empty);
        }
        LevelManager.instance.ResetCurLevel(levelId - 1);
    }

    public void AddFriendsIcon(GameObject _obj)
    {
        //动态生成一个水瓶的容器 
        if (friendIcon == null)
        {
            // The container is created only once per button and kept in friendIcon, so later icons
            // go into the same row.
            friendIcon = new GameObject("ThisLevelFriends");
            friendIcon.transform.SetParent(transform, false);
            friendIcon.layer = gameObject.layer;
            // As sibling 0 it comes before the button's other children, so it is drawn behind
            // them.
            friendIcon.transform.SetSiblingIndex(0);
            //水平等距排列 
            HorizontalLayoutGroup hGroup = friendIcon.AddComponent<HorizontalLayoutGroup>();
            // Icons sit 85 units apart, and the ContentSizeFitter sizes the container to what the
            // layout prefers in both directions.
            hGroup.spacing = 85;
            ContentSizeFitter cSize = friendIcon.AddComponent<ContentSizeFitter>();
            cSize.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            cSize.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
        }
        // Holds at most 8 icons; a ninth is destroyed instead. Destroy takes effect at the end of
        // the frame, so _obj.name can still be read for the log.
        if (friendIcon.transform.childCount < 8)
        {
            _obj.transform.SetParent(friendIcon.transform);
        }
        else
        {
            Destroy(_obj);
            Debug.Log("当前关卡存在的玩家太多，最多显示8 个 ,已删除 " + _obj.name);
        }
    }
}
