/*
 * Sweeps a highlight by animating the _AnisoOffset shader value on every child skinned mesh
 * renderer. While enabled, Update raises t by deltaTime times f and wraps it from above 1 back to
 * -1; disabling sets the offset back to 1. setFX reads smrs_, so Start must have run first.
 */
using UnityEngine;

public class PRIVORAFlowLight : MonoBehaviour
{
    bool enable_ = false;

    SkinnedMeshRenderer[] smrs_;

    [Range(0.5f, 5f)]
    [SerializeField]
    float f = 2.3f;

    void Start()
    {
        smrs_ = GetComponentsInChildren<SkinnedMeshRenderer>();
        setFX(1);
    }
    public void setEnable(bool enable)
    {
        enable_ = enable;
        if (enable_)
        {
            t = 0;
        }
        else
        {
            setFX(1);
        }
    }

    void setFX(float d)
    {
        for (int i = 0; i < smrs_.Length; i++)
        {
            SkinnedMeshRenderer smr = smrs_[i];
            smr.materials[0].SetFloat("_AnisoOffset", d);
            if (smr.materials.Length > 1)
            {
                smr.materials[1].SetFloat("_AnisoOffset", d);
                smr.materials[4].SetFloat("_AnisoOffset", d);
            }
        }
    }

    float t = 0;
    void Update()
    {
        if (!enable_)
            return;

        // With f = 2.3 at 60 frames per second, t rises about 0.038 per frame and reaches 1 from 0
        // in roughly 26 frames.
        t += CMM.current.deltaTime * f;
        if (t > 1)
            t = -1;

        setFX(t);
    }
}
