/*
 * Serializable table row holding four integer chat limit settings, each read as a table column.
 */
using System;
/// <summary>
/// 聊天限制规则
/// </summary>
[Serializable]
public class ChatLimitConfig : CCTableEnity
{
    [CCTableCol]
    public int initReceive;
    [CCTableCol]
    public int unSideSave;
    [CCTableCol]
    public int reveryAddNumLimit;
    /// <summary>
    /// 领取消息条数
    /// </summary>
    [CCTableCol]
    public int receiveNumber;

}
