/*
 * Hides this guide panel with UIExtend.CCClose on the first frame where needGuide reports true for
 * guideId 804.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideSpeakHuangJinSai3 : GuideStepEvents
{
    void Awake()
    {
	
	}

    private int guideId = 804;
	// Update is called once per frame
	void Update () 
    {
        if (GM.current.playerClub.needGuide(guideId))
        {
            UIExtend.CCClose(transform, true);
        }
	}
}
