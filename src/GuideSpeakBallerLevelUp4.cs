using UnityEngine;

public class GuideSpeakBallerLevelUp4 : GuideStepEvents
{
    void Awake()
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Checked every frame, so this panel closes on the first frame that guide 1604 reports as
        // needed.
        if (GM.current.playerClub.needGuide(1604))
        {
            UIExtend.CCClose(transform, true);
        }

	}
}
