/*
 * Queues a 0.6-second delay and then a callback on its own transform that immediately destroys
 * this game object.
 */
using UnityEngine;
using IFix;
using IFix.Core;

public class PRIVORAArmorComFX : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        TransformExtend.runActions(transform, new CCDelayTime(0.6f), new CCCallFunc(end));
    }

    void end()
    {
        DestroyImmediate(gameObject);
    }
}
