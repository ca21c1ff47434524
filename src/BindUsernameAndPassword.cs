/// <summary>
/// Carries username, cuid and password request fields and sets route to
/// game.bindAccountDevInfoHendler.bindUsernameAndPassword.
/// </summary>
public class BindUsernameAndPassword:SyncToMemoryObject
{
    [CCAsyncRequest]
    public string username;
    [CCAsyncRequest]
    public string cuid;
    [CCAsyncRequest]
    public string password;

	public BindUsernameAndPassword()
	{
		route="game.bindAccountDevInfoHendler.bindUsernameAndPassword";
	}
}
