/*
 * When selected, sets appearance display on GM.current from its on field and stores State.False
 * for shown or State.True for hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleSelectAppearence : ToggleSelectBase
{
    public bool on = false;

    protected override void doSomething(QualitySet qualitySet, QualitySetData qualitySetData)
    {
        if (on)
        {
            GM.current.showAppearence = true;
            qualitySetData.isAppearance = (int)State.False;
        }
        else
        {
            GM.current.showAppearence = false;
            qualitySetData.isAppearance = (int)State.True;
        }
    }
}
