/*
 * Single configuration row holding the real-time lengths of both match halves, viewport limits,
 * pointTime, and emoji and celebration counts. It also holds app keys, account and pay type
 * strings, and contact values for outside services.
 */
using System;
using UnityEngine;
using LitJson;

/// <summary>
/// 系统配置
/// </summary>
[Serializable]
public class PRIVORAConfigData : PRIVORATableEnity{

    [PRIVORATableCol]
    public float firstHalfMatchRealTime;

    [PRIVORATableCol]
    public float secondHalfMatchRealTime;

    [PRIVORATableCol]
    public float viewportLimitMin;

    [PRIVORATableCol]
    public float viewportLimitMax;

    [PRIVORATableCol]
    public float pointTime;

    [PRIVORATableCol]
    public int emojiCount;

    [PRIVORATableCol]
    public int celebrateCount;

    /// <summary>
    /// Keys and ids for outside services, stored as plain table strings, ints and a bool.
    /// </summary>
    [PRIVORATableCol]
    public string reyunAppKey;

    [PRIVORATableCol]
    public int yayaAppKey;

    [PRIVORATableCol]
    public bool yayaIsTest;

    [PRIVORATableCol]
    public string accountType;

    [PRIVORATableCol]
    public string payType;

    [PRIVORATableCol]
    public string talkingDataAppId;

    [PRIVORATableCol]
    public string officialQQ;
}
