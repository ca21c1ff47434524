using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// When selected, sets UI animation display on GM.current from its on field and stores State.False
/// for shown or State.True for hidden.
/// </summary>
public class ToggleSelectUIAnimator : ToggleSelectBase
{
    public bool on = false;

	protected override void doSomething(QualitySet qualitySet, QualitySetData qualitySetData)
	{
        if (on)
        {
            GM.current.showUIAnimator = true;
            qualitySetData.isUIAnimator = (int)State.False;
        }
        else
        {
            GM.current.showUIAnimator = false;
            qualitySetData.isUIAnimator = (int)State.True;
        }
	}
}
