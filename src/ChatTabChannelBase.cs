/*
 * Base for the chat tabs: holds the tab's channel and content RectTransform, while both data
 * methods return null here unless a subclass overrides them.
 */
using UnityEngine;

public class ChatTabChannelBase : CCTabButton, IChatData
{
    public ChatChannel channel = ChatChannel.Nono;
    [SerializeField]
    RectTransform currentContentTrans_;

    public virtual ChatData[] getChatDatas()
    {
        return null;
    }

    // 返回频道聊天模型实例
    public virtual CCChatManager<ChatData> channelDatas()
    {
        return null;
    }

    public RectTransform getCurrentRectTransform()
    {
        return currentContentTrans_;
    }
}
