/*
 * Closes this view in Update once needGuide(5123) returns true.
 */
using UnityEngine;

public class GuideStep5_123 : GuideStepEvents
{
    private int guideId = 5123;

    void Update()
    {
        if (GM.current.playerClub.needGuide(guideId))
        {
            UIExtend.CCClose(transform, true);
        }
    }
}
