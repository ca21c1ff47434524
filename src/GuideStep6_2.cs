using UnityEngine;

public class GuideStep6_2 : GuideStepEvents
{
    // Use this for initialization
    void Awake ()
    {
	
	}

    // Update is called once per frame
    void Update ()
    {
        // Closes the step on the first frame in which step 602 is needed.
        if (GM.current.playerClub.needGuide(602))
        {
            UIExtend.CCClose(transform, true);
        }
    }
}
