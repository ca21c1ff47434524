using UnityEngine;
using System.Collections;

public class GuideStep5_31 : GuideStep
{
	// Use this for initialization
	void Start () {
	
	}

    protected override IEnumerator OnHandPosClick()
    {
        yield return new WaitForEndOfFrame();
    }

    // Update is called once per frame
    void Update () {
	    // Closes the step on the first frame in which step 531 is needed.
	    if (GM.current.playerClub.needGuide(531))
        {
            UIExtend.CCClose(transform, true);
        }
	}
}
