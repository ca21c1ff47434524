using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Caches what the match loads from asset bundles.
/// </summary>
public static class ResourcesManager
{
    /// <summary>
    /// Animation clip of each animator state, by bundle and state name.
    /// </summary>
    public static readonly AnimatorStates animatorStatesDic = new AnimatorStates();

    public class AnimatorStates
    {
        private readonly Dictionary<AssetBundle, Dictionary<string, AnimationClip>> clips_ =
            new Dictionary<AssetBundle, Dictionary<string, AnimationClip>>();

        private readonly AnimationClip blank_ = new AnimationClip();

        /// <summary>
        /// The clip is loaded from the bundle under the state's name on first use, then kept. With
        /// no bundle loaded (no animation art) it is a blank clip.
        /// </summary>
        public AnimationClip this[AssetBundle bundle, string stateName]
        {
            get
            {
                if (bundle == null) return blank_;
                Dictionary<string, AnimationClip> states;
                if (!clips_.TryGetValue(bundle, out states))
                {
                    states = new Dictionary<string, AnimationClip>();
                    clips_.Add(bundle, states);
                }
                AnimationClip clip;
                if (!states.TryGetValue(stateName, out clip))
                {
                    clip = bundle.LoadAsset<AnimationClip>(stateName);
                    states.Add(stateName, clip);
                }
                return clip;
            }
        }
    }
}
