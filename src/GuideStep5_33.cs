/*
 * Guide step 533: a click resets guides 530, 531, 532 and 533 together, sends startGame to the
 * YoungCupSmallMatchBoard under the parent and closes this view.
 */
using UnityEngine;
using System.Collections;

public class GuideStep5_33 : GuideStep
{
    // Use this for initialization
    protected override void Awake ()
    {
        guideId = 533;
        base.Awake();
	}

    protected override System.Collections.IEnumerator OnHandPosClick()
    {
        GM.current.playerClub.resetGuides(new int[] { 530, 531, 532, 533 });
        transform.parent.GetComponentInChildren<YoungCupSmallMatchBoard>().SendMessage("startGame");
        UIExtend.CCClose(transform, true);
        yield return new UnityEngine.WaitForEndOfFrame();
    }
}
