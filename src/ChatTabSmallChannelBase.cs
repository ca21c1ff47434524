/*
 * Base for the small chat tabs, like ChatTabChannelBase but also swapping the sprite on this
 * object's Image between selected and unselected sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatTabSmallChannelBase : CCTabButton, IChatData
{
    public ChatChannel channel = ChatChannel.Nono;
    [SerializeField]
    Sprite selectImage_;
    [SerializeField]
    Sprite unSelectImage_;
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

    /// <summary>
    /// Needs an Image component on the same GameObject; GetComponent is called again on every
    /// switch.
    /// </summary>
    public void selectImage()
    {
        GetComponent<Image>().sprite = selectImage_;
    }

    public void lastSelectImage()
    {
        GetComponent<Image>().sprite = unSelectImage_;
    }
}
