using System;
using UnityEngine;

/// <summary>
/// When selected, sets QualitySettings.shadowCascades to its enum's integer value and stores that
/// same number.
/// </summary>
public class ToggleSelectShadowCas : ToggleSelectBase
{
    public ShadowsCascades shadowsCascades;
    protected override void doSomething(QualitySet qualitySet, QualitySetData qualitySetData)
    {
		Int32 index = (Int32)shadowsCascades;

        QualitySettings.shadowCascades = index;
        qualitySetData.shadowsCascades = index;
    }
}
