/// <summary>
/// Static entry points for app-id setup, role details, logout and a piracy check; each returns
/// immediately, doing nothing.
/// </summary>
public static class RiskPercetionSingle
{
    static private bool isInitialized = false;

    static public void InitWithAppId(string appID)
    {
    }

    static public void SetRoleInfoUserId(string userId, string userName, string userAccount, string userServer, string gameJson)
    {
    }

    static public void LogOut()
    {
    }

    static public void CheckPirate()
    {
    }
}
