/*
 * Guide step 116: the hand press closes this panel and guide 116, then calls
 * CoreGameManager.resetTimeScale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuideStep1_16 : GuideStep
{
    protected override void Awake()
    {
        guideId = 116;
        base.Awake();
    }

    protected override IEnumerator OnHandPosClick()
    {
        UIExtend.CCClose(transform, true);
        GM.current.playerClub.closeGuide(guideId);
        CoreGameManager.current.resetTimeScale();
        yield return new WaitForEndOfFrame();
    }
}
