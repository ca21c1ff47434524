/*
 * Guide step 301 on the button that opens DrawBoard. Start wires two optional skip buttons and
 * shows the red point after 0.583 seconds. A click marks 301 closed, closes the overlay and opens
 * DrawBoard. Each skip marks its own fixed id list done on the server, stores it locally and
 * closes, or stays open on a server error.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using DG.Tweening;
using GFDataCenter;

/// <summary>
/// 老虎机按钮
/// </summary>
public class GuideStep3_1 : GuideStep {

	[SerializeField]
	protected Button skipButton_;

	[SerializeField]
	protected Button skip2Button_;

	[SerializeField]
	protected GameObject redPoint;

	// Use this for initialization
	IEnumerator Start()
	{
		if (this.skipButton_ != null) {
			this.skipButton_.onClick.AddListener (skipClick);
		}
		if (this.skip2Button_ != null) {
			this.skip2Button_.onClick.AddListener (skipClick2);
		}

		// The red point appears only after this delay, if one is assigned.
		yield return new WaitForSeconds (0.583f);

		if (this.redPoint != null) {
			this.redPoint.gameObject.SetActive(true);
		}
	}

	protected void skipClick() {
		StartCoroutine (onSkipClick ());
	}

	protected override IEnumerator OnHandPosClick()
	{
		GM.current.playerClub.closeGuide (301);
		UIExtend.CCClose(this.transform, true);
		CMM.current.ui.showScale<DrawBoard>();
		yield return new WaitForEndOfFrame ();
	}

	protected IEnumerator onSkipClick()
	{
		GuideNotForceWrapper guideWrapper = new GuideNotForceWrapper ();
		// The full list covers the 300 to 700 steps and guides 10001 to 10012.
		guideWrapper.guideIds = "301,302,303,401,402,403,501,504,510,520,521,522,530,532,533,"+
			"540,541,542,543,544,548,549,550,551,552,560,561,562,563,564,565,566,570,571,572,"+
			"573,574,575,576,577,580,581,582,583,584,592,593,594,595,596,597,"+
			"5100,5101,5102,5103,5104,5105,5106,5107,"+
			"5120,5121,5122,5123,5130,5131,5132,5135,5136,5140,5141,5142,"+
			"5150,5151,5152,701,702,"+
			"10001,10002,10003,10004,10005,10006,10007,10008,10009,10010,"+
			","+"10011,"+"10012";
		yield return StartCoroutine (guideWrapper.sync ());

		// On an error nothing is stored and the overlay stays open, so the skip can be pressed
		// again.
		if (guideWrapper.hasServerError) {
			yield break;
		}
		guideWrapper.syncToMemory ();

		UIExtend.CCClose (this.transform, true);
		yield return new WaitForEndOfFrame ();
	}

	protected void skipClick2() {
		StartCoroutine (onSkipClick2 ());
	}

	protected IEnumerator onSkipClick2()
	{
		GuideNotForceWrapper guideWrapper = new GuideNotForceWrapper ();
		// This shorter list is the leading part of the first one, ending at 583.
		guideWrapper.guideIds = "301,302,303,401,402,403,501,504,510,520,521,522,530,532,533,"+
			"540,541,542,543,544,548,549,550,551,552,560,561,562,563,564,565,566,570,571,572,"+
			"573,574,575,576,577,580,581,582,583,";
		yield return StartCoroutine (guideWrapper.sync ());

		if (guideWrapper.hasServerError) {
			yield break;
		}
		guideWrapper.syncToMemory ();

		UIExtend.CCClose (this.transform, true);
		yield return new WaitForEndOfFrame ();
	}
}
