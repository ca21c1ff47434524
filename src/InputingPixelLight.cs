using UnityEngine;

/// <summary>
/// Sets the pixel light count both in the stored data and at runtime. The float is cast to int,
/// so 2.7 becomes 2.
/// </summary>
public class InputingPixelLight : InputBase
{
    protected override void doSomething(QualitySetData qualitySetData, float value)
    {
        qualitySetData.pixelLightCount = (int)value;
        QualitySettings.pixelLightCount = (int)value;
    }
}
