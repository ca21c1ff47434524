using UnityEngine;

/// <summary>
/// Sets the maximum LOD level both in the stored data and at runtime. The float is cast to int,
/// so 2.7 becomes 2.
/// </summary>
public class InputingMaximumLODLevel : InputBase
{
    protected override void doSomething(QualitySetData qualitySetData, float value)
    {
        qualitySetData.maximumLODLevel = (int)value;
        QualitySettings.maximumLODLevel = (int)value;
    }
}
