/*
 * Guide step 503: a hand-position click marks 503 closed, closes this view and opens GuideStep5_4
 * in its place.
 */
using UnityEngine;
using System.Collections;

public class GuideStep5_3 : GuideStep
{
    protected override void Awake ()
    {
        guideId = 503;
        base.Awake();
    }

    protected override System.Collections.IEnumerator OnHandPosClick()
    {
        GM.current.playerClub.closeGuide(503);
        UIExtend.CCClose(transform, true);
        CMM.current.ui.show<GuideStep5_4>();

        yield return new WaitForEndOfFrame();
    }
}
