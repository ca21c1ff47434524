/// <summary>
/// Deletes every read system mail of the player's club.
/// </summary>
public class DeleteReadedMailsByClubIdWrapper : SyncToMemoryObject
{
    public DeleteReadedMailsByClubIdWrapper()
    {
        this.route = "game.mailHandler.deleteReadedMailsByClubId";
    }
}
