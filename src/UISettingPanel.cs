/*
 * Settings panel that toggles music, sound effects and tips, saving each as 1 or -1 in PlayerPrefs
 * and restoring them in Init before hiding itself. Opening fades in a mask and slides the panel in
 * from the left. Both back buttons slide it out and enlarge the tip object. Three seconds later
 * OnBtnBack1 clears backState and opens the level-choose panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UISettingPanel : UIPanelBase
{
    //音乐
    public Button btnMusic;
    public Button btnSound;
    //推送
    public Button btnNotifi;
    
    //退出
    public Button btnBack;
    //回主页
    public Button btnHome;

    public Sprite sprToggleOn;
    public Sprite sprToggleOff;

    public Button btnFacebook;

    public Image mask1;

    public static UISettingPanel instance;

    public float moveOpenDis = 1000f;

    private bool isMusicOn = true;
    private bool isSoundOn = true;
    private bool isNotifiOn = true;


    // Use this for initialization
    private void Awake()
    {
        instance = this;
        panelName = PanelName.PN_SET;
    }
    public override void Init()
    {
        InitSetting();
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(false);
        Debug.Log(gameObject.name + "已关闭");
    }
    public void CloseFaceBookBtn()
    {
        btnFacebook.GetComponent<CloseFaceBook>().enabled = true;
    }
    //是否开启声音
    private void InitSetting()
    {
        //音乐音效初始化
        isMusicOn = PlayerPrefs.GetInt("isMusicOn", 1) == 1 ? true : false;
        isSoundOn = PlayerPrefs.GetInt("isSoundOn", 1) == 1 ? true : false;
        isNotifiOn = PlayerPrefs.GetInt("isNotifiOn", 1) == 1 ? true : false;
        // Any stored value other than 1, including the -1 written for off, loads as off, and a
        // missing key loads as on. The setters then apply each state to its sprite and audio
        // source and write it back.
        SetMusic(isMusicOn);
        SetSound(isSoundOn);
        SetNotifi(isNotifiOn);
    }

    //音乐
    public void SetMusic(bool isTrue) {
        isMusicOn = isTrue;
        btnMusic.image.sprite = isTrue ? sprToggleOn : sprToggleOff;
        //音乐
        SoundManager.instance.bgSource.mute = !isTrue;
        PlayerPrefs.SetInt("isMusicOn", isTrue ? 1 : -1);
    }
    //音效
    public void SetSound(bool isTrue) {
        isSoundOn = isTrue;
        btnSound.image.sprite = isTrue ? sprToggleOn : sprToggleOff;
        //音效
        SoundManager.instance.clipSource.mute = !isTrue;
        PlayerPrefs.SetInt("isSoundOn", isTrue ? 1 : -1);

    }
    //推送
    public void SetNotifi(bool isTrue) {
        // The tip on/off state lives in TipPanel.isCanShowTip, which OnBtnNotifi reads to decide
        // the toggle.
        TipPanel.instance.isCanShowTip = isTrue;
        btnNotifi.image.sprite = isTrue ? sprToggleOn : sprToggleOff;
        PlayerPrefs.SetInt("isNotifiOn", isTrue ? 1 : -1);
    }

    public override void ShowPanel(bool isTrue)
    {
        if (isTrue)
        {
            mask1.DOColor(new Color(0, 0, 0, 0.5f), 0.3f);
            // Both tweens drive alpha; the longer fade ends last, leaving the mask black at 0.8
            // alpha.
            mask1.DOFade(0.8f, 0.5f);
            AnimTool.instance.ScaleOpen(gameObject, 0);
            // Slides from moveOpenDis units left of the origin (1000 by default) to the origin.
            AnimTool.instance.MoveOpen(gameObject, Vector3.left * moveOpenDis, Vector3.zero, Ease.Flash, null);
        }
        else
        {
            mask1.DOColor(new Color(1, 1, 1, 0), 0.3f);
            AnimTool.instance.MoveClose(gameObject, Vector3.left * moveOpenDis, 0f);
        }
    }

    //音乐
    public void OnBtnMusic() {
        SetMusic(!isMusicOn);
    }
    //音效
    public void OnBtnSound() {
        SetSound(!isSoundOn);
    }
    //推送
    public void OnBtnNotifi() {
        SetNotifi(!TipPanel.instance.isCanShowTip);
    }

    /// <summary>
    /// 0 means idle and 1 means a delayed OnBtnBack1 is pending; back taps are ignored until it
    /// resets.
    /// </summary>
    private int backState = 0;
    
    public void OnBtnBack()
    {
        if (backState == 0)
        {
            backState = 1;

            TipPanel.instance.obj.transform.DOScale(new Vector3(2, 2, 2), 0.3f);
            // Invoke finds the method by name, so renaming OnBtnBack1 would stop this delayed
            // call.
            Invoke("OnBtnBack1", 3);

            ShowPanel(false);
        }
    }
    public void OnBtnBack2()
    {
        // Guarded by backState like OnBtnBack, so repeated taps queue one OnBtnBack1 call.
        if (backState != 0)
        {
            return;
        }
        backState = 1;
        UILevelFinishPanel.instance.OpenPanel();
        // Moves the score display 800 units above its original position.
        UIMenu.instance.txtScore.transform.parent.localPosition = UIMenu.instance.oriScorePos + Vector3.up * 800;
        // The coroutine is started by its string name on the level-finish panel.
        UILevelFinishPanel.instance.StartCoroutine("DelayGoNextLevel");

        TipPanel.instance.obj.transform.DOScale(new Vector3(2, 2, 2), 0.3f);
        Invoke("OnBtnBack1", 3);

        ShowPanel(false);
    }
    public void OnBtnBack1()
    {
        // Resetting here re-enables both back buttons.
        backState = 0;

        UILevelChoosePanel.instance.OpenPanel();
    }
}
