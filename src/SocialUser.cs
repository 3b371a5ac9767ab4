using UnityEngine;

public class SocialUser
{
    private string _Id;
    private string _Name;
    private Constant.Platform _Platform;
    private Texture _Photo;
    private string _DeviceId;

    /// <summary>
    /// Photo may be null and is the only field that can change after construction.
    /// </summary>
    public SocialUser(string _id, Constant.Platform _platform, string _name, Texture _photo) { _Id = _id; _Platform = _platform; _Name = _name; _Photo = _photo; }

    /// <summary>
    /// 设备号 - 电脑设备指纹
    /// </summary>
    public string DeviceId { get { if (_DeviceId == null) { _DeviceId = SystemInfo.deviceUniqueIdentifier; } return _DeviceId; } }

    /// <summary>
    /// 玩家ID - KII 无
    /// </summary>
    public string Id { get { return _Id; } }

    /// <summary>
    /// 平台 - KII 无
    /// </summary>
    public Constant.Platform Platform { get { return _Platform; } }

    /// <summary>
    /// 名稱
    /// </summary>
    public string Name { get { return _Name; } }

    /// <summary>
    /// 圖片
    /// </summary>
    public Texture Photo { get { return _Photo; } set { _Photo = value; } }
}
