/*
 * Writes the value to the stored LOD bias and to QualitySettings.lodBias.
 */
using UnityEngine;

public class InputingLodBias : InputBase
{
    protected override void doSomething(QualitySetData qualitySetData, float value)
    {
        qualitySetData.lodBias = value;
        QualitySettings.lodBias = value;
    }
}
