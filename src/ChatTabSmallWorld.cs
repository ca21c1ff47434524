/// <summary>
/// Small tab for the world channel, reading GM.current.im.sWorldChannelChats rather than the
/// worldChannelChats list that ChatTabWorld reads.
/// </summary>
public class ChatTabSmallWorld : ChatTabSmallChannelBase
{
    public ChatTabSmallWorld()
    {
        channel = ChatChannel.Wolrd;
    }

    public override ChatData[] getChatDatas()
    {
        return GM.current.im.sWorldChannelChats.toArray();
    }

    // 返回频道聊天模型实例
    public override CCChatManager<ChatData> channelDatas()
    {
        return GM.current.im.sWorldChannelChats;
    }
}
