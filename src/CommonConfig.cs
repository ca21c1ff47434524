/// <summary>
/// 通用参数: settings shared by the match AIs.
/// </summary>
public class CommonConfig
{
    /// <summary>
    /// Factor on a baller's top speed while dribbling in the centre-pass drill.
    /// </summary>
    public float PlayVelociter = 1f;
}
