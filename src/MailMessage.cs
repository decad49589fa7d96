/*
 * Drives one mail row, showing a reward, sender, text and avatar, and turns its data into a string
 * for saving and back. A row is filled either by the RewardData overload of SetMessage for new
 * mail or by the string overload for mail restored from PlayerPrefs. GetMessage builds the string
 * that the second overload reads. Clicking the row grants the reward, detaches and destroys the
 * row, then has MailManager update its count and save.
 */
using UnityEngine;
using UnityEngine.UI;


public class MailMessage : MonoBehaviour {  //Message 的具体内容的挂载脚本 

    public Image imgIcon;
    public Text txtFrom;
    public Text txtDetail;
    public string iconUrl;
    public Image imgRewardIcon;
    public Text txtRewardNum;
    public Button btnEnterMessage;
    public RewardData rewardData;
    /// <summary>
    /// Written as the first field of the saved string and compared by MailManager to skip duplicate
    /// notices.
    /// </summary>
    [HideInInspector] public string massageNub = "nomal";//消息标识 用于 给游戏 通知消息使用

    private void Start() {
        if (btnEnterMessage != null) {
            btnEnterMessage.onClick.AddListener(OnBtnEnterMessage);
        }
    }

    void OnBtnEnterMessage() {

        if (rewardData != null) {

            RewardManager.instance.GetReward(rewardData, imgRewardIcon.transform.position);
        }
        // Unparenting first removes this row from messageParent's childCount before UpdateUI and
        // SaveMessageData run, because Destroy only takes effect later in the frame; the claimed
        // mail is then neither counted nor saved.
        transform.parent = null;
        MailManager.instance.UpdateUI();
        MailManager.instance.SaveMessageData();
        SoundManager.instance.PlayClip("btnCollect");
        Destroy(gameObject);
    }




    /// <summary>
    ///  显示信件
    /// </summary>
    /// <param name="reward"> 奖励消息   RewardData框架代码  中有转String字符串显示</param>
    /// <param name="from">是由谁发出来的  </param>
    /// <param name="detail">信件上的文字部分 </param>
    ///  <param name="iconUrl">用户头像 </param>
    public void SetMessage(RewardData reward, string from, string detail, string iconUrl = "") {

        this.rewardData = reward;
        imgRewardIcon.sprite = rewardData.sprReward;
        txtRewardNum.text = rewardData.GetRewardStr();
        // An empty reward string hides the reward icon.
        if (string.IsNullOrEmpty(txtRewardNum.text)) {
            imgRewardIcon.gameObject.SetActive(false);
        }
        else {
            imgRewardIcon.gameObject.SetActive(true);
        }
        txtFrom.text = from;
        txtDetail.text = detail;
        this.iconUrl = iconUrl;
        // A non-empty iconUrl hands the current sprite and the image to LoadSpriteByUrl; an empty
        // one shows the default icon.
        if (iconUrl != string.Empty) {

            FacebookManager.instance.LoadSpriteByUrl(iconUrl, imgIcon.sprite, imgIcon);
        }
        else {
            imgIcon.sprite = MailManager.instance.sprMsgDefaultIcon;

        }
    }



    /// <summary>
    /// 将之前储存的 邮箱信息恢复
    /// </summary>
    /// <param name="_str"></param>
    public void SetMessage(string _str) {  //用来 恢复之前的底盘信息物品
        if (string.IsNullOrEmpty(_str)) {
            Destroy(gameObject);
            return;
        }
        // Split on '_', the string needs at least six parts: id, reward type, num, canUseTime,
        // from and detail, with the icon URL as an optional seventh.
        string[] strS = _str.Split('_');
        if (strS.Length < 6) {
            Debug.Log("创建 邮件的 对象不够 请检查  " + _str);
            Destroy(gameObject);
            return;
        }
        this.massageNub = strS[0];
        // int.Parse throws if num or canUseTime is not a whole number.
        rewardData = new RewardData(RewardData.GetRewardType(strS[1]), int.Parse(strS[2]), int.Parse(strS[3]));
        imgRewardIcon.sprite = rewardData.sprReward;
        txtRewardNum.text = rewardData.GetRewardStr();
        txtFrom.text = strS[4];
        txtDetail.text = strS[5];
        if (strS.Length > 6) {
            this.iconUrl = strS[6];
        }
        // The default icon is set first so that a row always shows an icon.
        imgIcon.sprite = MailManager.instance.sprMsgDefaultIcon;
        if (iconUrl != string.Empty) {
            FacebookManager.instance.LoadSpriteByUrl(iconUrl, imgIcon.sprite, imgIcon);
        }


    }
    public string GetMessage() {//转换成 字符串用来 邮箱储存
        string str = string.Empty;
        if (rewardData != null) {
            // Fields are joined in the order SetMessage(string) reads them; an empty iconUrl
            // leaves a trailing '_' and an empty seventh part.
            str = massageNub + "_" + rewardData.strRewardType + "_" + rewardData.num.ToString() + "_" + rewardData.canUseTime.ToString() + "_" + txtFrom.text + "_" + txtDetail.text + "_" + iconUrl;
        }

        // Returns empty when there is no rewardData, and MailManager then leaves this row out of
        // the save.
        return str;
    }
}
