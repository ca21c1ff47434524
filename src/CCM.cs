/// <summary>
/// Addresses of the game's HTTP services.
/// </summary>
public static class CCM
{
    /// <summary>
    /// Base URL of the match data service, on the configured server host.
    /// </summary>
    public static string REALSERVER
    {
        get { return "http://" + CMM.current.gameConfig.serverHost; }
    }
}
