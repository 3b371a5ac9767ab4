using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 使用者登录信息
/// </summary>
public class LoginUserInfo
{
    //使用者信息
    private SocialUser _thisUser;

    //朋友列表
    private List<SocialUser> _friendUser;

    /// <summary>
    /// 初始化输入 ID、平台 名字（匿名用 DeviceId） 头像(可选)
    /// </summary>
    public LoginUserInfo(string _id, Constant.Platform _platform, string _name, Texture _photo)
    {
        _thisUser = new SocialUser(_id, _platform, _name, _photo);
        _friendUser = new List<SocialUser>();
    }

    /// <summary>
    /// 玩家本身信息
    /// </summary>
    public SocialUser ThisUser { get { return _thisUser; } }

    /// <summary>
    /// 朋友信息列表
    /// </summary>
    public List<SocialUser> FriendUser { get { return _friendUser; } }


    /// <summary>
    /// 添加 玩家信息 (设备号，名字，头像)
    /// </summary>
    public void AddScoialUser(string _id, Constant.Platform _platform, string _name, Texture _photo)
    {
        // There is no duplicate check, so adding an id again creates a second entry.
        _friendUser.Add(new SocialUser(_id, _platform, _name, _photo));
    }

    /// <summary>
    /// 通过ID移除用户
    /// </summary>
    /// <param name="_id"></param>
    public void RemoveScoialUser(string _id)
    {
        for (int i = 0; i < _friendUser.Count; i++)
        {
            if (_friendUser[i].Id == _id)
            {
                _friendUser.Remove(_friendUser[i]);
                return;
            }
        }
        Debug.Log("Not found user by id:" + _id);
    }
}
