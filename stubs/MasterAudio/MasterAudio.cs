// Stand-in for Master Audio (namespace DarkTonic.MasterAudio): the playlist controller's music settings, kept as values; no sound is played.
namespace DarkTonic.MasterAudio
{
    /// <summary>The music settings of the playlist. Ducking lowers the music while other sounds play.</summary>
    public class PlaylistController
    {
        public double MusicVolume { get; set; } = 1.0;
        public bool MusicDuckingEnabled { get; set; } = true;
        public float MusicDuckingFadeTime { get; set; }
        public float MusicDuckingAmount { get; set; }
        public float MusicFadeTime { get; set; }

        /// <summary>Whether ducking is on: the same setting as MusicDuckingEnabled.</summary>
        public bool MusicDucking
        {
            get { return MusicDuckingEnabled; }
        }
    }

    /// <summary>The audio manager: it holds the one playlist controller.</summary>
    public static class MasterAudio
    {
        private static readonly PlaylistController playlistController_ = new PlaylistController();

        public static PlaylistController PlaylistController
        {
            get { return playlistController_; }
        }
    }
}
