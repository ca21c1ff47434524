/// <summary>
/// Carries phoneNumber, cuid and smscode request fields for route
/// game.bindAccountDevInfoHendler.bindPhoneNumber.
/// </summary>
public class PhoneBinding:SyncToMemoryObject
{
    [CCAsyncRequest]
    public string phoneNumber;
    [CCAsyncRequest]
    public string cuid;
    [CCAsyncRequest]
    public string smscode;
	public PhoneBinding()
	{
		route="game.bindAccountDevInfoHendler.bindPhoneNumber";
	}
}
