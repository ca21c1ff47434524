/// <summary>
/// Match timing of the PRIVORA mode.
/// </summary>
public static class PRIVORAGameConfig
{
    /// <summary>
    /// Seconds the phase-change splash covers the screen, as in PRIVORACoreGameManager.displaySplash.
    /// </summary>
    public const float SPLASH_SHOW_TIME = 2f;
}
