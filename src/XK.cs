/// <summary>
/// 工具入口: the shared audio player.
/// </summary>
public static class XK
{
    private static XKAudio audio_;

    public static XKAudio getXKAudio()
    {
        if (audio_ == null)
        {
            audio_ = new XKAudio();
        }
        return audio_;
    }
}
