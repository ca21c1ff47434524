
/// <summary>
/// Sends a mail with the given content to the club identified by toClubId. The exist value in the
/// response is left for the caller, and no local memory changes beyond the base sync.
/// </summary>
public class PRIVORASendMailToPalyerWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public int toClubId;

	[PRIVORAAsyncRequest]
	public string content;

	[PRIVORAAsyncResponse]
	public int exist ;

    public PRIVORASendMailToPalyerWrapper()
    {
        this.route = "game.mailHandler.sendMailToPalyer";
    }

	public override void syncToMemory ()
	{
		base.syncToMemory();
	}
}
