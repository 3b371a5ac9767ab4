/*
 * Keeps one persistent Facebook helper that logs in, fetches the user's name and up to 100
 * friends, and loads 64x64 profile pictures into a LoginUserInfo. Control runs from Login or
 * GetFacebookInfo through OnLoggedIn to APIUserInfoCallback. That callback builds userInfo and
 * starts one picture request per friend; each picture arrives through an API call, a coroutine
 * download and a callback. The stored Action<bool> gets false if login fails, or true once,
 * guarded by isCallback, after every friend has a photo. Tlog appends progress lines to the static
 * message text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SocialScript : MonoBehaviour
{
    public static SocialScript instance;

    public static string message = string.Empty;

    public LoginUserInfo userInfo;

    private bool isCallback;

    private delegate void LoadPictureCallback(Texture texture);

    private delegate void SetPictureCallback(int friendId, Texture Texture);

    private Dictionary<string, string> profile;

    private Action<bool> FacebookLoginCallback;

    public bool IsLogin { get { return FB.IsLoggedIn; } }

    /// <summary>
    /// Extra copies destroy themselves so that instance stays the first object. The script stays
    /// disabled until FB.Init reports back through SetInit.
    /// </summary>
    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }

        // 防止过早启动
        enabled = false;

        FB.Init(SetInit, OnHideUnity);
    }

    /// <summary>
    /// 确认启动后 - 开启脚本
    /// </summary>
    void SetInit()
    {
        enabled = true; // "enabled" is a property inherited from MonoBehaviour
    }

    /// <summary>
    /// Freezes game time while the game is hidden and restores normal speed when it is shown again.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // start the game back up - we're getting focus again
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Facebook登录后回调信息
    /// </summary>
    /// <param name="result"></param>
    private void LoginCallback(FBResult result)
    {
        Tlog("LoginCallback");
        if (FB.IsLoggedIn)
        {
            OnLoggedIn();
        }
        else
        {
            FacebookLoginCallback(false);
        }
    }

    private void OnLoggedIn()
    {
        Tlog("Logged in. ID: " + FB.UserId);
        // APIUserInfoCallback repeats this same query on error, so keep the two strings in step.
        FB.API("/me?fields=id,name,friends.limit(100).fields(name,id)", Facebook.HttpMethod.GET, APIUserInfoCallback);
        LoadPicture(Util.GetPictureURL("me", 64, 64), MyPictureCallback);
    }

    /// <summary>
    /// 头像回调
    /// </summary>
    /// <param name="texture"></param>
    void MyPictureCallback(Texture texture)
    {
        Tlog("MyPictureCallback");
        // A null texture triggers another request for the same picture, with no limit on retries.
        if (texture == null)
        {
            LoadPicture(Util.GetPictureURL("me", 64, 64), MyPictureCallback);
            return;
        }
        userInfo.ThisUser.Photo = texture;
    }

    /// <summary>
    /// 登录信息回调
    /// </summary>
    /// <param name="result"></param>
    private void APIUserInfoCallback(FBResult result)
    {
        Tlog("API UserInfo Callback");
        if (result.Error != null)
        {
            Tlog("Api error:");
            Tlog(result.Error);
            // Let's just try again
            FB.API("/me?fields=id,name,friends.limit(100).fields(name,id)", Facebook.HttpMethod.GET, APIUserInfoCallback);
            return;
        }

        profile = Util.DeserializeJSONProfile(result.Text);
        // userInfo is replaced on each successful reply, so friend positions refer to the new,
        // empty list.
        userInfo = new LoginUserInfo(FB.UserId, Constant.Platform.FACEBOOK, profile["name"], null);

        List<object> scoreList = Util.DeserializeJSONFriends(result.Text);
        Tlog("Friend Count:" + scoreList.Count);

        if (scoreList.Count > 0)
        {
            for (int i = 0; i < scoreList.Count; i++)
            {
                userInfo.AddScoialUser(Util.GetFriend(scoreList, i)["id"], Constant.Platform.FACEBOOK, Util.GetFriend(scoreList, i)["name"], null);
                // The loop index i is passed as the friend id. It matches the position
                // AddScoialUser just appended at, because the list started empty.
                FriendPicture(Util.GetPictureURL(Util.GetFriend(scoreList, i)["id"], 64, 64), i, FrirendPictureCallback);
            }
        }
    }

    /// <summary>
    /// Works in two steps: an API request returns JSON that Util turns into the image address, then
    /// a coroutine downloads the image. On an API error the callback is never called.
    /// </summary>
    private void LoadPicture(string url, LoadPictureCallback callback)
    {
     
        FB.API(url, Facebook.HttpMethod.GET, result =>
        {
            if (result.Error != null)
            {
                Util.LogError(result.Error);
                return;
            }

            var imageUrl = Util.DeserializePictureURLString(result.Text);

            StartCoroutine(LoadPictureEnumerator(imageUrl, callback));
        });
    }

    private void FriendPicture(string url, int friendId, SetPictureCallback callback)
    {

        FB.API(url, Facebook.HttpMethod.GET, result =>
        {
            if (result.Error != null)
            {
                Util.LogError(result.Error);
                return;
            }

            var imageUrl = Util.DeserializePictureURLString(result.Text);
            StartCoroutine(SetPictureEnumerator(imageUrl, friendId, callback));
        });
    }

    private IEnumerator LoadPictureEnumerator(string url, LoadPictureCallback callback)
    {
        WWW www = new WWW(url);
        yield return www;
        callback(www.texture);
    }

    private IEnumerator SetPictureEnumerator(string url, int friendID, SetPictureCallback callback)
    {
        WWW www = new WWW(url);
        yield return www;
        callback(friendID, www.texture);
    }

    /// <summary>
    /// 头像回调
    /// </summary>
    /// <param name="friendID"></param>
    /// <param name="texture"></param>
    void FrirendPictureCallback(int friendID, Texture texture)
    {
        Tlog("FrirenPictureCallback");
        // Success is signalled only when no friend photo is null, so one failed download holds it
        // back. With zero friends this callback never runs; CheckUserInfo instead fills the gaps
        // with a default texture and signals.
        userInfo.FriendUser[friendID].Photo = texture;
        for (int i = 0; i < userInfo.FriendUser.Count; i++)
        {
            if (userInfo.FriendUser[i].Photo == null)
            {
                return;
            }
        }
        if (FacebookLoginCallback != null && !isCallback)
        {
            isCallback = true;
            FacebookLoginCallback(true);
        }
    }

    /// <summary>
    /// 确认所有玩家头像（包括好友） 是否为默认
    /// </summary>
    /// <param name="defaultTexutre"></param>
    void CheckUserInfo(Texture defaultTexutre)
    {
        for (int i = 0; i < userInfo.FriendUser.Count; i++)
        {
            if (userInfo.FriendUser[i].Photo == null)
            {
                userInfo.FriendUser[i].Photo = defaultTexutre;
            }
        }
        if (FacebookLoginCallback != null && !isCallback)
        {
            isCallback = true;
            FacebookLoginCallback(true);
        }
    }

    /// <summary>
    /// 普通登录 方式
    /// </summary>
    public void GuestLogin()
    {
    }

    /// <summary>
    /// Facebook 登录方式
    /// </summary>
    public void GetFacebookInfo(Action<bool> facebookLoginCallback)
    {
        // Skips FB.Login and goes straight to the profile query, so it relies on an existing
        // session.
        OnLoggedIn();
        FacebookLoginCallback = facebookLoginCallback;
    }

    /// <summary>
    /// Facebook 登录方式
    /// </summary>
    public void Login(Action<bool> facebookLoginCallback)
    {
        // Requests email, publishing and friend-list permissions; the result arrives in
        // LoginCallback.
        FB.Login("email,publish_actions,user_friends", LoginCallback);

        FacebookLoginCallback = facebookLoginCallback;
    }

    public void Logout()
    {
        FB.Logout();
    }

    void Tlog(string s)
    {
        // Each call adds a newline followed by s to the shared static text.
        message = message + "\n" + s;
    }
}
