/*
 * Fills one practice-list entry from a PRIVORAPracticeData and handles its buttons. loadData picks
 * sprites by lineupId, marks the entry as adopted from per-level progress, sets localized attack
 * and defend descriptions, and lights stars up to the level. clubInfoClick builds a
 * PRIVORATeamData for the opponent from the stored data and opens a PRIVORARankLineupBoard.
 * rankClick runs SetRentCoach, then loadSelfLineupData rebuilds the player club's cards and lineup
 * under the practice card limit and opens PRIVORALineupBoard. Both paths read and write the shared
 * DFCGM.current.PRIVORAPlayerClub.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One opponent entry in the practice list; loadData must run before any button is clicked, since
/// every handler reads the stored PRIVORAPracticeData.
/// </summary>
public class PRIVORAPracticeCell : MonoBehaviour
{
	[SerializeField]
	protected Image name_;
	[SerializeField]
	protected Text nameTxt;

	[SerializeField]
	protected Text title;

	[SerializeField]
	protected Image iconImage;
	[SerializeField]
	protected Text attackTxt_;
	[SerializeField]
	protected Text defensekTxt_;


	[SerializeField]
	protected Button clubInfoBtn;

	[SerializeField]
	protected Button rankBtn;

	private PRIVORAPracticeData privoRaPracticeData_;

	[SerializeField]
	protected string[] attackDescTxt_;

	[SerializeField]
	protected string[] defensekDescTxt_;

	[SerializeField]
	protected GameObject[] starObj;

	[SerializeField]
	protected GameObject isAdoptObj;

    [SerializeField]
    protected Button attackDescBtn_;

    [SerializeField]
	protected GameObject[] descObj;

	bool isChange = false;

	private void Awake()
	{
		// In debug state the club info and attack description buttons are hidden, so their
		// handlers, though still registered in Start, cannot be reached.
		if (CMM.current.getDebugState())
		{
			clubInfoBtn.gameObject.SetActive(false);
            attackDescBtn_.gameObject.SetActive(false);
        }
	}

	private void Start()
	{
		clubInfoBtn.onClick.AddListener(clubInfoClick);
		rankBtn.onClick.AddListener(rankClick);
        attackDescBtn_.onClick.AddListener(attackDescClick);
    }

	public void loadData(PRIVORAPracticeData privoRaPracticeData, int[] index, PracticeLevel level)
	{
		privoRaPracticeData_ = privoRaPracticeData;
		name_.sprite = CMM.current.ui.createSprite<PracticeTitle>(privoRaPracticeData.lineupId);
		nameTxt.text = privoRaPracticeData.name;

		title.text = privoRaPracticeData.title;
		clubInfoBtn.image.sprite = CMM.current.ui.createSprite<PracticeFormation>(privoRaPracticeData.lineupId);
		iconImage.sprite = CMM.current.ui.createSprite<PracticeBadge>(privoRaPracticeData.lineupId);
		// Progress is read at (int)level - 1, so level 2 reads index[1]; the marker shows when
		// that value is at least this entry's id, e.g. progress 4 marks ids 1 to 4.
		isAdoptObj.SetActive(index[(int)level - 1] >= privoRaPracticeData.id);
        // Detailed attack types are folded into the coarser PRIVORATacticsfTipAttackMaxType first, so
        // attackDescTxt_ is indexed by that enum, not by PRIVORATacticsAttackType.
        PRIVORATacticsfTipAttackMaxType ttype = showAttackMaxType(privoRaPracticeData.dFCNPCTeamPractice.newTacticsAttackId);
        attackTxt_.text = DFCI.TechnicalTermlocalize(attackDescTxt_[Convert.ToInt32(ttype)]);

        // The defend id is used directly as the array index, so defensekDescTxt_ needs one entry
        // per PRIVORATacticsDefendType value in enum order.
        defensekTxt_.text = DFCI.TechnicalTermlocalize(defensekDescTxt_[Convert.ToInt32(privoRaPracticeData.dFCNPCTeamPractice.newTacticsDefendId)]);
        // Stars up to the level are on and the rest off: level 2 turns on starObj[0] and
        // starObj[1].
        for (int i = 0; i < starObj.Length; i++)
        {
			starObj[i].SetActive(i <= (int)level - 1);
        }
    }

	/// <summary>
	/// Middle and LongPass map one to one, and each AI, Head and Ground variant of a direction
	/// collapses to that direction. Any other value yields None, which still indexes
	/// attackDescTxt_, so the array needs an entry at None's position.
	/// </summary>
	PRIVORATacticsfTipAttackMaxType showAttackMaxType(PRIVORATacticsAttackType attackType)
	{
		PRIVORATacticsfTipAttackMaxType ttype = PRIVORATacticsfTipAttackMaxType.None;
		switch (attackType)
		{
			
			case PRIVORATacticsAttackType.Middle:
				ttype = PRIVORATacticsfTipAttackMaxType.Middle;
				break;
			case PRIVORATacticsAttackType.LongPass:
				ttype = PRIVORATacticsfTipAttackMaxType.LongPass;
				break;
			case PRIVORATacticsAttackType.SideAI:
			case PRIVORATacticsAttackType.SideHead:
			case PRIVORATacticsAttackType.SideGround:
				ttype = PRIVORATacticsfTipAttackMaxType.Side;
				break;
			case PRIVORATacticsAttackType.RightAI:
			case PRIVORATacticsAttackType.RightHead:
			case PRIVORATacticsAttackType.RightGround:
				ttype = PRIVORATacticsfTipAttackMaxType.Right;
				break;
			case PRIVORATacticsAttackType.LeftAI:
			case PRIVORATacticsAttackType.LeftHead:
			case PRIVORATacticsAttackType.LeftGround:
				ttype = PRIVORATacticsfTipAttackMaxType.Left;
				break;
			default:
				break;
		}

		return ttype;
	}

	private void clubInfoClick()
	{
		var _lineupUI = CMM.current.ui.show<PRIVORARankLineupBoard>("Prefabs/UI/Lineup/");
		// The opponent team is filled from the stored practice data, but borderId comes from the
		// player's own club.
		var t = new PRIVORATeamData();
		t.name = privoRaPracticeData_.name;
		t.badgeId = privoRaPracticeData_.lineupId;
		t.jerseyId = privoRaPracticeData_.dFCNPCTeamPractice.jerseyId;
		t.id = privoRaPracticeData_.id;
		t.borderId = DFCGM.current.PRIVORAPlayerClub.borderId;
		t.lineup = privoRaPracticeData_.dFCNPCTeamPractice;
		// The cards get their team first here; the qualify score and fetter fields are then set on
		// t before getPracticeFetters receives t.teamFetterOpen.
		var cards = privoRaPracticeData_.getAllcard();
		for (int i = 0; i < cards.Length; i++)
		{
			cards[i].setTeam(t);
		}
		t.qualifySocre = DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifySocre;
		t.fetterOpenQualifyScore = DFCGM.current.PRIVORAPlayerClub.fetterOpenQualifyScore;
		t.fetterOpenSign = DFCGM.current.PRIVORAPlayerClub.fetterOpenSign;
		t.matchAttrs = DFCGM.current.getPracticeFetters(DFCGM.current.PRIVORAPlayerClub.matchAttrs, t.lineup.cardStartingIds, cards, t.teamFetterOpen);

		_lineupUI.loadData(t, cards, privoRaPracticeData_.cardArmors, PRIVORAMatchType.Practice);
	}

	private void attackDescClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORAPracticeStragegyInfo>("Prefabs/UI/Practice/").onload(privoRaPracticeData_.id, privoRaPracticeData_.level);
    }

	private void rankClick()
	{
		// SetRentCoach runs before the lineup is rebuilt, so it acts on the club state from before
		// this practice selection.
		DFCGM.current.PRIVORAPlayerClub.SetRentCoach();
        loadSelfLineupData();
    }

	public void loadSelfLineupData()
	{
		CMM.current.playSoundEffect("Audio/hitButton");

		// Cards and lineup are cleared first so that nothing from another mode survives if a later
		// step fails.
		DFCGM.current.PRIVORAPlayerClub.cards = null;
		DFCGM.current.PRIVORAPlayerClub.lineup = null;
		// Only cards with displayLevelLimit 1 and an ability value not above cardLimits are kept;
		// e.g. cardLimits 3 keeps values 0 through 3.
		PRIVORACard[] cards = DFCGM.current.PRIVORAPlayerClub.allCards.Where(a => a.displayLevelLimit == 1 && (int)a.FIFAAbilityEnumValue <= privoRaPracticeData_.cardLimits).ToArray();
		DFCGM.current.PRIVORAPlayerClub.cards = DFCGM.current.PRIVORAPlayerClub.CloneCards(cards);
		// The key joins channel, area, account and practice id, so each account keeps a separate
		// saved lineup per practice.
		var data = PRIVORADiskDataFactory.createFromDisk<PRIVORASysDiskPracticeData>(string.Format("{0}_{1}_{2}_{3}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId, privoRaPracticeData_.id) + "_PRIVORASysDiskPracticeData");
		if (data != null)
		{
			// A saved lineup is reused only if checkLineUp accepts it against the filtered cards;
			// otherwise, as when nothing is saved, a shallow copy of the first dFClineupList
			// lineup with the getPctice items is used.
			if (DFCGM.current.PRIVORAPlayerClub.checkLineUp(data.privoRaLineup, DFCGM.current.PRIVORAPlayerClub.cards))
			{
				DFCGM.current.PRIVORAPlayerClub.lineup = data.privoRaLineup;
				DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems = data.privoRaLineupItem;
			}
			else
			{
				DFCGM.current.PRIVORAPlayerClub.lineup = DFCGM.current.PRIVORAPlayerClub.dFClineupList[0].lineup.ShallowCopy();
				DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems = DFCGM.current.PRIVORAPlayerClub.getPctice();
			}
		}
		else
		{
			DFCGM.current.PRIVORAPlayerClub.lineup = DFCGM.current.PRIVORAPlayerClub.dFClineupList[0].lineup.ShallowCopy();
			DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems = DFCGM.current.PRIVORAPlayerClub.getPctice();
		}

		// Items are applied to the cards before setPcticeItem and the match type are set, and
		// setPracticeData follows loadData on the opened board.
		DFCGM.current.PRIVORAPlayerClub.setAllCardsLineupItem(DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems, DFCGM.current.PRIVORAPlayerClub.lineup, DFCGM.current.PRIVORAPlayerClub.cards);
		DFCGM.current.PRIVORAPlayerClub.setPcticeItem(DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems, false);
		DFCGM.current.PRIVORAPlayerClub.matchType = PRIVORAGameMatchType.Practice;
		PRIVORALineupBoard lineup = CMM.current.ui.show<PRIVORALineupBoard>("Prefabs/UI/Lineup/");
		lineup.loadData(DFCGM.current.PRIVORAPlayerClub.lineup, DFCGM.current.PRIVORAPlayerClub.cards, PRIVORALineupMatchType.Practice);
		lineup.setPracticeData(privoRaPracticeData_);
	}
}
