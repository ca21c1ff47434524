/// <summary>
/// Starts a tactician challenge for cupMatch and, on sync, copies the returned club, lineup and
/// cards into the player club.
/// </summary>
public class TacticianChallengeWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
	public TacticianClub tacticianClub;
	[CCAsyncResponse]
	public TacticianTeam tacticianLineup;
	[CCAsyncResponse]
	public Card[] tacticianCards;
	[CCAsyncRequest]
	public int cupMatch = -99;

	public TacticianChallengeWrapper()
	{
		this.route = "game.tacticianHandler.tacticianChallenge";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
        // Each field is copied only when present, so a partial reply overwrites just what it
        // carries and keeps the rest of the stored challenge data.
        if (tacticianClub != null)
        {
            GM.current.playerClub.tacticianClub = tacticianClub;
        }

        if (tacticianLineup != null)
		{
			GM.current.playerClub.tacticianLineup = tacticianLineup;
		}

        if (tacticianCards != null)
		{
			GM.current.playerClub.tacticianCards = tacticianCards;
		}
    }
}
