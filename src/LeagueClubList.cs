/*
 * Builds the scrolling list of small career stages for one league and scrolls it to a target
 * stage. loadData picks a target stage if no jump is pending and passes it to jumpToSmallCareer,
 * which stores the stage and works out the scrollbar value that brings it into view. loadData then
 * starts loadDataReal, which waits for the UI, rebuilds one LeagueClubItem per stage and marks the
 * target. Last, delaySetValue slides the scrollbar from 1 down to the stored value and clears the
 * pending-jump flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class LeagueClubList : MonoBehaviour
{

	/// <summary>
	/// Found two parents up from this transform once the list is built; delaySetValue moves it.
	/// </summary>
	Scrollbar scrollBar_;
	RectTransform rectTrans_;
	/// <summary>
	/// True while a jump is pending; only delaySetValue sets it back to false.
	/// </summary>
	bool flagOfJumTo_ = false;
	/// <summary>
	/// Target scrollbar value from jumpToSmallCareer, between 0 and 1 when the list is taller than
	/// the view.
	/// </summary>
	float scrollValue_;
	CareerSmall careerSmall_ = null;
	public void loadData(int leagueId)
	{
		#region 判定进入最近的
		// A pending jump keeps its target; otherwise the target is the stage after the player's
		// current career id.
		if (!flagOfJumTo_)
		{
			//根据级别取取出
			int tmpId = GM.current.playerClub.career;
			tmpId++;
			var tmpList = CCEntityFactory.createBySource<CareerSmall>();
			tmpList = tmpList.OrderBy(a => a.id).ToArray();
			// A player past the last stage is sent to the highest stage id instead.
			if (tmpId > tmpList[tmpList.Length - 1].id)
			{
				tmpId = tmpList[tmpList.Length - 1].id;
			}
			var tmpCareerSmall = CCEntityFactory.create<CareerSmall>(tmpId);
			jumpToSmallCareer(tmpCareerSmall, true);
		}
		#endregion
		StartCoroutine(loadDataReal(leagueId));
	}

	IEnumerator loadDataReal(int leagueId)
	{
		// Polls once per frame until the UI manager exists, since every item below is created
		// through it.
		while (CMM.current.ui == null)
		{
			yield return new WaitForEndOfFrame();
		}
		rectTrans_ = transform as RectTransform;
		UIExtend.CCRemoveAllChildren(rectTrans_);
		var tmpItems = CCEntityFactory.createBySource<CareerSmall>();

		int currentOpenCareerBigId = GM.current.playerClub.getCurrentOpenCareerBigId();
		var tmpItems1 = tmpItems.Where(a => a.careerBigId == currentOpenCareerBigId).OrderByDescending(a => a.id).ToArray();

		// Keeps only this league's stages up to the highest stage id of the currently open big
		// career, in ascending id order.
		tmpItems = tmpItems.Where(a => a.careerBigId == leagueId && a.id <= tmpItems1[0].id).OrderBy(a => a.id).ToArray();

		GameObject LeagueClubItem = CMM.current.ui.createPrefab<LeagueClubItem>();


		CareerBig careerBig = CCEntityFactory.create<CareerBig>(leagueId);
		bool isLevelOpen = true;
		// Items are still listed when the club level is too low; the message is shown and the flag
		// goes to the last item.
		if (GM.current.playerClub.level < careerBig.clubLevel)
		{
			isLevelOpen = false;
			CMM.current.ui.showSingletonMessage(careerBig.clubLevel + l.localize("级开启当前关卡比赛!"), 1.5f);
		}

		scrollBar_ = rectTrans_.parent.parent.GetComponentInChildren<Scrollbar>();

		//Item实例
		for (int i = 0; i < tmpItems.Length; i++)
		{
			CareerSmall item = tmpItems[i];
			LeagueClubItem lci = CMM.current.ui.show<LeagueClubItem>(transform, LeagueClubItem);
			lci.alreadyExecuteJumpTo(flagOfJumTo_);
			if (careerSmall_ != null && item.id == careerSmall_.id)
			{
				lci.flagOfJumpTo(true);
			}
			//设置是否出现开启特效
			if (i == tmpItems.Length - 1)
			{
				lci.getFlagOfOpenBigCareer(isLevelOpen, careerBig.clubLevel);
			}
			lci.loadData(item);
		}
		yield return new WaitForEndOfFrame();
		// Starts at 1 so delaySetValue can count down from it.
		scrollBar_.value = 1;
		StartCoroutine(delaySetValue());
	}

	public void jumpToSmallCareer(CareerSmall careerSmall, bool flagOfJumTo)
	{
		careerSmall_ = careerSmall;
		flagOfJumTo_ = flagOfJumTo;
		var scrollViewHight = 98f;
		var subLeft = 0f;

		var tmpItems = CCEntityFactory.createBySource<CareerSmall>();


		int currentOpenCareerBigId = GM.current.playerClub.getCurrentOpenCareerBigId();
		var tmpItems1 = tmpItems.Where(a => a.careerBigId == currentOpenCareerBigId).OrderByDescending(a => a.id)
			.ToArray();

		tmpItems = tmpItems.Where(a => a.careerBigId == careerSmall.careerBigId && a.id <= tmpItems1[0].id).OrderBy(a => a.id).ToArray();

		var tmpQualityItemCout = 0; 
		if (tmpItems != null)
		{
			tmpQualityItemCout = tmpItems[tmpItems.Length - 1].id;
		}
		// Counts the stages from the target to the last one when ids are consecutive. Example: ids
		// 1 to 10, target 4 gives points 7, total height 980 and jumpToV 686, so the value is
		// (686-360)/(980-360), about 0.53. Under 4 items (294 < 360) gives 1, and a target within
		// the last 3 stages gives 0.
		var points = tmpQualityItemCout - careerSmall.id + 1;

		var scrollMotion = 360f;
		var allHight = tmpItems.Length * scrollViewHight + subLeft * (tmpItems.Length + 1);
		var jumpToV = points * scrollViewHight + subLeft * (points + 1);

		if (allHight < scrollMotion)
		{
			scrollValue_ = 1;
		}
		else if (jumpToV < scrollMotion)
		{
			scrollValue_ = 0f;
		}
		else
		{
			scrollValue_ = (jumpToV - scrollMotion) / (allHight - scrollMotion);
		}
	}
	
	

	IEnumerator delaySetValue()
	{
		if (flagOfJumTo_)
		{
			var tmpV = scrollValue_;
			var timeSlice = 0f;
			// Lowers the value by the game delta time each frame until it drops below the target.
			// A target of 0.5 takes about half a second.
			while (1 - timeSlice >= tmpV)
			{
				yield return new WaitForEndOfFrame();
				timeSlice += GM.current.deltaTime;
				scrollBar_.value = 1-timeSlice;
			}
			yield return new WaitForSeconds(0.1f);
			scrollBar_.value = scrollValue_;
			// Clearing the flag lets the next loadData choose a new target.
			flagOfJumTo_ = false;

		}
	}
}
