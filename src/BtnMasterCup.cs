/*
 * Clicking only shows a 1.5 second not-yet-open notice.
 */
using System.Collections;
using UnityEngine;

public class BtnMasterCup : CCButtonClickBehaviour
{
    protected override IEnumerator SyncClick()
    {
        CMM.current.ui.showSingletonMessage(l.localize("暂未开启，敬请期待！"), 1.5f);
        yield return new WaitForEndOfFrame();
    }
}
