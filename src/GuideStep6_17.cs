/*
 * Closes this view in Update once needGuide(617) returns true.
 */
using UnityEngine;

public class GuideStep6_17 : GuideStepEvents
{
    void Awake ()
    {
	
	}

    void Update ()
    {
        if (GM.current.playerClub.needGuide(617))
        {
            UIExtend.CCClose(transform, true);
        }
    }
}
