using UnityEngine;

public class GuideStep5_9 : GuideStepEvents
{
    // Use this for initialization
    void Awake ()
    {
	}

    // Update is called once per frame
    void Update ()
    {
        // Closes the step on the first frame in which step 509 is needed.
        if (GM.current.playerClub.needGuide(509))
        {
            UIExtend.CCClose(transform, true);
        }
    }
}
