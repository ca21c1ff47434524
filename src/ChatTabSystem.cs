/// <summary>
/// 系统通知聊天标签类
/// </summary>
using UnityEngine;

public class ChatTabSystem : ChatTabChannelBase
{
    public ChatTabSystem()
    {
        channel = ChatChannel.System;
    }

    /// <summary>
    /// Returns the system channel messages through toArray, while channelDatas below hands back the
    /// GM.current.im.systemChannelChats manager itself.
    /// </summary>
    public override ChatData[] getChatDatas()
    {
        return GM.current.im.systemChannelChats.toArray();
    }

    // 返回频道聊天模型实例
    public override CCChatManager<ChatData> channelDatas()
    {
        return GM.current.im.systemChannelChats;
    }
}
