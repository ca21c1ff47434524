/// <summary>
/// 比赛语音: where the match's voice clips are, as paths the game's audio (CMM.playSoundEffect)
/// loads from.
/// </summary>
public class GMVoice
{
    private static GMVoice current_;

    public static GMVoice current
    {
        get
        {
            if (current_ == null)
            {
                current_ = new GMVoice();
            }
            return current_;
        }
    }

    public readonly string audioPath = "Audio/";
}
