/*
 * Private chat tab: sets ChatChannel.Private and hands out GM.current.im.P2PChannelChats, either
 * through toArray or as the manager itself.
 */
using UnityEngine;
using UnityEngine.UI;

// 点对点聊天模板类
public class ChatTabP2P : ChatTabChannelBase
{
    public ChatTabP2P()
    {
        channel = ChatChannel.Private;
    }

    public override ChatData[] getChatDatas()
    {
        return GM.current.im.P2PChannelChats.toArray();
    }

    // 返回频道聊天模型实例
    public override CCChatManager<ChatData> channelDatas()
    {
        return GM.current.im.P2PChannelChats;
    }
}
