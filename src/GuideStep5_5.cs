using UnityEngine;

public class GuideStep5_5 : GuideStepEvents 
{

    // Use this for initialization
    void Awake ()
    {
	
	}

    // Update is called once per frame
    void Update ()
    {
        // Closes the step on the first frame in which step 505 is needed.
        if (GM.current.playerClub.needGuide(505))
        {
            UIExtend.CCClose(transform, true);
        }
    }
}
