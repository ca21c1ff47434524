/*
 * Guide step 562: the hand button does nothing, and the panel closes itself once Update sees
 * needGuide(562) return true.
 */
using UnityEngine;
using System.Collections;

public class GuideSpeakRenWu2 : GuideStep
{
    protected override void Awake()
    {
        guideId = 562;
        base.Awake();
    }

    protected override IEnumerator OnHandPosClick()
    {
        yield return new WaitForEndOfFrame();
    }

    void Update()
    {
        if (GM.current.playerClub.needGuide(guideId))
        {
            UIExtend.CCClose(transform, true);
        }
    }
}
