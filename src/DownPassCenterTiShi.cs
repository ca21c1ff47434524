using IFix;
using UnityEngine;

public class DownPassCenterTiShi : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (IFix.WrappersManagerImpl.IsPatched(37219))
        {
            IFix.WrappersManagerImpl.GetPatch(37219).__Gen_Wrap_2(this);
            return;
        }
        // The manager reaches the hint through this reference, so this Start must run before the
        // hint is turned on.
        CoreGameManager.current.downPassCenterTiShi = this;
    }

}
