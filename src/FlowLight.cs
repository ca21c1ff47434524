/*
 * Sweeps a highlight across child skinned meshes by animating the _AnisoOffset shader float. The
 * sweep runs only after setEnable(true); until then, and after setEnable(false), the value stays
 * at 1.
 */
using UnityEngine;

public class FlowLight: MonoBehaviour
{
    [SerializeField][Range(0.5f, 5f)]
    float f = 2.3f;
    bool enable_ = false;

    SkinnedMeshRenderer[] smrs_;
    void Start ()
    {
        smrs_ = GetComponentsInChildren<SkinnedMeshRenderer>();
        setFX(1f);
    }

    public void setEnable(bool enable)
    {
        // Enabling restarts the sweep from 0. Disabling puts the value back to 1.
        enable_ = enable;
        if(enable_)
        {
            t = 0;
        }
        else
        {
            setFX(1f); 
        }
        
    }

    /// <summary>
    /// Writes the value to the first material. Meshes with more than one material also get it on
    /// the second and fifth.
    /// </summary>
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
        if(!enable_)
        {
            return;
        }
        // t rises at f units per second and jumps to -1 once it passes 1. With f = 2.3, one cycle
        // takes about 0.87 seconds.
        t += Time.deltaTime * f;
        if (t > 1f)
        {
            t = -1f;
        }
        setFX(t);
    }
}
