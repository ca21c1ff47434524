/// <summary>
/// 镜头参数: timings of the match's special cameras.
/// </summary>
public class CameraConfig
{
    /// <summary>
    /// Seconds (real time) the corner-kick camera stays before the normal view comes back.
    /// </summary>
    public float cornerCameraTime = 8f;
}
