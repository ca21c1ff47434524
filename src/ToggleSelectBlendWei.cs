/*
 * When selected, applies its BlendWeights to Unity's QualitySettings and stores the enum's integer
 * value in the quality data.
 */
using System;
using UnityEngine;

public class ToggleSelectBlendWei : ToggleSelectBase
{
    public BlendWeights blendWeights = BlendWeights.OneBone;
    protected override void doSomething(QualitySet qualitySet, QualitySetData qualitySetData)
    {
        Int32 index = (Int32)blendWeights;

        QualitySettings.blendWeights = blendWeights;
        qualitySetData.blendWeights = index;
    }
}
