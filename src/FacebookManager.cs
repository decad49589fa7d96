/*
 * Keeps one reachable manager for Facebook login, the player's profile and friends, and profile
 * pictures. Start restores the name, id and icon URL cached in PlayerPrefs and initializes the
 * SDK; once it is ready, players who logged in before are logged in again outside the Windows
 * editor. A successful login sends the profile and friends requests together: the profile answer
 * is cached, matched against the stored ID and Firebase, and starts the icon download, while the
 * friends answer fills listFriends and then waits for the profile so the player can be put first.
 * The remaining methods download sprites by URL or id and share a link.
 */
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class FacebookManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other components reach the manager through this field, so a later instance
    /// replaces an earlier one.
    /// </summary>
    public static FacebookManager instance;
    /// <summary>
    /// Friend dictionaries from the friends request, with the player's own profile dictionary
    /// inserted at index 0 by DelayInsertPlayer; searched by GetFriendById.
    /// </summary>
    public List<object> listFriends = new List<object>();
    public string playerId;
    public string playerName;
    public Sprite playerIcon;
    public string playerIconUrl;
    /// <summary>
    /// Full profile response; stays null until a profile request succeeds, and DelayInsertPlayer
    /// waits on it.
    /// </summary>
    private Dictionary<string, object> dicPlayer;

    static InitDelegate fb;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // PlayerPrefs.GetString returns an empty string for a missing key, so these stay empty
        // until a profile fetch has succeeded once.
        playerName = PlayerPrefs.GetString("playerName");
        playerId = PlayerPrefs.GetString("playerId");
        playerIconUrl = PlayerPrefs.GetString("playerUrl");

        // If the SDK is already initialized, FBInitComplete is not called from here, so no
        // automatic login happens from Start.
        if (!FB.IsInitialized)
        {
            FB.Init(FBInitComplete, null);
        }
    }

    private void FBInitComplete()
    {
        FB.ActivateApp();

        // Only players marked by IsEverLogged are logged in automatically, and never in the
        // Windows editor.
        if (IsEverLogged() && Application.platform != RuntimePlatform.WindowsEditor)
        {
            LoginFB();
        }
    }

    /// <summary>
    /// 登陆FB
    /// </summary>
    public void LoginFB()
    {
        // When the SDK isn't ready this call only starts Init and returns; FBInitComplete then
        // logs in only players who logged in before, so a first-time player has to call again.
        if (!FB.IsInitialized)
        {
            FB.Init(FBInitComplete, null);
            return;
        }

        // public_profile covers the id, name and picture read after login; user_friends covers the
        // friends request.
        var perms = new List<string>() { "public_profile", "user_friends" };
        FB.LogInWithReadPermissions(perms, AuthCallback);
    }

    private void AuthCallback(ILoginResult result)
    {
        // Checks the SDK's login state instead of the result, so both a cancel and an error reach
        // the else branch.
        if (FB.IsLoggedIn)
        {
            AccessToken aToken = AccessToken.CurrentAccessToken;

            foreach (string perm in aToken.Permissions)
            {
                Debug.Log(perm);
            }

            // Both requests are sent at once and may answer in either order; DelayInsertPlayer
            // waits for dicPlayer to line them up.
            GetPlayerInfo();
            GetFriendsInfo();
            // Read by IsEverLogged to log in automatically on later launches.
            PlayerPrefs.SetInt("facebookLogin", 1);
        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }

    /// <summary>
    /// 获取该玩家信息
    /// </summary>
    private void GetPlayerInfo()
    {
        FB.API("/me/?fields=id,name,picture", HttpMethod.GET, SelectPlayerInfoResult);
    }

    private void SelectPlayerInfoResult(IResult result)
    {
        if (result != null && string.IsNullOrEmpty(result.Error))
        {
            // Expects id, name and picture.data.url in the response; a missing key throws
            // KeyNotFoundException. A failed request saves nothing.
            var dic = (Dictionary<string, object>)result.ResultDictionary;

            // Setting this releases a DelayInsertPlayer coroutine that may already be waiting on
            // it.
            dicPlayer = dic;

            playerId = dic["id"].ToString();
            playerName = dic["name"].ToString();
            playerIconUrl = GetIconUrl(dic);

            UISetManagerPanel.instance.AddDebug("当前获取 到的 FB 的ID 为" + playerId);

            // Read before it is overwritten below. If the stored id differs from the Facebook id,
            // that record is deleted from Firebase.
            string idBeforeFb = PlayerPrefs.GetString("ID");
         
            // Example: stored ID "guest42" and Facebook id "123" differ, so the guest42 record is
            // deleted before ID becomes 123; an empty stored ID deletes nothing.
            if (!string.IsNullOrEmpty(idBeforeFb) && idBeforeFb != playerId)
            {
                FirebaseManager.instance.DeleteUserDateById(idBeforeFb);
            }

            //名字，ID ，图标Url 本地化保存，下次打开直接取
            PlayerPrefs.SetString("playerName", playerName);
            PlayerPrefs.SetString("playerId", playerId);
            PlayerPrefs.SetString("playerUrl", playerIconUrl);
            // ID now equals the Facebook id, so the next login with the same account deletes
            // nothing.
            PlayerPrefs.SetString("ID", playerId);

            // Ordered after the PlayerPrefs writes, so anything these calls read from PlayerPrefs
            // already holds the new id and name.
            FirebaseManager.instance.ChangeUploadInfo();
            FirebaseManager.instance.UpdateScoreAndLevel();

            UISetManagerPanel.instance.CloseFaceBook(true);

            // The icon is fetched by id, not from playerIconUrl, and lands in playerIcon.
            DownMyPicAndInfo(playerId);
        }
    }

    /// <summary>
    /// 获取玩家好友 信息
    /// </summary>
    private void GetFriendsInfo()
    {
        FB.API("/me/friends", HttpMethod.GET, SelectFriendsInfoResult);
    }

    private void SelectFriendsInfoResult(IResult result)
    {
        if (result != null && string.IsNullOrEmpty(result.Error))
        {
            var dic = (Dictionary<string, object>)result.ResultDictionary;

            // Replaces the whole list, dropping a player entry inserted earlier, which
            // DelayInsertPlayer adds back; a response without data throws KeyNotFoundException.
            listFriends = (List<object>)dic["data"];

            for (int i = 0; i < listFriends.Count; i++)
            {
                // Each entry must be a dictionary with id and name keys, or the cast or the log
                // line throws.
                Dictionary<string, object> dicPerson = (Dictionary<string, object>)listFriends[i];

                print("Friend:" + dicPerson["id"] + "+" + dicPerson["name"]);
            }
        }

        // Runs even when result is null or an error, so the player is still added to the list.
        StartCoroutine(DelayInsertPlayer());
    }

    private IEnumerator DelayInsertPlayer()
    {
        // Checked once per frame; if no profile request ever succeeds, this coroutine never
        // finishes.
        yield return new WaitUntil(() =>dicPlayer!=null);

        // With the player at index 0, GetFriendById also finds the player's own entry. A wait left
        // from a failed login ends with the next one's answer, so the player is added once.
        if (!listFriends.Contains(dicPlayer))
        {
            listFriends.Insert(0, dicPlayer);
        }

        Debug.Log("已将自己加入到 朋友列表中");

        // The level panel may not exist in the current scene; when it does, it reloads friend
        // icons now that the player is in the list.
        if (UILevelChoosePanel.instance != null)
        {
            UILevelChoosePanel.instance.LoadFacebookLevelFriendIcon();
        }
    }

    /// <summary>
    /// 从字典中获取图片url
    /// </summary>
    /// <param name="dicPerson"></param>
    /// <returns></returns>
    private string GetIconUrl(Dictionary<string, object> dicPerson)
    {
        // Walks picture, then data, then url; a missing key throws KeyNotFoundException and a
        // value of another type throws InvalidCastException.
        return ((Dictionary<string, object>)((Dictionary<string, object>)dicPerson["picture"])["data"])["url"].ToString();
    }

    /// <summary>
    /// 根据Id获取好友数据
    /// </summary>
    public Dictionary<string, object> GetFriendById(string id)
    {
        // Returns null for no list, an empty list or no match; the first match wins, so the
        // player's own entry at index 0 is found before any later entry with the same id.
        if (listFriends == null)
            return null;

        for (int i = 0; i < listFriends.Count; i++)
        {
            var dic = (Dictionary<string, object>)listFriends[i];

            // Ids are compared as text; an entry without an id key throws.
            if (dic["id"].ToString() == id)
            {
                return dic;
            }
        }

        return null;
    }

    /// <summary>
    /// 是否曾经登陆 过
    /// </summary>
    public bool IsEverLogged()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install counts as never
        // logged in.
        return PlayerPrefs.GetInt("facebookLogin") == 1;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Check the pauseStatus to see if we are in the foreground
        // or background
        if (!pauseStatus)
        {
            //app resume
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
            else
            {
                //Handle FB.Init
                FB.Init(() => {
                    // Unlike FBInitComplete, this callback never starts the automatic login.
                    FB.ActivateApp();
                });
            }
        }
    }

    /// <summary>
    /// The sprite built by the coroutine reaches the caller only through imgReceive.
    /// </summary>
    public void LoadSpriteByUrl_1(string url, Sprite sprReceive, Image imgReceive = null)
    {
        StartCoroutine(DoLoadSprite_1(url, sprReceive, imgReceive));
    }

    IEnumerator DoLoadSprite_1(string url, Sprite sprReceive, Image imgReceive)
    {
        UnityWebRequest uwr = UnityWebRequest.Get(url);

        yield return uwr.SendWebRequest();

        // A download error skips everything below, including the PlayerPrefs and Firebase updates.
        if (uwr.error == null)
        {
            // LoadImage resizes the texture to the decoded image, so the starting size does not
            // limit it.
            Texture2D tex = new Texture2D(128, 128);
            tex.LoadImage(uwr.downloadHandler.data);
            sprReceive = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);

            if (imgReceive != null)
            {
                imgReceive.sprite = sprReceive;
            }

            // Same id check and save as SelectPlayerInfoResult, but it ends by hiding the Facebook
            // buttons on the start and settings panels, both of which need a live instance.
            string idBeforeFb = PlayerPrefs.GetString("ID");

            if (!string.IsNullOrEmpty(idBeforeFb) && idBeforeFb != playerId)
            {
                FirebaseManager.instance.DeleteUserDateById(idBeforeFb);
            }

            //名字，ID ，图标Url 本地化保存，下次打开直接取
            PlayerPrefs.SetString("playerName", playerName);
            PlayerPrefs.SetString("playerId", playerId);
            PlayerPrefs.SetString("playerUrl", playerIconUrl);
            PlayerPrefs.SetString("ID", playerId);

            FirebaseManager.instance.ChangeUploadInfo();
            FirebaseManager.instance.UpdateScoreAndLevel();

            UIStartPanel.instance.CloseFaceBookBtn();
            UISettingPanel.instance.CloseFaceBookBtn();
        }
    }

    /// <summary>
    /// The coroutine started here never reads sprReceive; only imgReceive receives the sprite.
    /// </summary>
    public void LoadSpriteByUrl(string url, Sprite sprReceive, Image imgReceive = null)
    {
        StartCoroutine(DoLoadSprite_10(url, sprReceive, imgReceive));
    }

    /// <summary>
    /// Downloads and decodes like DoLoadSprite_1 but only sets imgReceive, with no saving or
    /// Firebase calls.
    /// </summary>
    IEnumerator DoLoadSprite(string url, Sprite sprReceive, Image imgReceive)
    {
        UnityWebRequest uwr = UnityWebRequest.Get(url);

        yield return uwr.SendWebRequest();

        if (uwr.error == null)
        {
            Texture2D tex = new Texture2D(128, 128);
            tex.LoadImage(uwr.downloadHandler.data);
            sprReceive = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);

            if (imgReceive != null)
            {
                imgReceive.sprite = sprReceive;
            }
        }
    }

    IEnumerator DoLoadSprite_10(string url, Sprite sprReceive, Image imgReceive)
    {
        // LoadImageIntoTexture later fills this texture and resizes it to the downloaded image.
        Texture2D tex = new Texture2D(128, 128);

        // The using block disposes the request when the coroutine ends, including after yield
        // break.
        using (WWW www = new WWW(url))
        {
            yield return www;

            // Stops without touching the Image when the download failed.
            if (www.error != null)
            {
                Debug.Log("图片为 空  ");
                yield break;
            }

            www.LoadImageIntoTexture(tex);

            if (imgReceive != null)
            {
                // new Vector2() is (0, 0), a bottom-left pivot, the same as Vector2.zero
                // elsewhere.
                imgReceive.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2());
            }
        }

    }

    public void ShareLink()
    {
        // On other platforms nothing is shared and ShareCallback is not reached.
        if (Application.platform == RuntimePlatform.Android)
        {
            string linkText = "Invite You To Play This Games!Memorize new words and expand your vocabulary!";
            // The description is playerName followed directly by linkText with no separator; an
            // empty name leaves just the text.
            FB.ShareLink(new System.Uri("https://wordgame.example"), "Come On",
                          playerName + linkText, null, ShareCallback);
        }
    }

    private void OpenShare()
    {
        System.Uri uri = UIShareLinkPanel.Instance.uri;

        // Title and description are empty, so only the link carries the content.
        FB.ShareLink(
           contentURL: new System.Uri("https://wordgame.example/"),
           contentTitle: string.Empty,
           contentDescription: string.Empty,
           photoURL: null,
           callback: ShareCallback

           );
    }

    // Share Link
    private void ShareCallback(IShareResult result)
    {
        // Cancel and error share one branch; a success with a post id only logs it, and only a
        // success without a post id closes the share panel.
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink Error : " + result.Error);
        }
        else if (!String.IsNullOrEmpty(result.PostId))
        {
            // Print post identifier of the shared content
            Debug.Log(result.PostId);
        }
        else
        {
            UIShareLinkPanel.Instance.CloseThisObj();
        }
    }

    /// <summary>
    /// 向脸书传送ID 返回图片
    /// </summary>
    /// <param name="_facebookId"></param>
    /// <param name="_image"></param>
    public void DownPicFromFacebookId(string _facebookId, Image _image)
    {
        // _image changes only when the download succeeds; on failure it keeps its sprite.
        StartCoroutine(getFBPicture(_facebookId, _image));
    }

    IEnumerator getFBPicture(string _facebookId, Image _image)
    {
        // Asks for a 512 by 512 square picture for the id and follows the redirect to the image
        // itself.
        UnityWebRequest uwr = UnityWebRequestTexture.GetTexture("http://graph.facebook.com/" + _facebookId + "/picture?width=512" + "&height=512" + "&type=square" + "&redirect=true");
        yield return uwr.SendWebRequest();

        // Yielding SendWebRequest already waited for completion, so this wait passes at once.
        yield return new WaitUntil(() => { return uwr.isDone; });

        Texture2D tempPic = new Texture2D(512, 512); ;

        if (uwr.error == null)
        {
            Texture2D tex = new Texture2D(512, 512);

            UISetManagerPanel.instance.AddDebug("图片加载完成");

            tex.LoadImage(uwr.downloadHandler.data);

            // _image must be non-null; the sprite's pivot is its bottom-left corner.
            _image.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
        }
    }

    /// <summary>
    /// 拿自己的信息
    /// </summary>
    /// <param name="_facebookId"></param>
    public void DownMyPicAndInfo(string _facebookId)
    {
        // Called with the Facebook id after a profile fetch; the result goes to playerIcon rather
        // than to any Image.
        StartCoroutine(GetMyInfo(_facebookId));
    }

   IEnumerator GetMyInfo(string _facebookId)
    {
        UnityWebRequest uwr = UnityWebRequestTexture.GetTexture("http://graph.facebook.com/" + _facebookId + "/picture?width=512" + "&height=512" + "&type=square" + "&redirect=true");
        yield return uwr.SendWebRequest();

        yield return new WaitUntil(() => { return uwr.isDone; });

        if (uwr.error == null)
        {
            Texture2D tex = new Texture2D(512, 512);

            UISetManagerPanel.instance.AddDebug("图片加载完成");

            tex.LoadImage(uwr.downloadHandler.data);

             // Replaced only on success, so after a failed download the previous sprite, if any,
             // stays.
             playerIcon = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
        }
    }


}
