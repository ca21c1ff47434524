/*
 * Start and Update have no body of their own; each only hands control to an IFix patch when one is
 * registered for its ID, and otherwise does nothing.
 */
using IFix;
using UnityEngine;

public class BallerShadowController : MonoBehaviour
{
    void Start()
    {
        if (IFix.WrappersManagerImpl.IsPatched(37222))
        {
            IFix.WrappersManagerImpl.GetPatch(37222).__Gen_Wrap_2(this);
            return;
        }
    }

    void Update()
    {
        if (IFix.WrappersManagerImpl.IsPatched(37223))
        {
            IFix.WrappersManagerImpl.GetPatch(37223).__Gen_Wrap_2(this);
            return;
        }
    }
}
