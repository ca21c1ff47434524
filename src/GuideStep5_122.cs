/*
 * Closes this guide view on the first frame that needGuide(5122) returns true.
 */
using UnityEngine;

public class GuideStep5_122 : GuideStepEvents  
{
    private int guideId = 5122;

    void Update()
    {
        if (GM.current.playerClub.needGuide(guideId))
        {
            UIExtend.CCClose(transform, true);
        }
    }
}
