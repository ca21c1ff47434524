/*
 * On click, freezes the match time scale to 0 and opens the PositionningSysSet panel.
 */
using UnityEngine;
using System.Collections;

public class PositioningSetBtn : CCButtonClickBehaviour
{
    protected override void Awake()
    {
        base.Awake();
    }

    protected override IEnumerator SyncClick()
    {

        CoreGameManager.current.setTimeScale(0);
        CMM.current.ui.show<PositionningSysSet>();
        yield return new WaitForEndOfFrame();
    }
}
