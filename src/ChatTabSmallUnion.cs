/// <summary>
/// Small tab for the union channel, reading GM.current.im.sUnionChannelChats, a separate list from
/// the one ChatTabUnion reads.
/// </summary>
public class ChatTabSmallUnion : ChatTabSmallChannelBase
{
    public ChatTabSmallUnion()
    {
        channel = ChatChannel.Union;
    }

    public override ChatData[] getChatDatas()
    {
        return GM.current.im.sUnionChannelChats.toArray();
    }

    // 返回频道聊天模型实例
    public override CCChatManager<ChatData> channelDatas()
    {
        return GM.current.im.sUnionChannelChats;
    }
}
