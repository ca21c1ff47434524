using UnityEngine;

/// <summary>
/// Despite the class name, this changes the time scale. A value of 0 pauses scaled time.
/// </summary>
public class InputingPixelLight : InputBase
{
    protected override void doSomething(QualitySetData qualitySetData, float value)
    {
        qualitySetData.timeScale = value;
        Time.timeScale = value;//改时间比例
    }
}
