/*
 * Casts to int, so 59.9 becomes 59, then stores the value and sets Application.targetFrameRate.
 */
using UnityEngine;

public class InputingTargetFrameRate : InputBase
{
    protected override void doSomething(QualitySetData qualitySetData, float value)
    {
        var uintNum = (int)value;
        qualitySetData.targetFrameRate = uintNum;
        Application.targetFrameRate = uintNum;
    }
}
