/// <summary>
/// Persisted match settings: integer flags for auto play and camera switching.
/// </summary>
public class PRIVORAMatchDiskData : PRIVORADiskDataBase
{
    [PRIVORAAsyncResponse]
    public int flagOfAutoPlay = 2;
    /// <summary>
    /// 是否开启切换镜头功能
    /// </summary>
    [PRIVORAAsyncResponse]
    public int flagOfSwitchCameras = 1;
}
