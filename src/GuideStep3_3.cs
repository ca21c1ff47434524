/*
 * Guide overlay for step 303 that closes itself on the first frame in which needGuide(303) is
 * true.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 上一级按钮
/// </summary>
public class GuideStep3_3 : GuideStepEvents
{
	private int guideId = 303;


	void Update()
	{
		if (GM.current.playerClub.needGuide (guideId)) {
			UIExtend.CCClose (this.transform, true);
		}
	}
}
