/*
 * Registers this component with CoreGameManager.current as its offside line on Start, unless an
 * IFix patch runs instead.
 */
using IFix;
using UnityEngine;
/// <summary>
/// 越位线1
/// </summary>
public class OffsideLine : MonoBehaviour
{
    void Start()
    {
        if (IFix.WrappersManagerImpl.IsPatched(37220))
        {
            IFix.WrappersManagerImpl.GetPatch(37220).__Gen_Wrap_2(this);
            return;
        }
        CoreGameManager.current.offsideLine = this;
    }
}
