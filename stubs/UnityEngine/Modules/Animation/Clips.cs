// Stand-in for the Unity engine (animation module): the assets an Animator refers to (controller, clip, avatar)
// and AnimationEvent. They hold what is set on them; there is no animation data.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        private AnimationClip[] clips_ = new AnimationClip[0];

        public AnimationClip[] animationClips { get { return clips_; } internal set { clips_ = value ?? new AnimationClip[0]; } }
    }

    public class AnimationClip : Object
    {
        public AnimationClip() { }

        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public bool legacy { get; set; }
        public bool isLooping { get; set; }
        /// <summary>
        /// Tests only length here; Unity's empty reports whether the clip has any curves.
        /// </summary>
        public bool empty { get { return length <= 0f; } }
        public Bounds localBounds { get; set; }

        private AnimationEvent[] events_ = new AnimationEvent[0];
        public AnimationEvent[] events { get { return events_; } set { events_ = value ?? new AnimationEvent[0]; } }

        public void AddEvent(AnimationEvent evt)
        {
            AnimationEvent[] e = new AnimationEvent[events_.Length + 1];
            events_.CopyTo(e, 0);
            e[events_.Length] = evt;
            events_ = e;
        }
    }

    public class Avatar : Object
    {
        public bool isValid { get; internal set; }
        public bool isHuman { get; internal set; }
    }

    public class AnimationEvent
    {
        public AnimationEvent() { }

        public string stringParameter { get; set; } = "";
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
        public string functionName { get; set; } = "";
        public float time { get; set; }
        public SendMessageOptions messageOptions { get; set; }
        /// <summary>
        /// Always false here, unlike Unity, where events fired by a legacy Animation component give
        /// true.
        /// </summary>
        public bool isFiredByLegacy { get { return false; } }
        public bool isFiredByAnimator { get { return animatorStateInfo.fullPathHash != 0; } }
        public AnimatorStateInfo animatorStateInfo { get; internal set; }
        public AnimatorClipInfo animatorClipInfo { get; internal set; }
    }
}
