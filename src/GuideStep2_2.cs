/*
 * Guide 202 screen. A click records guide 202 on the server and stores the result locally, then
 * closes this screen and opens GuideStep2_3. On a server error the screen stays open. showName
 * fills conetext with the guide's context, used as a format string with the club name as its
 * argument.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using DG.Tweening;
using GFDataCenter;

/// <summary>
/// 生日祝贺2
/// </summary>
public class GuideStep2_2 : GuideStep {

	public Text conetext;

	private GuideState[] guideStates_;
	protected override void Awake()
	{
		this.guideId = 202;
		base.Awake ();
		guideStates_ = CCEntityFactory.createBySource<GuideState>();
	}

	protected override IEnumerator OnHandPosClick()
	{	
		GuideNotForceWrapper guideWrapper = new GuideNotForceWrapper ();
		guideWrapper.guideIds = "" + 202;
		yield return StartCoroutine (guideWrapper.sync ());

		if (guideWrapper.hasServerError) {
			yield break;
		}
		guideWrapper.syncToMemory ();

		UIExtend.CCClose (this.transform, true);
		CMM.current.ui.show<GuideStep2_3> ();
		yield return new WaitForEndOfFrame ();
	}

	/// <summary>
	/// 显示名字
	/// </summary>
	public void showName()
	{
		var state = guideStates_.FirstOrDefault (a => a.id == guideId);

		if (state != null) {
			// Any {0} in the context is replaced by the club name. When no row matches, the text
			// is left unchanged.
			conetext.text = string.Format (state.context, GM.current.playerClub.name);
		}
	}
}
