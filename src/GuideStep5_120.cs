/*
 * Guide step 5120 shows its red point 0.635 s after Start. A click marks 5120 closed, closes this
 * view and opens the DrawBoard with showScale.
 */
using UnityEngine;
using System.Collections;

public class GuideStep5_120 : GuideStep
{
    [SerializeField]
    protected GameObject redPoint;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.635f);

        // redPoint may be left unset; then nothing is shown.
        if (redPoint != null)
        {
            redPoint.gameObject.SetActive(true);
        } 
    }

    protected override IEnumerator OnHandPosClick()
    {
        GM.current.playerClub.closeGuide(5120);
        UIExtend.CCClose(transform, true);
        CMM.current.ui.showScale<DrawBoard>();
        yield return new WaitForEndOfFrame();
    }

    protected IEnumerator skipAllGuideClick()
    {
        yield return new WaitForEndOfFrame();
    }
}
