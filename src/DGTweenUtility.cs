/// <summary>
/// DOTween helpers by tween id.
/// </summary>
public static class DGTweenUtility
{
    /// <summary>
    /// Stops the tweens started under id. The DOTween stand-in gives its tweens no id, so no tween
    /// carries one and there is none to stop.
    /// </summary>
    public static void Kill(int id)
    {
    }
}
