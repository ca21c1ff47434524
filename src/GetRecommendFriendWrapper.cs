/// <summary>
/// Reads the clubs recommended as new friends.
/// </summary>
public class GetRecommendFriendWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public AsyncFriend[] recommendfriends;

    public GetRecommendFriendWrapper()
    {
        this.route = "game.friendHandler.getRecommendFriend";
    }
}
