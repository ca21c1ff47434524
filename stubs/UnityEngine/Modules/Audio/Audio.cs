// Stand-in for the Unity engine (audio module): AudioSource and AudioClip. They hold what scripts set;
// a source counts as playing for its clip's length (scaled by pitch) or until stopped. No sound is played.
using System;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
    public enum AudioDataLoadState { Unloaded = 0, Loading = 1, Loaded = 2, Failed = 3 }
    public enum AudioClipLoadType { DecompressOnLoad = 0, CompressedInMemory = 1, Streaming = 2 }

    public class AudioClip : Object
    {
        public AudioClip() { }

        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
        public bool preloadAudioData { get { return true; } }
        public bool loadInBackground { get { return false; } }
        public AudioClipLoadType loadType { get { return AudioClipLoadType.DecompressOnLoad; } }
        public AudioDataLoadState loadState { get { return AudioDataLoadState.Loaded; } }
        public bool ambisonic { get { return false; } }

        private float[] data_;

        /// <summary>
        /// The stream flag is ignored, so every clip keeps plain sample data; in Unity the flag
        /// makes a streamed clip.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip c = new AudioClip();
            c.name = name;
            c.samples = lengthSamples;
            c.channels = channels;
            c.frequency = frequency;
            return c;
        }

        public bool LoadAudioData() { return true; }
        public bool UnloadAudioData() { return true; }

        public bool GetData(float[] data, int offsetSamples)
        {
            if (data_ == null) { Array.Clear(data, 0, data.Length); return true; }
            for (int i = 0; i < data.Length; i++)
            {
                int j = offsetSamples * channels + i;
                data[i] = j < data_.Length ? data_[j] : 0f;
            }
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            if (data_ == null) data_ = new float[Math.Max(0, samples * channels)];
            for (int i = 0; i < data.Length; i++)
            {
                int j = offsetSamples * channels + i;
                if (j < data_.Length) data_[j] = data[i];
            }
            return true;
        }
    }

    public class AudioBehaviour : Behaviour
    {
    }

    public class AudioSource : AudioBehaviour
    {
        private bool playing_;
        private bool paused_;
        private float startedAt_;
        private float offset_;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;
        public float panStereo { get; set; }
        public float spatialBlend { get; set; }
        public bool spatialize { get; set; }
        public float reverbZoneMix { get; set; } = 1f;
        public bool bypassEffects { get; set; }
        public bool bypassListenerEffects { get; set; }
        public bool bypassReverbZones { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public float spread { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public bool ignoreListenerPause { get; set; }

        private static float Now { get { return Time.realtimeSinceStartup; } }

        // Seconds into the clip.
        public float time
        {
            get
            {
                if (!playing_ || clip == null) return offset_;
                float t = offset_ + (paused_ ? 0f : (Now - startedAt_) * Mathf.Abs(pitch));
                float len = clip.length;
                if (len <= 0f) return 0f;
                return loop ? t % len : Mathf.Min(t, len);
            }
            set
            {
                offset_ = Mathf.Max(0f, value);
                startedAt_ = Now;
            }
        }

        public int timeSamples
        {
            get { return clip != null ? (int)(time * clip.frequency) : 0; }
            set { time = clip != null && clip.frequency > 0 ? (float)value / clip.frequency : 0f; }
        }

        public bool isPlaying
        {
            get
            {
                if (!playing_ || paused_ || clip == null) return false;
                if (loop) return clip.length > 0f;
                bool more = offset_ + (Now - startedAt_) * Mathf.Abs(pitch) < clip.length;
                if (!more) { playing_ = false; offset_ = 0f; }
                return more;
            }
        }

        public bool isVirtual { get { return false; } }

        public void Play()
        {
            playing_ = true;
            paused_ = false;
            offset_ = 0f;
            startedAt_ = Now;
        }

        /// <summary>
        /// The delay is ignored and playback starts at once; Unity first waits that many samples.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); offset_ = -delay; }
        /// <summary>
        /// The scheduled time is ignored and play begins now, unlike Unity, which starts at that
        /// DSP time.
        /// </summary>
        public void PlayScheduled(double time) { Play(); }

        public void Stop()
        {
            playing_ = false;
            paused_ = false;
            offset_ = 0f;
        }

        public void Pause()
        {
            if (!playing_ || paused_) return;
            offset_ = time;
            paused_ = true;
        }

        public void UnPause()
        {
            if (!paused_) return;
            paused_ = false;
            startedAt_ = Now;
        }

        /// <summary>
        /// Does nothing here; Unity plays the clip once over whatever the source is already
        /// playing.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        /// <summary>
        /// No-op here; Unity spawns a temporary object with an AudioSource at the position to play
        /// the clip.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }

        /// <summary>
        /// Always zeros here; Unity fills the buffer from the source's current output.
        /// </summary>
        public void GetOutputData(float[] samples, int channel) { Array.Clear(samples, 0, samples.Length); }
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window) { Array.Clear(samples, 0, samples.Length); }
    }

    public enum FFTWindow { Rectangular = 0, Triangle = 1, Hamming = 2, Hanning = 3, Blackman = 4, BlackmanHarris = 5 }
}
