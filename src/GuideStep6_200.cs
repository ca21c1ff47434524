/*
 * Guide step 6200 shows its red point as soon as Start runs. A click marks 6200 closed, closes
 * this view and opens the DrawBoard with showScale.
 */
using UnityEngine;
using System.Collections;

public class GuideStep6_200 : GuideStep
{

    [SerializeField]
    protected GameObject redPoint;

    void Start()
    {
        if (redPoint != null)
        {
            redPoint.gameObject.SetActive(true);
        }
    }

    protected override IEnumerator OnHandPosClick()
    {
        GM.current.playerClub.closeGuide(6200);
        UIExtend.CCClose(transform, true);
        CMM.current.ui.showScale<DrawBoard>();
        yield return new WaitForEndOfFrame();
    }

    protected IEnumerator skipAllGuideClick()
    {
        yield return new WaitForEndOfFrame();
    }
}
