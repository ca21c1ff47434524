// Stand-in for the Unity engine (animation module): Animator. A parameter store and one current state per layer
// whose normalizedTime advances with time (a state is entered by Play, or by a float parameter over the value of
// a transition the start gives, as the art's controller would); nothing is animated, but the root moves by the
// locomotion speeds the start names (deltaPosition), as the art's walk and run clips would. Each evaluation sends
// OnAnimatorMove and OnAnimatorIK to the object's scripts, as Unity does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
    public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }
    public enum AvatarIKHint { LeftKnee = 0, RightKnee = 1, LeftElbow = 2, RightElbow = 3 }
    public enum AvatarTarget { Root = 0, Body = 1, LeftFoot = 2, RightFoot = 3, LeftHand = 4, RightHand = 5 }

    public enum HumanBodyBones
    {
        Hips = 0, LeftUpperLeg = 1, RightUpperLeg = 2, LeftLowerLeg = 3, RightLowerLeg = 4, LeftFoot = 5, RightFoot = 6,
        Spine = 7, Chest = 8, Neck = 9, Head = 10, LeftShoulder = 11, RightShoulder = 12, LeftUpperArm = 13,
        RightUpperArm = 14, LeftLowerArm = 15, RightLowerArm = 16, LeftHand = 17, RightHand = 18, LeftToes = 19,
        RightToes = 20, LeftEye = 21, RightEye = 22, Jaw = 23,
        LeftThumbProximal = 24, LeftThumbIntermediate = 25, LeftThumbDistal = 26, LeftIndexProximal = 27,
        LeftIndexIntermediate = 28, LeftIndexDistal = 29, LeftMiddleProximal = 30, LeftMiddleIntermediate = 31,
        LeftMiddleDistal = 32, LeftRingProximal = 33, LeftRingIntermediate = 34, LeftRingDistal = 35,
        LeftLittleProximal = 36, LeftLittleIntermediate = 37, LeftLittleDistal = 38, RightThumbProximal = 39,
        RightThumbIntermediate = 40, RightThumbDistal = 41, RightIndexProximal = 42, RightIndexIntermediate = 43,
        RightIndexDistal = 44, RightMiddleProximal = 45, RightMiddleIntermediate = 46, RightMiddleDistal = 47,
        RightRingProximal = 48, RightRingIntermediate = 49, RightRingDistal = 50, RightLittleProximal = 51,
        RightLittleIntermediate = 52, RightLittleDistal = 53, UpperChest = 54, LastBone = 55
    }

    public struct MatchTargetWeightMask
    {
        public MatchTargetWeightMask(Vector3 positionXYZWeight, float rotationWeight)
        {
            this.positionXYZWeight = positionXYZWeight;
            this.rotationWeight = rotationWeight;
        }

        public Vector3 positionXYZWeight { get; set; }
        public float rotationWeight { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal int fullPathHash_, shortNameHash_, tagHash_;
        internal float normalizedTime_, length_, speed_, speedMultiplier_;
        internal bool loop_;

        public int fullPathHash { get { return fullPathHash_; } }
        public int shortNameHash { get { return shortNameHash_; } }
        public int nameHash { get { return fullPathHash_; } }
        public int tagHash { get { return tagHash_; } }
        public float normalizedTime { get { return normalizedTime_; } }
        public float length { get { return length_; } }
        /// <summary>
        /// GetCurrentAnimatorStateInfo fixes speed and speedMultiplier at 1 and never sets the tag
        /// or loop flag, whatever Animator.speed and the state hold, unlike Unity, which reports
        /// the state's own values.
        /// </summary>
        public float speed { get { return speed_; } }
        public float speedMultiplier { get { return speedMultiplier_; } }
        public bool loop { get { return loop_; } }

        public bool IsName(string name)
        {
            int h = Animator.StringToHash(name);
            return h == fullPathHash_ || h == shortNameHash_;
        }

        public bool IsTag(string tag) { return Animator.StringToHash(tag) == tagHash_; }
    }

    public struct AnimatorTransitionInfo
    {
        public int fullPathHash { get { return 0; } }
        public int nameHash { get { return 0; } }
        public float normalizedTime { get { return 0f; } }
        public bool IsName(string name) { return false; }
    }

    public struct AnimatorClipInfo
    {
        internal AnimationClip clip_;
        public AnimationClip clip { get { return clip_; } }
        public float weight { get { return 1f; } }
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public int nameHash { get { return Animator.StringToHash(name); } }
        public AnimatorControllerParameterType type { get; set; }
        public float defaultFloat { get; set; }
        public int defaultInt { get; set; }
        public bool defaultBool { get; set; }
    }

    public class Animator : Behaviour
    {
        // A state with no clip to time it lasts this long.
        internal const float DefaultStateLength = 1f;

        private sealed class Layer
        {
            public string name;
            public float weight;
            public int fullPathHash, shortNameHash;
            public string stateName;
            public float normalizedTime;
            public float length = DefaultStateLength;
        }

        private readonly Dictionary<int, float> floats_ = new Dictionary<int, float>();
        private readonly Dictionary<int, int> ints_ = new Dictionary<int, int>();
        private readonly Dictionary<int, bool> bools_ = new Dictionary<int, bool>();
        private readonly List<Layer> layers_ = new List<Layer>();
        private readonly Vector3[] ikPosition_ = new Vector3[4];
        private readonly Quaternion[] ikRotation_ = new Quaternion[4];
        private readonly float[] ikPositionWeight_ = new float[4];
        private readonly float[] ikRotationWeight_ = new float[4];
        private readonly Vector3[] ikHintPosition_ = new Vector3[4];
        private readonly float[] ikHintWeight_ = new float[4];
        private bool evaluating_;

        public Animator()
        {
            layers_.Add(new Layer { name = "Base Layer", weight = 1f });
        }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Avatar avatar { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public bool fireEvents { get; set; } = true;
        public bool logWarnings { get; set; } = true;
        public bool keepAnimatorControllerStateOnDisable { get; set; }
        public bool stabilizeFeet { get; set; }
        public float feetPivotActive { get; set; }
        public bool layersAffectMassCenter { get; set; }
        public float playbackTime { get; set; }
        public float recorderStartTime { get; set; }
        public float recorderStopTime { get; set; }

        public bool isHuman { get { return avatar != null && avatar.isHuman; } }
        public bool hasRootMotion { get { return false; } }
        public bool isInitialized { get { return true; } }
        public bool hasBoundPlayables { get { return runtimeAnimatorController != null; } }
        public bool isOptimizable { get { return false; } }
        public float humanScale { get { return 1f; } }
        public float leftFeetBottomHeight { get { return 0f; } }
        public float rightFeetBottomHeight { get { return 0f; } }
        public float gravityWeight { get { return 0f; } }
        public int layerCount { get { return layers_.Count; } }
        /// <summary>
        /// Counts only the ids that have been set, and parameters is always empty, unlike Unity,
        /// where both come from the controller's declared parameters.
        /// </summary>
        public int parameterCount { get { return floats_.Count + ints_.Count + bools_.Count; } }
        public AnimatorControllerParameter[] parameters { get { return new AnimatorControllerParameter[0]; } }
        public bool isMatchingTarget { get; private set; }

        // Root motion: no clips turn anything; the root moves only by the locomotion speeds (below), else not at all.
        public Vector3 deltaPosition { get { return deltaPosition_; } }
        private Vector3 deltaPosition_;

        // The locomotion of the art's clips (EngineHost.SetAnimatorLocomotion): the float parameters that hold the
        // forward and sideways speed (per second) by which each evaluation moves the root.
        internal static int s_ForwardSpeed, s_LateralSpeed;
        internal static bool s_Locomotion;
        public Quaternion deltaRotation { get { return Quaternion.identity; } }
        /// <summary>
        /// Always zero here, even when locomotion moves deltaPosition, unlike Unity, where velocity
        /// follows the root motion.
        /// </summary>
        public Vector3 velocity { get { return Vector3.zero; } }
        public Vector3 angularVelocity { get { return Vector3.zero; } }
        public Vector3 rootPosition { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rootRotation { get { return transform.rotation; } set { transform.rotation = value; } }
        /// <summary>
        /// The setter is empty, so writing bodyPosition or bodyRotation in OnAnimatorIK moves
        /// nothing, unlike Unity.
        /// </summary>
        public Vector3 bodyPosition { get { return transform.position; } set { } }
        public Quaternion bodyRotation { get { return transform.rotation; } set { } }
        public Vector3 pivotPosition { get { return transform.position; } }
        public float pivotWeight { get { return 0.5f; } }
        public Vector3 targetPosition { get; private set; }
        public Quaternion targetRotation { get; private set; }

        // Unity's hash of a state or parameter name is the CRC-32 of its UTF-8 bytes.
        public static int StringToHash(string name)
        {
            if (name == null) return 0;
            uint crc = 0xffffffffu;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return unchecked((int)~crc);
        }

        // ---- parameters ----

        // The transitions that the art's animator controllers make on a float parameter (EngineHost.AddAnimatorTransition):
        // by parameter hash, the value it must exceed and the state then entered.
        internal static readonly Dictionary<int, KeyValuePair<float, string>> s_Transitions = new Dictionary<int, KeyValuePair<float, string>>();

        public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
        public void SetFloat(int id, float value)
        {
            floats_[id] = value;
            KeyValuePair<float, string> to;
            if (s_Transitions.TryGetValue(id, out to) && value > to.Key) Play(to.Value, 0);
        }

        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(StringToHash(name), value, dampTime, deltaTime); }

        public void SetFloat(int id, float value, float dampTime, float deltaTime)
        {
            float current = GetFloat(id);
            floats_[id] = dampTime > 0f ? Mathf.Lerp(current, value, Mathf.Clamp01(deltaTime / dampTime)) : value;
        }

        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { float v; return floats_.TryGetValue(id, out v) ? v : 0f; }

        /// <summary>
        /// Any id is stored without a warning, even if the controller has no such parameter, unlike
        /// Unity, which logs one when logWarnings is set.
        /// </summary>
        public void SetInteger(string name, int value) { ints_[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { ints_[id] = value; }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public int GetInteger(int id) { int v; return ints_.TryGetValue(id, out v) ? v : 0; }

        public void SetBool(string name, bool value) { bools_[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { bools_[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { bool v; return bools_.TryGetValue(id, out v) && v; }

        /// <summary>
        /// Kept as a bool that stays true until ResetTrigger: no transition consumes it, unlike
        /// Unity.
        /// </summary>
        public void SetTrigger(string name) { bools_[StringToHash(name)] = true; }
        public void SetTrigger(int id) { bools_[id] = true; }
        public void ResetTrigger(string name) { bools_[StringToHash(name)] = false; }
        public void ResetTrigger(int id) { bools_[id] = false; }

        public bool IsParameterControlledByCurve(string name) { return false; }
        public bool IsParameterControlledByCurve(int id) { return false; }
        /// <summary>
        /// Because parameters is always empty, every index throws IndexOutOfRangeException.
        /// </summary>
        public AnimatorControllerParameter GetParameter(int index) { return parameters[index]; }

        // ---- layers ----

        private Layer LayerAt(int index)
        {
            // A negative layer means layer 0, and an index past the end adds layers of weight 0,
            // so layerCount grows, while Unity never adds layers and plays a layer -1 request on
            // the first layer holding the state.
            if (index < 0) index = 0;
            while (layers_.Count <= index) layers_.Add(new Layer { name = "Layer " + layers_.Count, weight = 0f });
            return layers_[index];
        }

        public float GetLayerWeight(int layerIndex) { return LayerAt(layerIndex).weight; }
        public void SetLayerWeight(int layerIndex, float weight) { LayerAt(layerIndex).weight = weight; }
        public string GetLayerName(int layerIndex) { return LayerAt(layerIndex).name; }

        public int GetLayerIndex(string layerName)
        {
            for (int i = 0; i < layers_.Count; i++) if (layers_[i].name == layerName) return i;
            return -1;
        }

        // ---- states ----

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            // Any name is accepted as a state, unlike Unity, which warns and keeps the current
            // state when the controller has no such state.
            Layer l = LayerAt(layer);
            string shortName = stateName == null ? "" : stateName.Substring(stateName.LastIndexOf('.') + 1);
            string full = stateName != null && stateName.Contains(".") ? stateName : l.name + "." + shortName;
            Enter(l, shortName, StringToHash(full), StringToHash(shortName), normalizedTime);
        }

        public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
        public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            Layer l = LayerAt(layer);
            if (stateNameHash == 0) { Enter(l, l.stateName, l.fullPathHash, l.shortNameHash, normalizedTime); return; }
            Enter(l, null, stateNameHash, stateNameHash, normalizedTime);
        }

        public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = float.NegativeInfinity)
        {
            // Seconds become normalized time over a fixed one-second length whatever the clip's
            // length; Unity uses the state's own length.
            Play(stateName, layer, float.IsNegativeInfinity(fixedTime) ? fixedTime : fixedTime / DefaultStateLength);
        }

        /// <summary>
        /// No blending: every cross-fade jumps at once, so IsInTransition is always false and the
        /// next-state and transition info stay default.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration) { Play(stateName, -1, float.NegativeInfinity); }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) { Play(stateName, layer, float.NegativeInfinity); }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset) { Play(stateName, layer, normalizedTimeOffset); }
        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) { Play(stateHashName, layer, normalizedTimeOffset); }
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f) { PlayInFixedTime(stateName, layer, fixedTimeOffset); }
        public void CrossFadeInFixedTime(int stateHashName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f) { Play(stateHashName, layer, fixedTimeOffset / DefaultStateLength); }

        private void Enter(Layer l, string shortName, int fullHash, int shortHash, float normalizedTime)
        {
            bool same = l.fullPathHash == fullHash && l.stateName != null;
            l.stateName = shortName;
            l.fullPathHash = fullHash;
            l.shortNameHash = shortHash;
            l.length = ClipLength(shortName);
            if (!float.IsNegativeInfinity(normalizedTime)) l.normalizedTime = normalizedTime;
            else if (!same) l.normalizedTime = 0f;
        }

        private float ClipLength(string stateName)
        {
            if (stateName != null && runtimeAnimatorController != null)
                foreach (AnimationClip clip in runtimeAnimatorController.animationClips)
                    if (clip != null && clip.name == stateName && clip.length > 0f) return clip.length;
            return DefaultStateLength;
        }

        public bool HasState(int layerIndex, int stateID)
        {
            Layer l = LayerAt(layerIndex);
            return l.fullPathHash == stateID || l.shortNameHash == stateID;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Layer l = LayerAt(layerIndex);
            return new AnimatorStateInfo
            {
                fullPathHash_ = l.fullPathHash, shortNameHash_ = l.shortNameHash, normalizedTime_ = l.normalizedTime,
                length_ = l.length, speed_ = 1f, speedMultiplier_ = 1f
            };
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return default(AnimatorStateInfo); }
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) { return default(AnimatorTransitionInfo); }
        public bool IsInTransition(int layerIndex) { return false; }
        /// <summary>
        /// Always empty here, while Unity lists the clips playing in the layer.
        /// </summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
        public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
        public int GetCurrentAnimatorClipInfoCount(int layerIndex) { return 0; }

        public void Rebind()
        {
            for (int i = 0; i < layers_.Count; i++)
            {
                layers_[i].stateName = null;
                layers_[i].fullPathHash = layers_[i].shortNameHash = 0;
                layers_[i].normalizedTime = 0f;
            }
        }

        public void WriteDefaultValues() { }
        public void StartPlayback() { }
        public void StopPlayback() { }
        public void StartRecording(int frameCount) { }
        public void StopRecording() { }

        // Advances every layer by deltaTime and sends the animation callbacks.
        public void Update(float deltaTime)
        {
            if (evaluating_) return;
            float step = deltaTime * speed;
            foreach (Layer l in layers_)
                if (l.stateName != null || l.fullPathHash != 0) l.normalizedTime += step / (l.length > 0f ? l.length : DefaultStateLength);
            deltaPosition_ = s_Locomotion ? transform.rotation * new Vector3(GetFloat(s_LateralSpeed), 0f, GetFloat(s_ForwardSpeed)) * deltaTime : Vector3.zero;
            evaluating_ = true;
            try
            {
                // applyRootMotion is never read: the transform does not move by itself, while
                // Unity, with applyRootMotion set and no OnAnimatorMove handler, applies the root
                // motion to it.
                gameObject.SendMessage("OnAnimatorMove", SendMessageOptions.DontRequireReceiver);
                for (int i = 0; i < layers_.Count; i++)
                    gameObject.SendMessage("OnAnimatorIK", i, SendMessageOptions.DontRequireReceiver);
            }
            finally { evaluating_ = false; }
            // Any match ends after one update, while in Unity isMatchingTarget stays true until
            // the match reaches its target time.
            isMatchingTarget = false;
        }

        // Called by the player loop once a frame for each enabled Animator on an active object.
        internal void Tick()
        {
            // AnimatePhysics is timed like Normal here, by Time.deltaTime once a frame, while
            // Unity steps it with the physics loop.
            float dt = updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            Update(dt);
        }

        // ---- IK ----

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ikPosition_[(int)goal] = goalPosition; }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { return ikPosition_[(int)goal]; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ikPositionWeight_[(int)goal] = value; }
        public float GetIKPositionWeight(AvatarIKGoal goal) { return ikPositionWeight_[(int)goal]; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { ikRotation_[(int)goal] = goalRotation; }
        public Quaternion GetIKRotation(AvatarIKGoal goal) { return ikRotation_[(int)goal]; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { ikRotationWeight_[(int)goal] = value; }
        public float GetIKRotationWeight(AvatarIKGoal goal) { return ikRotationWeight_[(int)goal]; }
        public void SetIKHintPosition(AvatarIKHint hint, Vector3 hintPosition) { ikHintPosition_[(int)hint] = hintPosition; }
        public Vector3 GetIKHintPosition(AvatarIKHint hint) { return ikHintPosition_[(int)hint]; }
        public void SetIKHintPositionWeight(AvatarIKHint hint, float value) { ikHintWeight_[(int)hint] = value; }
        public float GetIKHintPositionWeight(AvatarIKHint hint) { return ikHintWeight_[(int)hint]; }

        public Vector3 lookAtPosition { get; private set; }
        public float lookAtWeight { get; private set; }

        public void SetLookAtPosition(Vector3 lookAtPosition) { this.lookAtPosition = lookAtPosition; }
        public void SetLookAtWeight(float weight) { lookAtWeight = weight; }
        /// <summary>
        /// Only weight is kept: bodyWeight and the other weights are dropped, and no bone turns
        /// toward the look-at position.
        /// </summary>
        public void SetLookAtWeight(float weight, float bodyWeight) { lookAtWeight = weight; }
        public void SetLookAtWeight(float weight, float bodyWeight, float headWeight) { lookAtWeight = weight; }
        public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight) { lookAtWeight = weight; }
        public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight) { lookAtWeight = weight; }

        public void SetBoneLocalRotation(HumanBodyBones humanBoneId, Quaternion rotation)
        {
            // The rotation is written at once, at any time, and on any object, while Unity applies
            // it only during an IK pass on a humanoid.
            Transform bone = GetBoneTransform(humanBoneId);
            if (bone != null) bone.localRotation = rotation;
        }

        // ---- target matching ----

        public void MatchTarget(Vector3 matchPosition, Quaternion matchRotation, AvatarTarget targetBodyPart, MatchTargetWeightMask weightMask, float startNormalizedTime)
        {
            MatchTarget(matchPosition, matchRotation, targetBodyPart, weightMask, startNormalizedTime, 1f);
        }

        public void MatchTarget(Vector3 matchPosition, Quaternion matchRotation, AvatarTarget targetBodyPart, MatchTargetWeightMask weightMask, float startNormalizedTime, float targetNormalizedTime)
        {
            // Only the target is recorded; nothing moves toward it, unlike Unity.
            targetPosition = matchPosition;
            targetRotation = matchRotation;
            isMatchingTarget = true;
        }

        public void MatchTarget(Vector3 matchPosition, Quaternion matchRotation, AvatarTarget targetBodyPart, MatchTargetWeightMask weightMask, float startNormalizedTime, float targetNormalizedTime, bool completeMatch)
        {
            MatchTarget(matchPosition, matchRotation, targetBodyPart, weightMask, startNormalizedTime, targetNormalizedTime);
        }

        public void InterruptMatchTarget() { isMatchingTarget = false; }
        public void InterruptMatchTarget(bool completeMatch) { isMatchingTarget = false; }

        public void SetTarget(AvatarTarget targetIndex, float targetNormalizedTime) { }

        // ---- bones ----

        // With no avatar data, a bone is the descendant named after it (Unity's bone name or the Biped one).
        public Transform GetBoneTransform(HumanBodyBones humanBoneId)
        {
            string unityName = humanBoneId.ToString();
            string bipedName = BipedName(humanBoneId);
            return FindDescendant(transform, unityName, bipedName);
        }

        private static Transform FindDescendant(Transform t, string a, string b)
        {
            for (int i = 0; i < t.childCount; i++)
            {
                Transform c = t.GetChild(i);
                if (c.name == a || (b != null && c.name == b)) return c;
                Transform found = FindDescendant(c, a, b);
                if (found != null) return found;
            }
            return null;
        }

        private static string BipedName(HumanBodyBones bone)
        {
            switch (bone)
            {
                case HumanBodyBones.Hips: return "Bip001 Pelvis";
                case HumanBodyBones.Spine: return "Bip001 Spine";
                case HumanBodyBones.Chest: return "Bip001 Spine1";
                case HumanBodyBones.Neck: return "Bip001 Neck";
                case HumanBodyBones.Head: return "Bip001 Head";
                case HumanBodyBones.LeftShoulder: return "Bip001 L Clavicle";
                case HumanBodyBones.RightShoulder: return "Bip001 R Clavicle";
                case HumanBodyBones.LeftUpperArm: return "Bip001 L UpperArm";
                case HumanBodyBones.RightUpperArm: return "Bip001 R UpperArm";
                case HumanBodyBones.LeftLowerArm: return "Bip001 L Forearm";
                case HumanBodyBones.RightLowerArm: return "Bip001 R Forearm";
                case HumanBodyBones.LeftHand: return "Bip001 L Hand";
                case HumanBodyBones.RightHand: return "Bip001 R Hand";
                case HumanBodyBones.LeftUpperLeg: return "Bip001 L Thigh";
                case HumanBodyBones.RightUpperLeg: return "Bip001 R Thigh";
                case HumanBodyBones.LeftLowerLeg: return "Bip001 L Calf";
                case HumanBodyBones.RightLowerLeg: return "Bip001 R Calf";
                case HumanBodyBones.LeftFoot: return "Bip001 L Foot";
                case HumanBodyBones.RightFoot: return "Bip001 R Foot";
                case HumanBodyBones.LeftToes: return "Bip001 L Toe0";
                case HumanBodyBones.RightToes: return "Bip001 R Toe0";
                default: return null;
            }
        }
    }
}
