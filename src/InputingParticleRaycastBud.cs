/*
 * Casts to int, so 2.7 becomes 2, then stores the particle raycast budget and applies it.
 */
using UnityEngine;

public class InputingParticleRaycastBud : InputBase
{
    protected override void doSomething(QualitySetData qualitySetData, float value)
    {
        var uintNum = (int)value;
        qualitySetData.particleRaycastBudget = uintNum;
        QualitySettings.particleRaycastBudget = uintNum;
    }
}
