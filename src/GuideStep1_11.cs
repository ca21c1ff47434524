/*
 * Closes this panel on the first frame where needGuide(111) returns true.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideStep1_11 : GuideStepEvents
{
    void Awake()
    {

    }

	void Update () 
    {
        if (GM.current.playerClub.needGuide(111))
        {
            UIExtend.CCClose(transform, true);
        }
	}
}
