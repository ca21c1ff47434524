/*
 * Guide step 561: the hand press closes the guide, forwards the press as SyncClick to the BtnTask
 * under the parent, then closes this panel.
 */
using UnityEngine;
using System.Collections;
public class GuideSpeakRenWu1 : GuideStep
{
    protected override void Awake()
    {
        guideId = 561;
        base.Awake();
    }

    protected override IEnumerator OnHandPosClick()
    {
        GM.current.playerClub.closeGuide(guideId);
        transform.parent.GetComponentInChildren<BtnTask>().SendMessage("SyncClick");
        UIExtend.CCClose(transform, true);
        yield return new WaitForEndOfFrame();
    }
}
