/*
 * Guide step 508: a hand-position click marks 508 closed, closes this view and opens GuideStep5_9
 * next.
 */
using UnityEngine;
using System.Collections;

public class GuideStep5_8 : GuideStep
{
    // Use this for initialization
    protected override void Awake ()
    {
        guideId = 508;
        base.Awake();
    }

    protected override System.Collections.IEnumerator OnHandPosClick()
    {

        GM.current.playerClub.closeGuide(508);
        UIExtend.CCClose(transform, true);
        CMM.current.ui.show<GuideStep5_9>();

        yield return new WaitForEndOfFrame();
    }
}
