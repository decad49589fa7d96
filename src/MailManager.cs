/*
 * Keeps the player's mailbox, where each pending mail is a MailMessage child instantiated under
 * messageParent, and those children are the only record of it. Init restores saved mail from
 * PlayerPrefs, sometimes adds a coin mail, refreshes the counter and hides the panel. Each change
 * that adds or claims mail ends in SaveNoReadMail, which joins every child's GetMessage string
 * with '∫' into the "NoReadMail" key. LoadNoReadMail splits that key back into children. Other
 * classes reach the mailbox through the static instance set in Awake, so Awake must run before
 * they call it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MailManager : UIPanelBase {

    public Sprite sprMsgDefaultIcon;
    public GameObject objMailMessage;
    public Transform messageParent;
    public Text txtMsgCount;
    /// <summary>
    /// Set in Awake; MailMessage and UIRankPanel call AddMessage, UpdateUI and SaveMessageData
    /// through it.
    /// </summary>
    public static MailManager instance;
    public Text mailTitle;

    public override void Awake() {
        instance = this;
    }

    public override void Init() {
        LoadMessageData();
        LoadNoReadMail();
        // Range(0, 100) returns 0 to 99, so only 96 to 99 pass, giving a 4 in 100 chance per Init
        // of a 20-coin mail.
        if (UnityEngine.Random.Range(0, 100) > 95) {
            instance.AddMessage(new RewardData(RewardType.coin, 20, 0), "System", "Have a good time,Good Luck!");
        }
        UpdateUI();

        // Hidden only after UpdateUI, so the badge count is already correct while the panel is
        // closed.
        gameObject.SetActive(false);
        Debug.Log("邮箱关闭");
        isInit = true;

    }

    /// <summary>
    /// Unread mail is also written on each change (SaveMessageData), so a killed process keeps it.
    /// </summary>
    private void OnDestroy() {
        //保存未读取的邮件
        SaveNoReadMail();
    }
    //_URL 用户头像（可以不写）
    public void AddMessage(RewardData rewardData, string from, string detail, string iconUrl = "", bool isNeedSaveData = true) {//可以 给玩家 一条 信息  携带  物品 信息，以及原来的文本  并且点击 能被转换成原来的 信件

        // Instantiating under messageParent makes the new mail count in childCount, which UpdateUI
        // and the saver both read.
        GameObject go = Instantiate(objMailMessage, messageParent);
        go.GetComponent<MailMessage>().SetMessage(rewardData, from, detail, iconUrl);
        UpdateUI();
        // The GetNotice overload passes false so it can set massageNub before anything is saved.
        if (isNeedSaveData) {
            SaveMessageData();
        }
    }

    public void AddMessage(GetNotice getNotice) {
        // A notice whose noticeNub equals any pending mail's massageNub is dropped, so the same
        // notice is not listed twice while it is unread.
        for (int i = 0; i < messageParent.childCount; i++) {
            MailMessage mail = messageParent.GetChild(i).GetComponent<MailMessage>();
            if (mail != null && string.Compare(mail.massageNub, getNotice.noticeNub) == 0) {
                Debug.Log("消息已经存在 并且未读 ");
                return;
            }
        }
        AddMessage(new RewardData(getNotice.rewardType, getNotice.bounsCount, getNotice.bounsUseTime), getNotice.noticeFrom, getNotice.noticeValue, getNotice.picURL, false);
        // Instantiate appends the new row, so it is the last child; its id is set before
        // SaveMessageData so the stored string starts with the notice id.
        messageParent.GetChild(messageParent.childCount - 1).GetComponent<MailMessage>().massageNub = getNotice.noticeNub;
        SaveMessageData();
    }
    /// <summary>
    /// Restores one stored mail without refreshing the counter or saving; LoadNoReadMail and Init
    /// do both afterwards.
    /// </summary>
    public void AddMessage(string _str) {
        GameObject go = Instantiate(objMailMessage, messageParent);
        go.GetComponent<MailMessage>().SetMessage(_str);
    }

    public void UpdateUI() {
        txtMsgCount.text = messageParent.childCount.ToString();
        if (messageParent.childCount > 0) {
            txtMsgCount.transform.parent.gameObject.SetActive(true);
            mailTitle.text = "NEW MESSAGE";
        }
        else {
            txtMsgCount.transform.parent.gameObject.SetActive(false);
            mailTitle.text = "NO MESSAGE";
        }
    }

    void SaveNoReadMail() {
        string strNoReadMail = string.Empty;
        // Rows whose GetMessage is empty are left out, and each kept entry is followed by '∫', so
        // two mails a and b give "a∫b∫".
        for (int i = 0; i < messageParent.childCount; i++) {
            MailMessage mail = messageParent.GetChild(i).GetComponent<MailMessage>();
            if (mail != null) {
                string mailStr = mail.GetMessage();
                if (!string.IsNullOrEmpty(mailStr)) {
                    strNoReadMail = strNoReadMail + mailStr + "∫";
                }
            }
        }

        // Written even when no mail is left, so claimed mail does not come back.
        PlayerPrefs.SetString("NoReadMail", strNoReadMail);
        if (!string.IsNullOrEmpty(strNoReadMail)) {
            Debug.Log("已保存 未读邮件 " + strNoReadMail);
        }

    }
    void LoadNoReadMail() {
        string str = PlayerPrefs.GetString("NoReadMail", string.Empty);
        if (string.IsNullOrEmpty(str)) {
            return;
        }
        // The trailing '∫' leaves an empty last piece, which the loop skips.
        string[] strMails = str.Split('∫');
        for (int i = 0; i < strMails.Length; i++) {
            if (string.IsNullOrEmpty(strMails[i])) continue;
            AddMessage(strMails[i]);
        }
        // Saved again at once, so the restored mails stay stored until they are claimed.
        SaveNoReadMail();
    }

    /// <summary>
    /// Public save point called after every change; it only forwards to SaveNoReadMail.
    /// </summary>
    public void SaveMessageData() {
        SaveNoReadMail();
    }

    public void LoadMessageData() {
    }

    public override void ShowPanel(bool isTrue = true) {
        if (isTrue) {
            AnimTool.instance.ScaleOpen(gameObject, 0);
            // ClosePanel is handed to the mask as its callback, so the mask can close the mailbox.
            AnimTool.instance.ShowMask(isTrue, transform, ClosePanel);
        }
        else {
            AnimTool.instance.ScaleClose(gameObject, 0);
            AnimTool.instance.ShowMask(isTrue);
        }
    }
    void ClosePanel() {
        ShowPanel(false);
    }
}
