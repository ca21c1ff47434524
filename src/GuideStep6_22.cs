using UnityEngine;

public class GuideStep6_22 : GuideStepEvents
{
    // Use this for initialization
    void Awake ()
    {
	
	}

    // Update is called once per frame
    void Update ()
    {
        // Closes the step on the first frame in which step 622 is needed.
        if (GM.current.playerClub.needGuide(622))
        {
            UIExtend.CCClose(transform, true);
        }
    }
}
