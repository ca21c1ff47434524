using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// When selected, sets slow camera display on GM.current from its on field and stores State.False
/// for shown, State.True for hidden.
/// </summary>
public class ToggleSelectSlowCamera : ToggleSelectBase
{
	public bool on = false;

	protected override void doSomething(QualitySet qualitySet, QualitySetData qualitySetData)
	{
        if (on)
        {
            GM.current.showSlowCamera = true;
            qualitySetData.isSlowCamera = (int)State.False;
		}
		else
		{
            GM.current.showSlowCamera = false;
            qualitySetData.isSlowCamera = (int)State.True;
		}
	}
}
