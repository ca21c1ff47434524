/// <summary>
/// Plays a named sound effect of the match through the game's own sound effect channel; the sound
/// is the clip of that name under Audio/.
/// </summary>
public static class PRIVORAAudioManager
{
    public static void PlayAudio(string audioName)
    {
        CMM.current.playSoundEffect("Audio/" + audioName);
    }
}
