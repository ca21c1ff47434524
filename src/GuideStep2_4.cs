/*
 * Team badge selection step. Start loads the ClubTeamLogo table, redresses the scene, fills
 * contentTrans_ with one GuideStepBadgeItem per eligible badge, and plays the idle animation on
 * the actor with id 1. Confirming closes guide 204, sends the selected badge id to the server,
 * marks a set of guide ids done, submits create-role channel data, and opens
 * GuideCaptionCardBoard.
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
/// 选择队徽
/// </summary>
public class GuideStep2_4 : GuideChangJing {

	/// <summary>
	/// This badge id is sent on confirm. Each item receives this board through loadData.
	/// </summary>
	public int selected = 1;

	[SerializeField]
	protected RectTransform contentTrans_;

	private ClubTeamLogo[] clubTeamLogos_;

	void Start()
	{
		clubTeamLogos_ = CCEntityFactory.createBySource<ClubTeamLogo>();

		this.changeDressing ();

		StartCoroutine (reload());

		var actor = babyFace_.FirstOrDefault(a => a.id == 1);
		StartCoroutine(exeAnimator("DaiJi", 0, 0, actor));
	}

	protected IEnumerator reload()
	{
		UIExtend.CCRemoveAllChildren (contentTrans_);

		// Only class type 1 is considered, in table order.
		var clubBages = this.clubTeamLogos_.Where (a => a.classType == 1).ToArray();

		for(int i=0,n=clubBages.Length; i<n; i++)
		{
			var tmpClubTeamLogo = clubBages[i];

			// The loop stops at the first id of 81 or more, so entries after it are skipped even
			// when their ids are lower.
			if (tmpClubTeamLogo.id >= 81) {	//赛季挑战的 队徽
				break;
			}

			// Only badges with resType 203 get an item.
			if (tmpClubTeamLogo.resType!=203) {
				continue;
			}

			// Waiting one frame per badge makes the items appear one per frame.
			yield return new WaitForEndOfFrame ();

			CMM.current.ui.show<GuideStepBadgeItem> (contentTrans_).loadData (tmpClubTeamLogo, this);
		}
		this.openCloseEyes = true;

		yield return new WaitForEndOfFrame ();
	}


	protected override void click()
	{
		StartCoroutine (OnHandPosClick ());
	}


	protected override IEnumerator OnHandPosClick()
	{
		// This is marked locally before any server call, so it stays closed even if a later call
		// fails.
		GM.current.playerClub.closeGuide (204);

		GetClubInfoImgWrapper getClubInfoImgWrapper = new GetClubInfoImgWrapper ();

		getClubInfoImgWrapper.badgeId = selected;
		
		yield return StartCoroutine (getClubInfoImgWrapper.sync ());


		if (getClubInfoImgWrapper.hasServerError) {
			yield break;
		}
		getClubInfoImgWrapper.syncToMemory ();

		GuideNotForceWrapper guideWrapper = new GuideNotForceWrapper ();
		// Ten ids are recorded together: 140 to 145 and 201 to 204.
		guideWrapper.guideIds = "" + 140 + "," + 141 + "," + 142
			+ "," + 143 + "," + 144 + "," + 145 + "," + 201 + "," + 202 + "," + 203+ "," + 204;
		yield return StartCoroutine (guideWrapper.sync ());

		if (guideWrapper.hasServerError) {
			yield break;
		}
		guideWrapper.syncToMemory ();

		// This runs only after both server calls have succeeded.
		CMM.current.sumitChannelData(UPayGameGloableParams.CREATE_ROLE_TAG);

		UIExtend.CCClose (this.transform, true);
		CMM.current.ui.show<GuideCaptionCardBoard> ();
		yield return new WaitForEndOfFrame ();
	}
}
