/*
 * Draw hint step. Start loads a ListAndExpireTime with id 16 into drawBoardItem_ and hands it a
 * reference back to this step. Update closes the step once needGuide(302) is true, while the hand
 * click only waits one frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 抽奖提示
/// </summary>
public class GuideStep3_2 : GuideStep
{
	public DrawBoardItem drawBoardItem_;

	private void Start()
	{
		ListAndExpireTime tmp_Data = new ListAndExpireTime ();
		tmp_Data.id = 16;

		if (this.drawBoardItem_ != null) {
			this.drawBoardItem_.loadData (tmp_Data, null, 1);
			this.drawBoardItem_.guideStep3_2_ = this;
		}
	}

	protected override IEnumerator OnHandPosClick()
	{
		yield return new WaitForEndOfFrame ();
	}

	// Update is called once per frame
	void Update () 
	{
		if (GM.current.playerClub.needGuide (302)) {
			UIExtend.CCClose (this.transform, true);
		}
	}
}
