/*
 * Closes this view in Update once needGuide(502) returns true.
 */
using UnityEngine;

public class GuideStep5_2 : GuideStepEvents
{
    void Awake ()
    {
    }

    void Update ()
    {
        if (GM.current.playerClub.needGuide(502))
        {
            UIExtend.CCClose(transform, true);
        }
    }
}
