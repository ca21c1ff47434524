/*
 * Guide overlay that closes itself on the first frame in which the club reports needGuide(51) as
 * true.
 */
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 教练技巧引导
/// </summary>
public class GuideStep1_23 : GuideStepEvents {
	
	void Update() {
		if (GM.current.playerClub.needGuide (51)) {
			UIExtend.CCClose (transform,true);
		}
	}

}
