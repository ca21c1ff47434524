using System;
/// <summary>
/// Game-wide settings loaded from the server, such as match half durations, camera limits and
/// third-party keys.
/// </summary>
[Serializable]
public class ConfigData : CCAsyncNetEntity
{
    /// <summary>
    /// 上半场比赛耗时
    /// </summary>
    [CCTableCol]
    public float firstHalfMatchRealTime;
    /// <summary>
    /// 下半场比赛耗时
    /// </summary>
    [CCTableCol]
    public float secondHalfMatchRealTime;

    /// <summary>
    /// 相机压缩左边界（单位：米）
    /// </summary>
    [CCTableCol]
    public float viewportLimitMin;

    /// <summary>
    /// 相机压缩上边界
    /// </summary>
    [CCTableCol]
    public float viewportLimitMax;
    /// <summary>
    /// 多少秒提示用户点击速度太慢了
    /// </summary>
    [CCTableCol]
    public float pointTime;
    /// <summary>
    /// 表情数量
    /// </summary>
    [CCTableCol]
    public int emojiCount;

    /// <summary>
    /// 庆能力数量
    /// </summary>
    [CCTableCol]
    public int celebrateCount;

    /// <summary>
    /// 热云的app的key
    /// </summary>
    [CCTableCol]
    public string reyunAppKey;
    /// <summary>
    /// 呀呀appkey
    /// </summary>
    [CCTableCol]
    public int yayaAppKey;
    /// <summary>
    /// Test-mode flag paired with yayaAppKey.
    /// </summary>
    [CCTableCol]
    public bool yayaIsTest;
    /// <summary>
    /// Account and payment type strings sent with login and purchase setup.
    /// </summary>
    [CCTableCol]
    public string accountType;
    [CCTableCol]
    public string payType;
    /// <summary>
    /// TalkingData的AppId
    /// </summary>
    [CCTableCol]
    public string talkingDataAppId;

    /// <summary>
    /// Official QQ contact shown to players.
    /// </summary>
    [CCTableCol]
    public string officialQQ;
}
