using UnityEngine;

public class GuideStep5_7 : GuideStepEvents
{
    // Use this for initialization
    void Awake ()
    {
	}

    // Update is called once per frame
    void Update ()
    {
        // Closes the step on the first frame in which step 507 is needed.
        if (GM.current.playerClub.needGuide(507))
        {
            UIExtend.CCClose(transform, true);
        }
    }
}
