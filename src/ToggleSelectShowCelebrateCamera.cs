using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// When selected, sets celebration camera display on GM.current from its on field and records it in
/// the quality data, State.False meaning shown.
/// </summary>
public class ToggleSelectShowCelebrateCamera : ToggleSelectBase
{
    public bool on = false;

    protected override void doSomething(QualitySet qualitySet, QualitySetData qualitySetData)
    {
        if (on)
        {
            GM.current.showCelebrateCamera = true;
            qualitySetData.isCelebrateCamera = (int)State.False;
        }
        else
        {
            GM.current.showCelebrateCamera = false;
            qualitySetData.isCelebrateCamera = (int)State.True;
        }
    }
}
