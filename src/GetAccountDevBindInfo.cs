/// <summary>
/// Carries a cuid request on route game.bindAccountDevInfoHendler.getAccountDevBindInfo, with bind
/// flags defaulting to -99. After the base sync, it copies phoneNumber to the player club only when
/// phoneNumber differs from string.Empty.
/// </summary>
public class GetAccountDevBindInfo:SyncToMemoryObject
{
    [CCAsyncRequest]
    public string cuid;

    [CCAsyncResponse]
    public int isBindUsername = -99;
    [CCAsyncResponse]
    public int isBindPhone = -99;
    [CCAsyncResponse]
    public string phoneNumber = string.Empty;

	public GetAccountDevBindInfo()
	{
		route="game.bindAccountDevInfoHendler.getAccountDevBindInfo";
	}

    public override void syncToMemory()
    {
		base.syncToMemory();
        if(this.phoneNumber != string.Empty)
        {
            GM.current.playerClub.phoneNumber = this.phoneNumber;
        }
    }
}
