/// <summary>
/// Carries phoneNumber, cuid and smscode request fields for route
/// game.bindAccountDevInfoHendler.changeBindPhoneNumber.
/// </summary>
public class ChangeBinding2Wrapper:SyncToMemoryObject
{
    [CCAsyncRequest]
    public string phoneNumber;
    [CCAsyncRequest]
    public string cuid;
    [CCAsyncRequest]
    public string smscode;
	public ChangeBinding2Wrapper()
	{
		route="game.bindAccountDevInfoHendler.changeBindPhoneNumber";
	}
}
