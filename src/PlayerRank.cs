/*
 * Fills one leaderboard row's UI widgets from raw strings, a FireBasePlayerData record, or the
 * local player's saved values. Every SetRank overload first shows UIRankPanel's default icon and
 * may then request a replacement picture. Every overload applies the same name rule: empty becomes
 * "User", long names are shortened, and "ID:" is prefixed. SetMyRank and the record-only overload
 * fill the local player's picture through a coroutine that waits on FacebookManager, and SetMyRank
 * fills the name the same way.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

public class PlayerRank : MonoBehaviour {

    public Text txtRankNum;//排名  
    public Image imgRankIcon;//排名头像  
    public Text txtRankName;//排名名称  
    public Text txtRankScore;//排名分数    
    /// <summary>
    /// Optional: every write to it is guarded by a null check, so rows without a level text can
    /// leave it unassigned.
    /// </summary>
    public Text txtRankLevel;//排名楼层 
   
    void Start()
    {
       
    }

    /// <summary>  
    /// 世界排行界面赋值  
    /// </summary>  
    public void SetRank(string iconUrl, string _name, string score)
    {
        //给玩家默认头像图片赋值  
        imgRankIcon.sprite = UIRankPanel.instance.sprDefaultIcon;

        // Only a non-empty URL starts a download; the default sprite assigned above is handed to
        // the loader together with the Image.
        if (iconUrl != string.Empty)
        {
            FacebookManager.instance.LoadSpriteByUrl(iconUrl, imgRankIcon.sprite,imgRankIcon);
        }

        string strName = _name;
        if (string.IsNullOrEmpty(strName))
        {
            strName = "User";
        }
        // Names of 11 characters or fewer are kept, while 12 or more are cut to their first 10,
        // e.g. "Christophers" (12) becomes "Christophe".
        if (strName.Length > 11)
        {
            strName = strName.Substring(0, 10);
        }

        txtRankName.text = "ID:" + strName;
        txtRankScore.text = score;
    }

    /// <summary>
    /// Works like the three-argument overload and also writes the rank text.
    /// </summary>
    public void SetRank(string iconUrl, string _name, string score, string _index)
    {
        //给玩家默认头像图片赋值  
        imgRankIcon.sprite = UIRankPanel.instance.sprDefaultIcon;

        if (iconUrl != string.Empty)
        {
            FacebookManager.instance.LoadSpriteByUrl(iconUrl, imgRankIcon.sprite,imgRankIcon);
        }

        string strName = _name;
        if (string.IsNullOrEmpty(strName))
        {
            strName = "User";
        }

        if (strName.Length > 11)
        {
            strName = strName.Substring(0, 10);
        }

        txtRankName.text = "ID:" + strName;
        txtRankScore.text = score;
        txtRankNum.text = _index;
    }


    public void SetRank(FireBasePlayerData _playerData,int _count)
    {
        // The rank shown is the caller's count, not a field of the record.
        txtRankNum.text = _count.ToString();
        imgRankIcon.sprite = UIRankPanel.instance.sprDefaultIcon;

        // The picture is requested by the record's faceBookId rather than by URL; with no id the
        // default icon remains.
        if (!string.IsNullOrEmpty(_playerData.faceBookId))
        {
            FacebookManager.instance.DownPicFromFacebookId(_playerData.faceBookId, imgRankIcon);
        }

        string strName = _playerData.name;

        if (string.IsNullOrEmpty(strName))
        {
            strName = "User";
        }

        if (strName.Length > 11)
        {
            strName = strName.Substring(0, 10);
        }

        txtRankName.text = "ID:" + strName;
        txtRankScore.text = _playerData.score;
        if (txtRankLevel != null)
        {
            txtRankLevel.text = _playerData.recordLevel;
        }
    }


    public void SetRank(FireBasePlayerData _playerData)
    {
       
        // The rank text comes from the record's index field, but the picture comes from
        // FacebookManager.instance.playerIcon via SetPlayerPic, not from the record.
        txtRankNum.text = _playerData.index;
        imgRankIcon.sprite = UIRankPanel.instance.sprDefaultIcon;
        StartCoroutine(SetPlayerPic());
        
        string strName = _playerData.name;

        if (string.IsNullOrEmpty(strName))
        {
            strName = "User";
        }

        if (strName.Length > 11)
        {
            strName = strName.Substring(0, 10);
        }

        txtRankName.text = "ID:" + strName;
        txtRankScore.text = _playerData.score;
        if (txtRankLevel != null)
        {
            txtRankLevel.text = _playerData.recordLevel;
        }
    }


    /// <summary>  
    /// 设置"我"的信息在ui排行榜面板  
    /// </summary>  
    /// <param name="_index"></param>  
    public void SetMyRank(int _index)
    {
        txtRankNum.text = _index.ToString();

        // PlayerPrefs.GetInt returns 0 for a key never saved, so a fresh install shows score 0 and
        // level 0.
        txtRankScore.text = PlayerPrefs.GetInt("totalScore").ToString();

        if (txtRankLevel != null)
        {
            txtRankLevel.text = PlayerPrefs.GetInt("maxRecordLevelId").ToString();
        }

        // The name written later by SetPlayerName is shown as is, without the "ID:" prefix or
        // shortening.
        StartCoroutine(SetPlayerName());
        StartCoroutine(SetPlayerPic());
    }


    private IEnumerator SetPlayerPic()
    {
        // WaitUntil re-checks each frame until the icon exists; the coroutine stops early if this
        // GameObject is deactivated or destroyed.
        yield return new WaitUntil(() => FacebookManager.instance.playerIcon != null);
        imgRankIcon.sprite = FacebookManager.instance.playerIcon;
    }

    private IEnumerator SetPlayerName()
    {
        yield return new WaitUntil(() => !string.IsNullOrEmpty(FacebookManager.instance.playerName));
        txtRankName.text = FacebookManager.instance.playerName;
    }
}
