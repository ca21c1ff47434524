/// <summary>
/// Levels up the fetter cardFetterId of cardId with the item itemType/itemId; isAll 1 uses all that
/// is held.
/// </summary>
public class CardFetterLevelUpWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int cardId;
    [CCAsyncRequest]
    public int cardFetterId;
    [CCAsyncRequest]
    public ClassType itemType;
    [CCAsyncRequest]
    public int itemId;
    [CCAsyncRequest]
    public int isAll;

    public CardFetterLevelUpWrapper()
    {
        this.route = "game.fetterCardHandler.levelUp";
    }
}
