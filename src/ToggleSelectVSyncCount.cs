using System;
using UnityEngine;

/// <summary>
/// When selected, sets QualitySettings.vSyncCount to its enum's integer value and stores the same
/// number in the quality data.
/// </summary>
public class ToggleSelectVSyncCount : ToggleSelectBase
{
	public VSyncCount vSyncCount;
	protected override void doSomething(QualitySet qualitySet, QualitySetData qualitySetData)
    {
        Int32 index = (Int32)vSyncCount;

        QualitySettings.vSyncCount = index;
        qualitySetData.vSyncCount = index;
	}
}
