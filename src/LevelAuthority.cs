using UnityEngine;

/// <summary>
/// Plain record of one level's progress. It holds no logic.
/// </summary>
public class LevelAuthority
{
    public string levelName;
    /// <summary>
    /// 该关卡是否开放，用开关
    /// </summary>
    public bool isAvailable;
    /// <summary>
    /// 该关卡获得过的星星数目
    /// </summary>
    public int levelStars;
    /// <summary>
    /// 当前关卡有几个小关卡可以玩的到
    /// </summary>
    public int availableLevels;
    /// <summary>
    /// 每隔两小时免费领取5个芒果的计时
    /// </summary>
    public System.DateTime giftTime;
}
