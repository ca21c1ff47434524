using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// When selected, sets light display on GM.current from its on field and stores State.False for
/// shown, State.True for hidden.
/// </summary>
public class ToggleSelectLight : ToggleSelectBase
{
    public bool on = false;


    protected override void doSomething(QualitySet qualitySet, QualitySetData qualitySetData)
	{
        if(on){
            GM.current.showLight = true;
            qualitySetData.isLight = (int)State.False;
        }else{
            GM.current.showLight = false;
            qualitySetData.isLight = (int)State.True;
        }

	}
}
