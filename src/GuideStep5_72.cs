/*
 * Guide step 572 hides its hand button in Awake and shows it 0.583 s after Start. A click marks
 * 572 closed, sends SyncClick to the BtnTask under the parent and closes this view.
 */
using UnityEngine;
using System.Collections;

public class GuideStep5_72 : GuideStep
{
  protected override IEnumerator OnHandPosClick()
  {
    GM.current.playerClub.closeGuide(572);
    transform.parent.GetComponentInChildren<BtnTask>().SendMessage("SyncClick");
    UIExtend.CCClose(transform, true);
    yield return new WaitForEndOfFrame();
  }

	protected override void Awake ()
    {
        guideId = 572;
        base.Awake();
		handPosButton_.gameObject.SetActive (false);
	}

    IEnumerator Start()
    {
		yield return new WaitForSeconds (0.583f);
		handPosButton_.gameObject.SetActive (true);
    }
}
