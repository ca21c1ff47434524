/// <summary>
/// 音效播放 (XK.getXKAudio): plays a clip on the game's sound-effect channel (CMM).
/// </summary>
public class XKAudio
{
    /// <summary>
    /// loop: the clip repeats; restart: a clip already playing on the channel is started again;
    /// keep: the channel's volume is left as it is instead of full.
    /// </summary>
    public void playAudio(string path, bool loop, bool restart, bool keep)
    {
        if (!keep)
        {
            CMM.current.soundEffect.volume = 1f;
        }
        if (restart)
        {
            CMM.current.soundEffect.Stop();
        }
        CMM.current.soundEffect.loop = loop;
        CMM.current.playSoundEffect(path);
    }
}
