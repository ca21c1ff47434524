using UnityEngine;

public class GuideStep5_50 : GuideStepEvents
{
    // Use this for initialization
    void Awake ()
    {
	
	}

    // Update is called once per frame
    void Update ()
    {
        if (GM.current.playerClub.needGuide(550))
        {
            // Closes the step and opens the community talk for 580.
            UIExtend.CCClose(transform, true);
            CMM.current.ui.show<GuideCommunitySpeak>().loadData(new int[] { 580});
        }    
    }
}
