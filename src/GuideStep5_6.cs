/*
 * Guide step 506: a hand-position click marks 506 closed, closes this view and opens GuideStep5_7
 * in its place.
 */
using UnityEngine;
using System.Collections;

public class GuideStep5_6 : GuideStep
{
    // Use this for initialization
    protected override void Awake ()
    {
        guideId = 506;
        base.Awake();
    }

    protected override System.Collections.IEnumerator OnHandPosClick()
    {

        GM.current.playerClub.closeGuide(506);
        UIExtend.CCClose(transform, true);
        CMM.current.ui.show<GuideStep5_7>();

        yield return new WaitForEndOfFrame();
    }
}
