/*
 * Builds the scrolling list of elite stage rows for one chapter and scrolls it toward a target
 * stage. loadData first works out the target through jumpToSmallCareer, which stores a scroll
 * value. It then starts loadDataReal, which rebuilds the rows. At the end, delaySetValue animates
 * the scrollbar from 1 down to the stored value. The shared fields flagOfJumTo_, careerSmall_ and
 * scrollValue_ carry state between these steps.
 */
using System.Linq;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EliteCarrerLeagueClubList : MonoBehaviour
{
    private Scrollbar scrollBar_;

    private RectTransform rectTrans_;

    private bool flagOfJumTo_;

    private float scrollValue_;

    private CareerSmall careerSmall_;

    /// <summary>
    /// When no jump is pending, the target is the next uncleared elite id, clamped to the highest
    /// CareerSmall id so a player who has cleared everything targets the last stage.
    /// </summary>
    public void loadData(int leagueId)
    {
		if (!flagOfJumTo_)
		{
			var currentOpenEliteCareerId = GM.current.playerClub.eliteCareer;
			currentOpenEliteCareerId++;
			CareerSmall[] tmpItems = CCEntityFactory.createBySource<CareerSmall>();
			tmpItems = tmpItems.OrderBy(a => a.id).ToArray();
			if (currentOpenEliteCareerId > tmpItems[tmpItems.Length - 1].id)
			{
				currentOpenEliteCareerId = tmpItems[tmpItems.Length - 1].id;
			}
			CareerSmall openCareerSmall = CCEntityFactory.create<CareerSmall>(currentOpenEliteCareerId);

			jumpToSmallCareer(openCareerSmall, true);
		}
        StartCoroutine(loadDataReal(leagueId));
    }

    /// <summary>
    /// Rows are created only once the UI manager exists. Old children are cleared first, so calling
    /// this again rebuilds the list instead of appending to it.
    /// </summary>
    private IEnumerator loadDataReal(int leagueId)
    {
        while (CMM.current.ui == null)
        {
            yield return new WaitForEndOfFrame();
        }

        rectTrans_ = transform as RectTransform;
        rectTrans_.CCRemoveAllChildren();

        EliteCareerSmall[] tmpItems = CCEntityFactory.createBySource<EliteCareerSmall>();
        var currentOpenCareerBigId = GM.current.playerClub.getCurrentOpenEliteCareerBigId();
        // Rows are capped at the highest stage id in the currently open elite chapter. This needs
        // that chapter to have at least one stage, since its first element is read.
        EliteCareerSmall[] tmpItems1 = tmpItems.Where(a => a.eliteCareerBigId == currentOpenCareerBigId).
            OrderByDescending(a => a.id).ToArray();
        tmpItems = tmpItems.Where(a => a.eliteCareerBigId == leagueId && 
            a.id <= tmpItems1[0].id).OrderBy(a => a.id).ToArray();

        var tmpClubItem = CMM.current.ui.createPrefab<EliteCarrerLeagueClubItem>();
        var openLevel = CCEntityFactory.create<EliteCareerBig>(leagueId);
        // If the club level is below the chapter's required level, the message appears once here,
        // and the flag goes only to the last row.
        bool flagOfOpenBigCareer = true;
        if (GM.current.playerClub.level < openLevel.clubLevel)
        {
	        flagOfOpenBigCareer = false;
	        CMM.current.ui.showSingletonMessage(openLevel.clubLevel + l.localize("级开启当前关卡比赛!"), 1.5f);
        }
		scrollBar_ = rectTrans_.parent.parent.GetComponentInChildren<Scrollbar>();
        for (int i = 0; i < tmpItems.Length; i++)
        {
            var item = tmpItems[i];
			
            var clubItem = CMM.current.ui.show<EliteCarrerLeagueClubItem>(transform, tmpClubItem);
            clubItem.alreadyExecuteJumpTo(flagOfJumTo_);
            if (careerSmall_ != null && item.id  == careerSmall_.id)
            {
                clubItem.flagOfJumpTo(true);
            }
            if (i == tmpItems.Length - 1)
            {
                clubItem.getFlagOfOpenBigCareer(flagOfOpenBigCareer, openLevel.clubLevel);
            }
            clubItem.loadData(item, i == tmpItems.Length - 1 && CCGlobalVariable.activeOutGoldCard);
        }		
        yield return new WaitForEndOfFrame();
        scrollBar_.value = 1;
        StartCoroutine(delaySetValue());
    }
    
    /// <summary>
    /// Converts the target's position into a scrollbar value. Rows are 98 units high with no
    /// spacing, in a 360-unit view. Example: 10 rows, with the target 3 ids before the last, gives
    /// adjust 4. Total height is 980 and the target height is 392, so the value is
    /// (392-360)/(980-360), about 0.052. Lists shorter than the view give 1, and a target within
    /// the first view-height gives 0.
    /// </summary>
    public void jumpToSmallCareer(CareerSmall careerSmall, bool flagOfJumTo)
    {
        careerSmall_ = careerSmall;
        flagOfJumTo_ = flagOfJumTo;
		float tmpValue = 0;
		float tmpItemHeight = 98;
		float tmpSpace = 0;
		CareerSmall[] tmpItems = CCEntityFactory.createBySource<CareerSmall>();
		var currentOpenCareerBigId = GM.current.playerClub.getCurrentOpenEliteCareerBigId();
		EliteCareerSmall[] tmpItems1 = CCEntityFactory.createBySource<EliteCareerSmall>();
		tmpItems1 = tmpItems1.Where(a => a.eliteCareerBigId == currentOpenCareerBigId).
			OrderByDescending(a => a.id).ToArray();
		tmpItems = tmpItems.Where(a => a.careerBigId == careerSmall.careerBigId &&
			a.id <= tmpItems1[0].id).OrderBy(a => a.id).ToArray();
		int currentCareerId = 0;
		if (tmpItems != null)
		{
			currentCareerId = tmpItems[tmpItems.Length - 1].id;
		}
		float adjustSmallCompenNum = (currentCareerId - careerSmall.id) + 1;
		float totalHeight = 360;

		float tmpAllItemsHeight = tmpItems.Length * tmpItemHeight + tmpSpace * (tmpItems.Length + 1);
		float tmpJumpToAllItemsHeight = adjustSmallCompenNum * tmpItemHeight + tmpSpace * (adjustSmallCompenNum + 1);
		if (tmpAllItemsHeight < totalHeight)
		{
			tmpValue = 1;
		}
		else if(tmpJumpToAllItemsHeight < totalHeight)
		{
			tmpValue = 0;
		}
		else
		{
			tmpValue = (tmpJumpToAllItemsHeight - totalHeight) / (tmpAllItemsHeight - totalHeight);
		}
		scrollValue_ = tmpValue;
    }

    /// <summary>
    /// The scrollbar steps down from 1 by the elapsed frame time until one more step would pass the
    /// target. For a target of 0.25 at about 0.016 s per frame, that takes roughly 47 frames. After
    /// a 0.1 s pause it snaps to the exact value and clears the jump flag, so the next loadData
    /// computes a fresh target.
    /// </summary>
    private IEnumerator delaySetValue()
    {
        if (flagOfJumTo_)
        {
            float tmpValue = scrollValue_;
            float delayTime = 0;
            while (1 - delayTime >= tmpValue)
            {
                yield return new WaitForEndOfFrame();
                delayTime += GM.current.deltaTime;
                scrollBar_.value = 1 - delayTime;
            }
            yield return new WaitForSeconds(0.1f);
            scrollBar_.value = scrollValue_;
            flagOfJumTo_ = false;
        }
    }
}
