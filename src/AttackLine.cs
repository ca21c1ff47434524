/*
 * Registers this component with CoreGameManager.current as its attack line on Start, unless an
 * IFix patch runs instead.
 */
using IFix;
using UnityEngine;
/// <summary>
/// 攻击线1
/// </summary>
public class AttackLine : MonoBehaviour
{
    void Start()
    {
        if (IFix.WrappersManagerImpl.IsPatched(37218))
        {
            IFix.WrappersManagerImpl.GetPatch(37218).__Gen_Wrap_2(this);
            return;
        }
        CoreGameManager.current.attackLine = this;
    }
}
