/// <summary>
/// Chat tab for the league match channel; both data methods read
/// GM.current.im.leagueMatchChannelChats, one of them through toArray.
/// </summary>
public class ChatTabLeagueMatch : ChatTabChannelBase
{
    public ChatTabLeagueMatch()
    {
        channel = ChatChannel.LeagueMatch;
    }

    public override ChatData[] getChatDatas()
    {
        return GM.current.im.leagueMatchChannelChats.toArray();
    }

    // 返回频道聊天模型实例
    public override CCChatManager<ChatData> channelDatas()
    {
        return GM.current.im.leagueMatchChannelChats;
    }
}
