/// <summary>
/// Carries phoneNumber, cuid and smscode request fields for route
/// game.bindAccountDevInfoHendler.verifyPhoneNumber.
/// </summary>
public class ChangeBinding1Wrapper:SyncToMemoryObject
{
    [CCAsyncRequest]
    public string phoneNumber;
    [CCAsyncRequest]
    public string cuid;
    [CCAsyncRequest]
    public string smscode;
	public ChangeBinding1Wrapper()
	{
		route="game.bindAccountDevInfoHendler.verifyPhoneNumber";
	}
}
