using UnityEngine;

/// <summary>
/// Despite the class name, this writes lodBias, the same field InputingLodBias writes.
/// </summary>
public class InputingMaximumLODLevel : InputBase
{
    protected override void doSomething(QualitySetData qualitySetData, float value)
    {
        qualitySetData.lodBias = value;
        QualitySettings.lodBias = value;
    }
}
