/// <summary>
/// Chat tab for the news flash channel, reading its messages and chat manager from
/// GM.current.im.flashChannelChats.
/// </summary>
public class ChatTabFlash : ChatTabChannelBase
{
    public ChatTabFlash()
    {
        channel = ChatChannel.NewsFlash;
    }

    public override ChatData[] getChatDatas()
    {
        return GM.current.im.flashChannelChats.toArray();
    }

    // 返回频道聊天模型实例
    public override CCChatManager<ChatData> channelDatas()
    {
        return GM.current.im.flashChannelChats;
    }
}
