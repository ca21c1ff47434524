using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// When selected, sets skill display on GM.current from its on field and stores State.False for
/// shown, State.True for hidden.
/// </summary>
public class ToggleSelectSkill : ToggleSelectBase
{
	public bool on = false;

	protected override void doSomething(QualitySet qualitySet, QualitySetData qualitySetData)
    {
        if (on)
        {
            GM.current.showSkill = true;
            qualitySetData.isSkill = (int)State.False;
        }
        else
        {
            GM.current.showSkill = false;
            qualitySetData.isSkill = (int)State.True;
        }
	}
}
