using UnityEngine;

public class GuideStep6_10 : GuideStepEvents
{
    // Use this for initialization
    void Awake ()
    {
	
	}

    // Update is called once per frame
    void Update ()
    {
        // Closes the step on the first frame in which step 610 is needed.
        if (GM.current.playerClub.needGuide(610))
        {
            UIExtend.CCClose(transform, true);
        }
    }
}
