/*
 * Drives one selectable stage row in the elite career list. The list calls flagOfJumpTo and
 * getFlagOfOpenBigCareer before loadData, because loadData and the click handler read those flags.
 * loadData works out whether the stage is reachable, greys it out if not, and fills the star panel
 * and reward slots. A click (SyncClick) runs a chain of gates and opens the match board only if
 * all of them pass. The skip button opens a skip board for the same stage.
 */
using System.Collections;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class EliteCarrerLeagueClubItem : CCButtonClickBehaviour 
{
        
    [SerializeField]
    protected Image clubAvatar_;
    
    [SerializeField]
    protected Text clubName_;

    [SerializeField]
    protected StarPanel starPanel_;

    [SerializeField]
    protected GameObject jumpToFx_;

    [SerializeField]
    protected GameObject GuideFX_;

    [SerializeField]
    protected LeagueFirstDropItem[] leagueFirstDropItem_;

    [SerializeField]
    protected Button conditionSkipButton_;
    
    private EliteCareerSmall data_;
    
    private bool flagOfJumpTo_;
    
    private bool flagOfIsOpen;

    private int careerBig_;

	void Start () 
    {
        conditionSkipButton_.onClick.AddListener(conditionSkipButton_click);
    }

	/// <summary>
	/// A stage is open only up to one past the player's cleared elite id. For example, with
	/// eliteCareer 5, stages 1 to 6 are open and stage 7 is greyed and loses its skip button.
	/// </summary>
	public void loadData(EliteCareerSmall data, bool isLast = false) 
    {
		data_ = data;
		careerBig_ = CCEntityFactory.createBySource<CareerBig>().Length;
		int eliteCareer = GM.current.playerClub.eliteCareer;
		if (data.id > eliteCareer + 1)
		{
			flagOfIsOpen = false;
			clubAvatar_.color = Color.black;
			clubName_.color = new Color32(152, 152, 152, 255);
			conditionSkipButton_.gameObject.SetActive(false);
		}
		else
		{
			conditionSkipButton_.gameObject.SetActive(true);
			flagOfIsOpen = true;
		}
		jumpToFx_.gameObject.SetActive(false);
		if (flagOfJumpTo_)
		{
			jumpToFx_.gameObject.SetActive(true);
		}
		// A second lock: if the open elite chapter equals the open normal chapter, this stage is
		// in that chapter, and the CareerBig count differs from that id, the row is greyed again.
		// SyncClick repeats this test to block the click.
		if (GM.current.playerClub.getCurrentOpenEliteCareerBigId() == GM.current.playerClub.getCurrentOpenCareerBigId())
		{
			if (data.eliteCareerBigId == GM.current.playerClub.getCurrentOpenEliteCareerBigId())
			{
				if (careerBig_ != GM.current.playerClub.getCurrentOpenEliteCareerBigId())
				{
					clubAvatar_.color = Color.black;
					clubName_.color = new Color32(152, 152, 152, 255);
					jumpToFx_.gameObject.SetActive(false);
					conditionSkipButton_.gameObject.SetActive(false);
				}
			}
		}
		
        clubAvatar_.overrideSprite = CMM.current.ui.createSprite<ClubAvatar>(data.badgeId);
        clubName_.text = data.name;

        int stars = data.getStars();
        starPanel_.setStar(stars);

        // A fully starred stage (3 stars) has nothing left to skip toward, so its skip button is
        // hidden even when the stage is open.
        if (stars == 3)
        {
            conditionSkipButton_.gameObject.SetActive(false);
        }
		// The first two drop slots are reset to hidden, so slots left over from a previous load
		// don't stay visible.
		for (int i = 0; i < 2; i++)
		{
			leagueFirstDropItem_[i].gameObject.SetActive(false);
		}
		// A stage with no stars shows its first-clear rewards. Once it has stars, the branch below
		// shows only Card and CardSoulStone entries from the regular group, packed into
		// consecutive slots until the slots run out.
		if (stars <= 0)
		{
			if (data.firstRewardId > 0)
			{
				int length = data.firstItemGroup.groupItems.Length;
				for (int i = 0; i < length; i++)
				{
					leagueFirstDropItem_[i].gameObject.SetActive(true);
					leagueFirstDropItem_[i].loadData(data.firstItemGroup.groupItems[i]);
					if (length > 2)
					{
						break;
					}
				}
			}
		}
		else
		{
			int length = data.itemGroup.groupItems.Length;
			int slot = 0;
			for (int i = 0; i < length && slot < leagueFirstDropItem_.Length; i++)
			{
				if (data.itemGroup.groupItems[i].type == ClassType.Card || data.itemGroup.groupItems[i].type == ClassType.CardSoulStone)
				{
					leagueFirstDropItem_[slot].gameObject.SetActive(true);
					leagueFirstDropItem_[slot].loadData(data.itemGroup.groupItems[i]);
					slot++;
				}
			}
		}
	}

	public void flagOfJumpTo(bool flagOfJumpTo)
	{
		flagOfJumpTo_ = flagOfJumpTo;
	}

	public void alreadyExecuteJumpTo(bool alreadyExe)
	{
		
	}
	private bool flagOfOpenBigCareer_ = true;

	private int openClubLevel_ = -1;
	/// <summary>
	/// The list passes these values only to its last row, so every other row keeps the defaults
	/// (open, level -1).
	/// </summary>
	public void getFlagOfOpenBigCareer( bool flagOfOpenBigCareer, int openClubLevel)
	{
		flagOfOpenBigCareer_ = flagOfOpenBigCareer;
		openClubLevel_ = openClubLevel;
	}

    /// <summary>
    /// The gates run in a fixed order and the first failure shows its message and stops: the
    /// normal-chapter lock, then the club-level lock, then the previous-stage lock. Only a stage
    /// that passes all three opens EliteCarrerSmallMatchBoard with this row's data.
    /// </summary>
    protected override IEnumerator SyncClick() 
    {
		if (GM.current.playerClub.getCurrentOpenEliteCareerBigId() == GM.current.playerClub.getCurrentOpenCareerBigId())
		{
			if (data_.eliteCareerBigId == GM.current.playerClub.getCurrentOpenEliteCareerBigId())
			{
				if (careerBig_ != GM.current.playerClub.getCurrentOpenEliteCareerBigId())
				{
					CMM.current.ui.showSingletonMessage(l.localize("通关普通章节的所有关卡后开启!"), 1.5f);
					yield break;
				}
			}
		}
        if (!flagOfOpenBigCareer_)
        {
	        CMM.current.ui.showSingletonMessage(openClubLevel_ + l.localize("级开启当前关卡比赛!"), 1.5f);
	        yield break;
        }
		if (flagOfIsOpen == false)
		{
			CMM.current.ui.showSingletonMessage(l.localize("需通关前一关卡才能开启当前关卡比赛!"), 1.5f);
			yield break;
		}
		var difficultBoard = CMM.current.ui.show<EliteCarrerSmallMatchBoard>();

		difficultBoard.transform.CCShow(true);
		difficultBoard.loadData(data_);
		
		yield return new WaitForEndOfFrame();
    }

    private void conditionSkipButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<ConditionSkipBoard>().loadData(data_, MatchType.EliteCarrer);
    }
}
