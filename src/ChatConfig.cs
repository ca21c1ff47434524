/// <summary>
/// Holds one chat channel's display name and colors from the Data/Config/ChatConfig table;
/// getConfig loads that table once and indexes the array by position.
/// </summary>
[IFix.Patch]
public sealed class ChatConfig : CCTableEnity
{
    [CCTableCol]
    public string channelName;
    [CCTableCol]
    public string channelColor;
    [CCTableCol]
    public string textColor;
    [CCTableCol]
    public string userNickNameColor;
    [CCTableCol]
    public string timeColor;
    public static ChatConfig getConfig(int id)
    {
        if (cacheArr_ == null)
        {
            cacheArr_ = CCEntityFactory.createBySource<ChatConfig>("Data/Config/ChatConfig");
        }
        return cacheArr_[id];
    }
    static ChatConfig[] cacheArr_;
}
