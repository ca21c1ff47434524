/*
 * Start and Update contain no logic of their own; each only delegates to an IFix patch when one
 * exists for its ID.
 */
using IFix;
using UnityEngine;

public class FootballShadowController : MonoBehaviour
{
    void Start()
    {
        if (IFix.WrappersManagerImpl.IsPatched(37235))
        {
            IFix.WrappersManagerImpl.GetPatch(37235).__Gen_Wrap_2(this);
            return;
        }
    }

    void Update()
    {
        if (IFix.WrappersManagerImpl.IsPatched(37236))
        {
            IFix.WrappersManagerImpl.GetPatch(37236).__Gen_Wrap_2(this);
            return;
        }
    }
}
