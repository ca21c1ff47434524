/*
 * Closes this view in Update once needGuide(6203) returns true.
 */
using UnityEngine;

public class GuideStep6_203 : GuideStepEvents
{
    private int guideId = 6203;

    void Update()
    {
        if (GM.current.playerClub.needGuide(guideId))
        {
            UIExtend.CCClose(transform, true);
        }
    }
}
