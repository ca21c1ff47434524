// Stand-in for the Unity engine (particle module): ParticleSystem with its main and emission modules and its
// renderer. Holds what scripts set; a system counts as playing from Play for its duration plus the particles'
// lifetime (always, when it loops), measured in game time. No particles exist and nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }
    public enum ParticleSystemGradientMode { Color = 0, Gradient = 1, TwoColors = 2, TwoGradients = 3, RandomColor = 4 }
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }
    public enum ParticleSystemScalingMode { Hierarchy = 0, Local = 1, Shape = 2 }
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }
    public enum ParticleSystemStopAction { None = 0, Disable = 1, Destroy = 2, Callback = 3 }
    public enum ParticleSystemRenderMode { Billboard = 0, Stretch = 1, HorizontalBillboard = 2, VerticalBillboard = 3, Mesh = 4, None = 5 }

    public sealed class ParticleSystemRenderer : Renderer
    {
        public ParticleSystemRenderMode renderMode { get; set; }
        public float lengthScale { get; set; } = 2f;
        public float velocityScale { get; set; }
        public float cameraVelocityScale { get; set; }
        public float normalDirection { get; set; } = 1f;
        public float sortingFudge { get; set; }
        public float minParticleSize { get; set; }
        public float maxParticleSize { get; set; } = 0.5f;
        public Vector3 pivot { get; set; }
        public Mesh mesh { get; set; }
        public Material trailMaterial { get; set; }
    }

    public sealed class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant) : this() { mode = ParticleSystemCurveMode.Constant; constantMin = constantMax = constant; curveMultiplier = 1f; }
            public MinMaxCurve(float min, float max) : this() { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; curveMultiplier = 1f; }

            public ParticleSystemCurveMode mode { get; set; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }
            public float constant { get { return constantMax; } set { constantMin = constantMax = value; } }
            public float curveMultiplier { get; set; }

            /// <summary>
            /// There are no curves in this stub, so in the Curve modes time is ignored and the
            /// result is always constantMax.
            /// </summary>
            public float Evaluate(float time) { return constantMax; }
            public float Evaluate(float time, float lerpFactor) { return Mathf.Lerp(constantMin, constantMax, lerpFactor); }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color) : this() { mode = ParticleSystemGradientMode.Color; colorMin = colorMax = color; }
            public MinMaxGradient(Color min, Color max) : this() { mode = ParticleSystemGradientMode.TwoColors; colorMin = min; colorMax = max; }

            public ParticleSystemGradientMode mode { get; set; }
            public Color colorMin { get; set; }
            public Color colorMax { get; set; }
            public Color color { get { return colorMax; } set { colorMin = colorMax = value; } }

            public Color Evaluate(float time) { return colorMax; }
            public Color Evaluate(float time, float lerpFactor) { return Color.Lerp(colorMin, colorMax, lerpFactor); }

            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }

        public struct Burst
        {
            public Burst(float time, short count) : this() { this.time = time; minCount = maxCount = count; cycleCount = 1; }
            public Burst(float time, short minCount, short maxCount) : this() { this.time = time; this.minCount = minCount; this.maxCount = maxCount; cycleCount = 1; }

            public float time { get; set; }
            public short minCount { get; set; }
            public short maxCount { get; set; }
            public int cycleCount { get; set; }
            public float repeatInterval { get; set; }
        }

        // Module views write through to their system, as Unity's do.
        public struct MainModule
        {
            private readonly ParticleSystem s;
            internal MainModule(ParticleSystem system) { s = system; }

            /// <summary>
            /// Unity rejects a change of duration while the system is playing; here there is no
            /// such check.
            /// </summary>
            public float duration { get { return s.duration_; } set { s.duration_ = value; } }
            public bool loop { get { return s.loop_; } set { s.loop_ = value; } }
            public bool prewarm { get { return s.prewarm_; } set { s.prewarm_ = value; } }
            public MinMaxCurve startDelay { get { return s.startDelay_; } set { s.startDelay_ = value; } }
            public float startDelayMultiplier { get { return s.startDelay_.constant; } set { s.startDelay_.constant = value; } }
            public MinMaxCurve startLifetime { get { return s.startLifetime_; } set { s.startLifetime_ = value; } }
            public float startLifetimeMultiplier { get { return s.startLifetime_.constant; } set { s.startLifetime_.constant = value; } }
            public MinMaxCurve startSpeed { get { return s.startSpeed_; } set { s.startSpeed_ = value; } }
            public float startSpeedMultiplier { get { return s.startSpeed_.constant; } set { s.startSpeed_.constant = value; } }
            public MinMaxCurve startSize { get { return s.startSize_; } set { s.startSize_ = value; } }
            public float startSizeMultiplier { get { return s.startSize_.constant; } set { s.startSize_.constant = value; } }
            public MinMaxCurve startRotation { get { return s.startRotation_; } set { s.startRotation_ = value; } }
            public MinMaxGradient startColor { get { return s.startColor_; } set { s.startColor_ = value; } }
            public MinMaxCurve gravityModifier { get { return s.gravityModifier_; } set { s.gravityModifier_ = value; } }
            public float gravityModifierMultiplier { get { return s.gravityModifier_.constant; } set { s.gravityModifier_.constant = value; } }
            public ParticleSystemSimulationSpace simulationSpace { get { return s.simulationSpace_; } set { s.simulationSpace_ = value; } }
            /// <summary>
            /// Unlike the other members, this is stored in the module view itself rather than in
            /// the system, so a value set here is lost the next time main is read, while Unity
            /// writes it to the system.
            /// </summary>
            public Transform customSimulationSpace { get; set; }
            public float simulationSpeed { get { return s.simulationSpeed_; } set { s.simulationSpeed_ = value; } }
            public bool useUnscaledTime { get { return s.useUnscaledTime_; } set { s.useUnscaledTime_ = value; } }
            public ParticleSystemScalingMode scalingMode { get { return s.scalingMode_; } set { s.scalingMode_ = value; } }
            public bool playOnAwake { get { return s.playOnAwake_; } set { s.playOnAwake_ = value; } }
            public int maxParticles { get { return s.maxParticles_; } set { s.maxParticles_ = value; } }
            /// <summary>
            /// The action is only stored, never carried out when the system finishes, whereas Unity
            /// would disable, destroy or call back.
            /// </summary>
            public ParticleSystemStopAction stopAction { get { return s.stopAction_; } set { s.stopAction_ = value; } }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem s;
            internal EmissionModule(ParticleSystem system) { s = system; }

            public bool enabled { get { return s.emissionEnabled_; } set { s.emissionEnabled_ = value; } }
            public MinMaxCurve rateOverTime { get { return s.rateOverTime_; } set { s.rateOverTime_ = value; } }
            public float rateOverTimeMultiplier { get { return s.rateOverTime_.constant; } set { s.rateOverTime_.constant = value; } }
            public MinMaxCurve rateOverDistance { get { return s.rateOverDistance_; } set { s.rateOverDistance_ = value; } }
            public float rateOverDistanceMultiplier { get { return s.rateOverDistance_.constant; } set { s.rateOverDistance_.constant = value; } }
            public int burstCount { get { return s.bursts_.Count; } }
            public void SetBursts(Burst[] bursts) { s.bursts_.Clear(); if (bursts != null) s.bursts_.AddRange(bursts); }
            public void SetBursts(Burst[] bursts, int size) { s.bursts_.Clear(); for (int i = 0; i < size && i < bursts.Length; i++) s.bursts_.Add(bursts[i]); }
            public int GetBursts(Burst[] bursts) { int n = 0; for (; n < bursts.Length && n < s.bursts_.Count; n++) bursts[n] = s.bursts_[n]; return n; }
            public Burst GetBurst(int index) { return s.bursts_[index]; }
            public void SetBurst(int index, Burst burst) { s.bursts_[index] = burst; }
        }

        private float duration_ = 5f;
        private bool loop_ = true;
        private bool prewarm_;
        private MinMaxCurve startDelay_ = 0f;
        private MinMaxCurve startLifetime_ = 5f;
        private MinMaxCurve startSpeed_ = 5f;
        private MinMaxCurve startSize_ = 1f;
        private MinMaxCurve startRotation_ = 0f;
        private MinMaxGradient startColor_ = Color.white;
        private MinMaxCurve gravityModifier_ = 0f;
        private ParticleSystemSimulationSpace simulationSpace_;
        private float simulationSpeed_ = 1f;
        private bool useUnscaledTime_;
        private ParticleSystemScalingMode scalingMode_ = ParticleSystemScalingMode.Local;
        private bool playOnAwake_ = true;
        private int maxParticles_ = 1000;
        private ParticleSystemStopAction stopAction_;
        private bool emissionEnabled_ = true;
        private MinMaxCurve rateOverTime_ = 10f;
        private MinMaxCurve rateOverDistance_ = 0f;
        private readonly List<Burst> bursts_ = new List<Burst>();

        private bool playing_;
        private bool paused_;
        private float startedAt_;
        private float time_;

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        // The pre-5.5 properties, which the main and emission modules replaced.
        public float duration { get { return duration_; } }
        public bool loop { get { return loop_; } set { loop_ = value; } }
        public bool playOnAwake { get { return playOnAwake_; } set { playOnAwake_ = value; } }
        public float startDelay { get { return startDelay_.constant; } set { startDelay_ = value; } }
        public float startLifetime { get { return startLifetime_.constant; } set { startLifetime_ = value; } }
        public float startSpeed { get { return startSpeed_.constant; } set { startSpeed_ = value; } }
        public float startSize { get { return startSize_.constant; } set { startSize_ = value; } }
        public float startRotation { get { return startRotation_.constant; } set { startRotation_ = value; } }
        public Color startColor { get { return startColor_.color; } set { startColor_ = value; } }
        public float gravityModifier { get { return gravityModifier_.constant; } set { gravityModifier_ = value; } }
        public float playbackSpeed { get { return simulationSpeed_; } set { simulationSpeed_ = value; } }
        public int maxParticles { get { return maxParticles_; } set { maxParticles_ = value; } }
        public ParticleSystemSimulationSpace simulationSpace { get { return simulationSpace_; } set { simulationSpace_ = value; } }
        public ParticleSystemScalingMode scalingMode { get { return scalingMode_; } set { scalingMode_ = value; } }
        public bool enableEmission { get { return emissionEnabled_; } set { emissionEnabled_ = value; } }
        public float emissionRate { get { return rateOverTime_.constant; } set { rateOverTime_ = value; } }
        public uint randomSeed { get; set; }
        public bool useAutoRandomSeed { get; set; } = true;
        /// <summary>
        /// Always 0, since no particles exist here, where Unity counts the live particles.
        /// </summary>
        public int particleCount { get { return 0; } }

        private float Now { get { return useUnscaledTime_ ? Time.unscaledTime : Time.time; } }

        // Seconds into the current cycle.
        public float time
        {
            get
            {
                float t = Elapsed;
                return loop_ && duration_ > 0f ? t % duration_ : Mathf.Min(t, duration_);
            }
            set { time_ = value; startedAt_ = Now; }
        }

        private float Elapsed { get { return time_ + (playing_ && !paused_ ? (Now - startedAt_) * simulationSpeed_ : 0f); } }

        public bool isPlaying { get { return playing_ && !paused_ && IsAlive(false); } }
        public bool isEmitting { get { return isPlaying && emissionEnabled_ && (loop_ || Elapsed < duration_); } }
        public bool isStopped { get { return !playing_ && !paused_; } }
        public bool isPaused { get { return paused_; } }

        public bool IsAlive() { return IsAlive(true); }

        public bool IsAlive(bool withChildren)
        {
            if (playing_ && (loop_ || Elapsed < startDelay_.constantMax + duration_ + startLifetime_.constantMax)) return true;
            if (withChildren) foreach (ParticleSystem c in Children()) if (c.IsAlive(false)) return true;
            return false;
        }

        private IEnumerable<ParticleSystem> Children()
        {
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) yield return p;
        }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            // Prewarm is ignored, so a restart always begins at time 0, where Unity starts a
            // prewarmed looping system as if it had already run one cycle.
            if (paused_) { paused_ = false; startedAt_ = Now; }
            else if (!playing_ || !IsAlive(false)) { playing_ = true; time_ = 0f; startedAt_ = Now; }
            if (withChildren) foreach (ParticleSystem c in Children()) c.Play(false);
        }

        public void Stop() { Stop(true, ParticleSystemStopBehavior.StopEmitting); }
        public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }

        /// <summary>
        /// stopBehavior is ignored: the system counts as dead at once, while Unity's StopEmitting
        /// keeps particles alive for the rest of their lifetime, with IsAlive still true.
        /// </summary>
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            playing_ = false;
            paused_ = false;
            time_ = 0f;
            if (withChildren) foreach (ParticleSystem c in Children()) c.Stop(false, stopBehavior);
        }

        public void Pause() { Pause(true); }

        public void Pause(bool withChildren)
        {
            if (playing_ && !paused_) { time_ = Elapsed; paused_ = true; }
            if (withChildren) foreach (ParticleSystem c in Children()) c.Pause(false);
        }

        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { if (withChildren) foreach (ParticleSystem c in Children()) c.Clear(false); }

        /// <summary>
        /// Nothing is emitted here, unlike Unity.
        /// </summary>
        public void Emit(int count) { }

        // Moves the system to t seconds (from the start when restart is set) and leaves it paused, as Unity does.
        public void Simulate(float t) { Simulate(t, true, true, true); }
        public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true, true); }
        public void Simulate(float t, bool withChildren, bool restart) { Simulate(t, withChildren, restart, true); }

        public void Simulate(float t, bool withChildren, bool restart, bool fixedTimeStep)
        {
            time_ = (restart ? 0f : Elapsed) + t;
            playing_ = true;
            paused_ = true;
            if (withChildren) foreach (ParticleSystem c in Children()) c.Simulate(t, false, restart, fixedTimeStep);
        }
    }
}
