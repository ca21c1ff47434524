using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// When selected, sets yellow card display on GM.current from its on field and stores State.False
/// for shown or State.True for hidden.
/// </summary>
public class ToggleSelectShowYellowCard : ToggleSelectBase
{
    public bool on = false;

    protected override void doSomething(QualitySet qualitySet, QualitySetData qualitySetData)
    {
        if (on)
        {
            GM.current.showYellowCard = true;
            qualitySetData.isYellowCard = (int)State.False;
        }
        else
        {
            GM.current.showYellowCard = false;
            qualitySetData.isYellowCard = (int)State.True;
        }
    }
}
