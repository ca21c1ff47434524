/*
 * Registers this component with CoreGameManager.current as its offsideLineMinusX line on Start,
 * unless an IFix patch runs instead.
 */
using IFix;
using UnityEngine;
/// <summary>
/// 越位线2
/// </summary>
public class OffsideLineMinusX : MonoBehaviour
{
    void Start()
    {
        if (IFix.WrappersManagerImpl.IsPatched(37221))
        {
            IFix.WrappersManagerImpl.GetPatch(37221).__Gen_Wrap_2(this);
            return;
        }
        CoreGameManager.current.offsideLineMinusX = this;
    }
}
