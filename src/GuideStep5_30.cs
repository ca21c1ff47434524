/*
 * Guide step 530 hides its hand button in Awake and shows it again 0.583 s after Start. A click
 * marks 530 closed, sends startClick to the LeagueMatchPage under the parent and closes this view.
 */
using UnityEngine;
using System.Collections;

public class GuideStep5_30 : GuideStep
{
	// Use this for initialization
	protected override void Awake ()
    {
        guideId = 530;
        base.Awake();
        handPosButton_.gameObject.SetActive(false);
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.583f);
        handPosButton_.gameObject.SetActive(true);
    }

    protected override System.Collections.IEnumerator OnHandPosClick()
    {
        GM.current.playerClub.closeGuide(530);
        transform.parent.GetComponentInChildren<LeagueMatchPage>().SendMessage("startClick");
        UIExtend.CCClose(transform, true);
        yield return new UnityEngine.WaitForEndOfFrame();
    }
}
