/*
 * Same flow as step 561 but for guide 565: the hand press closes the guide, sends SyncClick to the
 * parent's BtnTask, then closes.
 */
using UnityEngine;
using System.Collections;
public class GuideSpeakRenWu11 : GuideStep
{
    protected override void Awake()
    {
        guideId = 565;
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
