using UnityEngine;

/// <summary>
/// Plays skill sounds once through the game's skill sound channel, as the skill AIs do with
/// Audio/skillAudio/. The game's sound is not placed in the scene, so the position is not used.
/// </summary>
public static class PRIVORAAudioPlayer
{
    public static void playAudioOneShot(string audioName, Vector3 position)
    {
        CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + audioName);
    }
}
