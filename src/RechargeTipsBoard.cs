/*
 * Plays the button sound on click, then invokes OnConfirm when it is set.
 */
using UnityEngine;

public class RechargeTipsBoard : TipsBoard
{
    protected override void OnClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (OnConfirm != null)
        {
            OnConfirm();
        }
    }
}
