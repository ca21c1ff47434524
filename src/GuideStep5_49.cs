/*
 * Closes this view in Update as soon as needGuide(549) returns true.
 */
using UnityEngine;

public class GuideStep5_49 : GuideStepEvents
{
    private void Awake()
    {

    }

    void Update()
    {
        if (GM.current.playerClub.needGuide(549))
        {
            UIExtend.CCClose(transform, true);
        }
    }
}
