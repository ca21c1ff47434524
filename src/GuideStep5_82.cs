/*
 * Guide step 582: a hand-position click marks 582 closed, sends SyncClick to the BtnLineup found
 * under the parent, then closes this view.
 */
using UnityEngine;
using System.Collections;

public class GuideStep5_82 : GuideStep
{
    // Use this for initialization
    protected override void Awake ()
    {
        guideId = 582;
        base.Awake();
    }

    protected override System.Collections.IEnumerator OnHandPosClick()
    {
        GM.current.playerClub.closeGuide(582);
        transform.parent.GetComponentInChildren<BtnLineup>().SendMessage("SyncClick");
        UIExtend.CCClose(transform, true);
        yield return new UnityEngine.WaitForEndOfFrame();
    }
}
