using UnityEngine;

/// <summary>
/// 音频工具: facts about the game's audio clips.
/// </summary>
public static class AudioDivider
{
    /// <summary>
    /// Length in seconds of the clip at path (loaded as the game's audio loads it), 0 when there
    /// is none.
    /// </summary>
    public static float getAudioLength(string path)
    {
        AudioClip clip = CMM.current.ui.createAudio(path);
        return clip != null ? clip.length : 0f;
    }
}
