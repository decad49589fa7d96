/*
 * Holds the plain data passed between the game and the Firebase layer. FireBasePlayerData is one
 * player record or leaderboard row. NoticeRes is a reply stamped with the game version and a send
 * time. oneMassage is a notice written to the server, and GetNotice is a received notice whose
 * bonus type text maps onto RewardType.
 */
using System;


public class FireBasePlayerData
{
    public string id;
    public string name;       //  如果为空  则显示书上得 哪个  ID
    public string iconUrl;      //  图片   反射 信息
    public string recordLevel;    //  最高 记录
    public string score;          //    记录
    public string lastUpdateTime;   //  最后更新时间
    public string index;
    public string faceBookId;         //  faceBook   id
    public string totleCoin;

    /// <summary>
    /// Every field starts as an empty string, so rows read from partial data or from PlayerPrefs
    /// compare and serialize as empty text instead of null.
    /// </summary>
    public FireBasePlayerData()
    {
        id = string.Empty;
        name = string.Empty;
        iconUrl = string.Empty;
        recordLevel = string.Empty;
        score = string.Empty;
        lastUpdateTime = string.Empty;
        index = string.Empty;
        faceBookId = string.Empty;
        totleCoin = string.Empty;
    }

    /// <summary>
    /// Returns a new instance with each field copied from _other, so callers can swap or hand out
    /// entries without sharing the stored object; a null _other throws on the first read.
    /// </summary>
    public static FireBasePlayerData EqualOther(FireBasePlayerData _other)
    {

        FireBasePlayerData _value = new FireBasePlayerData();

        _value.id = _other.id;
        _value.name = _other.name;       //  如果为空  则显示书上得 哪个  ID
        _value.iconUrl = _other.iconUrl;      //  图片   反射 信息
        _value.recordLevel = _other.recordLevel;    //  最高 记录
        _value.score = _other.score;          //    记录
        _value.lastUpdateTime = _other.lastUpdateTime;   //  最后更新时间
        _value.index = _other.index;
        _value.faceBookId = _other.faceBookId;         //  faceBook   id
        _value.totleCoin = _other.totleCoin;
        return _value;
    }
}

public class NoticeRes
{
    /// <summary>
    /// /  玩家的 id
    /// </summary>
    public string playerid = string.Empty;
    public string value = string.Empty;

    public string versions = string.Empty;
    public string sendTime = string.Empty;

    /// <summary>
    /// The version comes from the static FirebaseManager.version, and the time is UTC written by
    /// DateTime.ToString, so its text follows the current culture.
    /// </summary>
    public NoticeRes(string _myid, string _res)
    {
        this.playerid = _myid;
        this.value = _res;
        this.versions = FirebaseManager.version;
        this.sendTime = DateTime.UtcNow.ToString();
    }
}

/// <summary>
/// Field names match the keys gen_GetEmail reads from a notice node, so JsonUtility output of this
/// class can be delivered as mail; bounsCount is text here and is parsed to int on the reading
/// side.
/// </summary>
public class oneMassage
{
    public string bounsType = string.Empty;
    public string bounsCount = string.Empty;
    public string noticeFrom = "system";
    public string noticeValue = " this is  test massage!";
    public string picURL = string.Empty;

    public oneMassage(string _type,string _count,string _value)
    {
        this.bounsType = _type;
        this.bounsCount = _count;
        this.noticeValue = _value;
    }
}

public class GetNotice
{
    public string noticeNub = string.Empty;
    public string bounsType = string.Empty;
    public int bounsCount;
    /// <summary>
    /// Kept when a server notice has no bounsUseTime child.
    /// </summary>
    public int bounsUseTime = 30;           //   t提示 单位：  天
    public string noticeFrom = string.Empty;
    public string noticeValue = string.Empty;
    public string picURL = string.Empty;

    public GetNotice()
    {

    }
    /// <summary>
    /// Maps the server's bonus type text onto RewardType by exact, case-sensitive match; unknown or
    /// empty text, such as "Coin", falls back to none.
    /// </summary>
    public RewardType rewardType
    {
        get
        {
            switch (bounsType)
            {
                case "none":
                    return RewardType.none;
                case "coin":
                    return RewardType.coin;
                case "normalTip":
                    return RewardType.normalTip;
                case "normalTip50CutOff":
                    return RewardType.normalTip50CutOff;
                case "randRangeTip":
                    return RewardType.randRangeTip;
                case "randRangeTip50CutOff":
                    return RewardType.randRangeTip50CutOff;
                case "chooseTip":
                    return RewardType.chooseTip;
                case "chooseTip50CutOff":
                    return RewardType.chooseTip50CutOff;
                default:
                    return RewardType.none;
            }
        }

    }
}
