/*
 * Guide step 566: the hand button does nothing, and the panel closes itself once Update sees
 * needGuide(566) return true.
 */
using UnityEngine;
using System.Collections;

public class GuideSpeakRenWu22 : GuideStep
{
    protected override void Awake()
    {
        guideId = 566;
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
