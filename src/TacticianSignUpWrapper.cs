/// <summary>
/// Signs clubId up for the tactician match of cupMatch.
/// </summary>
public class TacticianSignUpWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int clubId = -99;
    [CCAsyncRequest]
    public int cupMatch = -99;

    public TacticianSignUpWrapper()
    {
        this.route = "game.tacticianHandler.tacticianSignUp";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        // Sets isSignUpNew on every sync, whatever the reply contains.
        GM.current.playerClub.isSignUpNew = true;
    }
}
