/// <summary>
/// Chat tab for the big horn channel; it sets the channel in its constructor and reads messages
/// from GM.current.im.bigHornChannelChats.
/// </summary>
public class ChatTabBigHorn : ChatTabChannelBase
{
    public ChatTabBigHorn()
    {
        channel = ChatChannel.BigHorn;
    }

    public override ChatData[] getChatDatas()
    {
        return GM.current.im.bigHornChannelChats.toArray();
    }

    // 返回频道聊天模型实例
    public override CCChatManager<ChatData> channelDatas()
    {
        return GM.current.im.bigHornChannelChats;
    }
}
