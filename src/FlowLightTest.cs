/*
 * Runs the same _AnisoOffset sweep as FlowLight, but it starts at once and cannot be turned off.
 */
using UnityEngine;

public class FlowLightTest: MonoBehaviour
{
    [SerializeField][Range(0.5f, 5f)]
    float f = 2.3f;
    SkinnedMeshRenderer[] smrs_;
    void Start ()
    {
        smrs_ = GetComponentsInChildren<SkinnedMeshRenderer>();
        setFX(1);
    }

    void setFX(float d)
    {
        for(int i=0;i<smrs_.Length; i++)
        {
            var smr = smrs_[i];
            smr.materials[0].SetFloat("_AnisoOffset", d);
            
            if(smr.materials.Length > 1)
            {
                smr.materials[1].SetFloat("_AnisoOffset", d);
                smr.materials[4].SetFloat("_AnisoOffset", d);
            }
        }
    }
    
	float t = 0f;
    void Update ()
    {   
        // t cycles from -1 up to just over 1 at f units per second, restarting each time it passes
        // 1.
        t += Time.deltaTime * f;
        if (t > 1)
            t = -1;
        setFX(t);
    }
}
