/// <summary>
/// Full-size union channel tab reading GM.current.im.unionChannelChats; it shares ChatChannel.Union
/// with ChatTabSmallUnion.
/// </summary>
public class ChatTabUnion : ChatTabChannelBase
{
    public ChatTabUnion()
    {
        channel = ChatChannel.Union;
    }

    public override ChatData[] getChatDatas()
    {
        return GM.current.im.unionChannelChats.toArray();
    }

    // 返回频道聊天模型实例
    public override CCChatManager<ChatData> channelDatas()
    {
        return GM.current.im.unionChannelChats;
    }
}
