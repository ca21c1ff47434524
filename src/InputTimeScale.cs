/*
 * Writes the value to the stored time scale and to Unity's Time.timeScale.
 */
using UnityEngine;

public class InputTimeScale : InputBase
{
    protected override void doSomething( QualitySetData qualitySetData,float num  )
    {
        qualitySetData.timeScale = num;
        Time.timeScale = num;//改时间比例
    }

}
