/*
 * Guide step 541 keeps its hand button hidden until 1.117 s after Start. A click sends SyncClick
 * to the BtnBaller under the parent, then marks 541 closed and closes this view.
 */
using UnityEngine;
using System.Collections;

public class GuideStep5_41 : GuideStep
{
    // Use this for initialization
    protected override void Awake()
    {
		guideId = 541;
        base.Awake();
        handPosButton_.gameObject.SetActive(false);
	}

	IEnumerator Start()
    {
        yield return new WaitForSeconds(1.117f);
        handPosButton_.gameObject.SetActive(true);
    }

    protected override System.Collections.IEnumerator OnHandPosClick()
    {
        transform.parent.GetComponentInChildren<BtnBaller>().SendMessage("SyncClick");
        GM.current.playerClub.closeGuide(541);

        UIExtend.CCClose(transform, true);
        yield return new WaitForEndOfFrame();
    }
}
