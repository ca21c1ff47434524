// 世界频道模型类
public class ChatTabWorld : ChatTabChannelBase
{
    public ChatTabWorld()
    {
        channel = ChatChannel.Wolrd;
    }

    /// <summary>
    /// Reads GM.current.im.worldChannelChats; ChatTabSmallWorld also uses ChatChannel.Wolrd but
    /// reads sWorldChannelChats instead.
    /// </summary>
    public override ChatData[] getChatDatas()
    {
        return GM.current.im.worldChannelChats.toArray();
    }

    // 返回频道聊天模型实例
    public override CCChatManager<ChatData> channelDatas()
    {
        return GM.current.im.worldChannelChats;
    }
}
