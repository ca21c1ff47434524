/*
 * A Unity UI panel that shows who takes set pieces for the current lineup: captain, penalty kick,
 * free kick, corner kick and both throw-ins. On Start it reads cards, starting card ids, lineup
 * data and match types from the enclosing LineupBoard, and it turns stored card ids into positions
 * in the starting-id array. It then fills each role's texts and RoleCardItem from the card at that
 * position. Select buttons open a PlacementBallersPositionBoard with an integer slot code. The
 * stepping methods cycle a role's index through the starting ids, and all but the captain's skip
 * cards whose first position is GK. Confirm runs a coroutine that applies a captain change,
 * refreshes the lineup board and destroys this panel.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PlacementBallersBoard : CCMaskBehaviour
{
    [SerializeField]
    private Text captainText_;
    [SerializeField]
    private Text penaltyKickStrengthText_;
    [SerializeField]
    private Text penaltyKickShootText_;
    [SerializeField]
    private Text freeKickPassText_;
    [SerializeField]
    private Text freeKickStrengthText_;
    [SerializeField]
    private Text freeKickSkillText_;
    [SerializeField]
    private Text CornerKickPassText_;
    [SerializeField]
    private Text CornerKickStrengthText_;
    [SerializeField]
    private Text rightLineBallPassText_;
    [SerializeField]
    private Text rightLineBallStrengthText_;
    [SerializeField]
    private Text rightLineBallSkillText_;
    [SerializeField]
    private Text leftLineBallPassText_;
    [SerializeField]
    private Text leftLineBallStrengthText_;
    [SerializeField]
    private Text leftLineBallSkillText_;
    [SerializeField]
    private Button captainSelectButton_;
    [SerializeField]
    private Button penaltyKickSelectButton_;
    [SerializeField]
    private Button freeKickSelectButton_;
    [SerializeField]
    private Button cornerSelectButton_;
    [SerializeField]
    protected Button rightThrowSelectButton_;
    [SerializeField]
    protected Button leftThrowSelectButton_;
    [SerializeField]
    private Button comfirmButton_;
    [SerializeField]
    protected RoleCardItem captiainRoleCardItem_;
    [SerializeField]
    protected RoleCardItem penaltyRoleCardItem_;
    [SerializeField]
    protected RoleCardItem freeRoleCardItem_;
    [SerializeField]
    protected RoleCardItem CornerRoleCardItem_;
    [SerializeField]
    protected RoleCardItem rightThrowItem_;
    [SerializeField]
    protected RoleCardItem leftThrowItem_;
    [SerializeField]
    protected GameObject captiainObj_;
    /// <summary>
    /// The seven index fields hold positions in cardStartingIds, not card ids. onload fills them
    /// through setIndex, and the stepping methods keep them within 0 to Length-1 by wrapping
    /// around.
    /// </summary>
    private int captianIndex;
    private int penaltyKickIndex;
    private int freeKickIndex;
    private int rightCornerKickIndex;
    private int leftCornerKickIndex;
    private int rightLineThrowIndex;
    private int leftLineThrowIndex;
    /// <summary>
    /// Grade bands are loaded once in Start. Each display method filters them to the shootStrength
    /// type to turn a summed attribute into a memo label.
    /// </summary>
    private DataToGrade[] dataToGrades;
    private int[] cardStartingIds;
    private Card[] cards;
    private Lineup lineup_;
    private LineupBoard lineupBoard;
    private LineupType lineupType_;
    /// <summary>
    /// This copy of captainCardId is taken in Start, before the position board can change the
    /// lineup. loadCardAbilityValue compares the lineup's current captain against it to detect a
    /// change.
    /// </summary>
    private int oldCaptainCardId;
    private LineupMatchType lineupMatchType_;
    private MatchType coreGameMatchType_;
    /// <summary>
    /// This field is only assigned when a captain change happens under the default match type.
    /// Otherwise it stays null, which is why its close step is guarded.
    /// </summary>
    private ServerBusyBoard busyBoard_;

    /// <summary>
    /// The order matters here. The LineupBoard must be found before cards, ids and lineup data are
    /// read, and both oldCaptainCardId and onload depend on lineup_. Button listeners are attached
    /// only after the first fill.
    /// </summary>
    private void Start()
	{
		dataToGrades = CCEntityFactory.createBySource<DataToGrade>();
		lineupBoard = UIExtend.CCFindInParents<LineupBoard>(this);
		cards = lineupBoard.getCards();
		lineupType_ = lineupBoard.getLinupType();
		cardStartingIds = lineupBoard.generateCardStartingIds();
		lineupMatchType_ = lineupBoard.getLineupMatchType();
		coreGameMatchType_ = lineupBoard.getcoreGameMatchType();
		// The captain block is visible when the lineup match type is the enum default, or when it
		// is Battle with a core match type other than Tactician. The same condition gates
		// setCaptainText in onload and the captain update in loadCardAbilityValue.
		captiainObj_.SetActive(lineupMatchType_ == default(LineupMatchType) || (lineupMatchType_ == LineupMatchType.Battle && !(coreGameMatchType_ == MatchType.Tactician)));
		lineup_ = lineupBoard.getLineupData();
		oldCaptainCardId = lineup_.captainCardId;
		onload();
		captainSelectButton_.onClick.AddListener(captainSelect);
		penaltyKickSelectButton_.onClick.AddListener(penaltyKickSelect);
		freeKickSelectButton_.onClick.AddListener(freeKickSelect);
		cornerSelectButton_.onClick.AddListener(cornerKickSelect);
		rightThrowSelectButton_.onClick.AddListener(rightThrowSelect);
		leftThrowSelectButton_.onClick.AddListener(leftThrowSelect);
		comfirmButton_.onClick.AddListener(confirmClick);
	}

    /// <summary>
    /// Indices are recomputed from the lineup's stored ids only when lineupType_ is the enum
    /// default. Otherwise the current index values are kept, which start at 0, the first starting
    /// card. Each shown role then looks up its card with FirstOrDefault, and the setters read that
    /// card's fields directly. Every starting id is therefore expected to have a matching entry in
    /// cards.
    /// </summary>
    public void onload() {
		if (lineupType_ == default(LineupType))
		{
			captianIndex = setIndex(lineup_.captainCardId);
			penaltyKickIndex = setIndex(lineup_.penaltyKickCardId);
			freeKickIndex = setIndex(lineup_.freeKickCardId);
			rightCornerKickIndex = setIndex(lineup_.rightCornerKickCardId);
			leftCornerKickIndex = setIndex(lineup_.leftCornerKickCardId);
			rightLineThrowIndex = setIndex(lineup_.rightLineThrowCardId);
			leftLineThrowIndex = setIndex(lineup_.leftLineThrowCardId);
		}
		if (lineupMatchType_ == default(LineupMatchType) || (lineupMatchType_ == LineupMatchType.Battle && coreGameMatchType_ != MatchType.Tactician))
		{
			setCaptainText();
		}
		int penaltyKickCardId = cardStartingIds[penaltyKickIndex];
		Card penaltyKickTaker = cards.FirstOrDefault(a => a.id == penaltyKickCardId);
		setPenaltyKickText(penaltyKickTaker);
		int freeKickCardId = cardStartingIds[freeKickIndex];
		Card freeKickTaker = cards.FirstOrDefault(a => a.id == freeKickCardId);
		setFreeKickText(freeKickTaker);
		int rightCornerKickCardId = cardStartingIds[rightCornerKickIndex];
		Card rightCornerKickTaker = cards.FirstOrDefault(a => a.id == rightCornerKickCardId);
		setRightCornerKickText(rightCornerKickTaker);
		int rightLineThrowCardId = cardStartingIds[rightLineThrowIndex];
		Card rightLineThrowTaker = cards.FirstOrDefault(a => a.id == rightLineThrowCardId);
		setRightLineThrowText(rightLineThrowTaker);
		int leftLineThrowCardId = cardStartingIds[leftLineThrowIndex];
		Card leftLineThrowTaker = cards.FirstOrDefault(a => a.id == leftLineThrowCardId);
		setLeftLineThrowText(leftLineThrowTaker);
	}

    /// <summary>
    /// Searches the board's starting ids in order and returns the first position holding cardId. An
    /// id that is not found maps to 0, so that role shows the first starting card. For example,
    /// with ids {11, 42, 7}, cardId 7 gives 2 and cardId 99 gives 0.
    /// </summary>
    private int setIndex(int cardId)
	{
		for (int i = 0, count = lineupBoard.generateCardStartingIds().Length; i < count; i++)
		{
			if (lineupBoard.generateCardStartingIds()[i] == cardId)
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Opens the position board as a child of this panel's transform and passes it a slot code. The
	/// codes used here are 1 for captain, 2 for free kick, 3 for right throw, 4 for corner, 5 for
	/// penalty and 6 for left throw.
	/// </summary>
	private void positionSelect(int index)
	{
		CMM.current.ui.show<PlacementBallersPositionBoard>(transform).onload(index);
	}

    private void captainSelect() {
		positionSelect(1);
	}

	/// <summary>
	/// Moves back one position, wrapping from 0 to the last index. With 3 starting ids, index 0
	/// becomes 2. Unlike the other roles, captain stepping does not skip goalkeepers.
	/// </summary>
	private void captianGoLeft()
	{
		captianIndex--;
		if (captianIndex < 0)
		{
			captianIndex = cardStartingIds.Length - 1;
		}
		setCaptainText();
	}

	private void captianGoRight()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		captianIndex++;
		if (captianIndex >= cardStartingIds.Length)
		{
			captianIndex = 0;
		}
		setCaptainText();
	}

    /// <summary>
    /// A captainSkill of 0 blanks the text. Any other value creates that CaptainSkill entity and
    /// shows its memo. The card item is loaded in both cases.
    /// </summary>
    private void setCaptainText()
	{
		int captianCardId = cardStartingIds[captianIndex];
		Card captain = cards.FirstOrDefault(a => a.id == captianCardId);
		if (captain.captainSkill == 0)
		{
			captainText_.text = "";
		}
		else
		{
			CaptainSkill captainSkill = CCEntityFactory.create<CaptainSkill>(captain.captainSkill);
			captainText_.text = captainSkill.memo;
		}
		captiainRoleCardItem_.loadData(captain);
	}

	private void penaltyKickSelect()
	{
		positionSelect(5);
	}

	/// <summary>
	/// Steps back with wraparound, and if the new card's first position is GK it calls itself to
	/// step again, so a run of goalkeepers is passed over. For example, with 4 ids and a GK at
	/// index 0, index 1 moves to 0, finds the GK, and ends at 3.
	/// </summary>
	private void penaltyKickGoLeft()
	{
		penaltyKickIndex--;
		if (penaltyKickIndex < 0)
		{
			penaltyKickIndex = cardStartingIds.Length - 1;
		}
		int penaltyKickCardId = cardStartingIds[penaltyKickIndex];
		Card penaltyKickTaker = cards.FirstOrDefault(a => a.id == penaltyKickCardId);
		if (penaltyKickTaker.footballerPosition1 == CardPostion.GK)
		{
			penaltyKickGoLeft();
		}
		else
		{
			setPenaltyKickText(penaltyKickTaker);
		}
	}

	/// <summary>
	/// The click sound plays before the index moves. Because the goalkeeper skip recurses through
	/// this method, the sound plays again for each skipped card.
	/// </summary>
	private void penaltyKickGoRight()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		penaltyKickIndex++;
		if (penaltyKickIndex >= cardStartingIds.Length)
		{
			penaltyKickIndex = 0;
		}
		int penaltyKickCardId = cardStartingIds[penaltyKickIndex];
		Card penaltyKickTaker = cards.FirstOrDefault(a => a.id == penaltyKickCardId);
		if (penaltyKickTaker.footballerPosition1 == CardPostion.GK)
		{
			penaltyKickGoRight();
		}
		else
		{
			setPenaltyKickText(penaltyKickTaker);
		}
	}

    /// <summary>
    /// The strength label comes from the shootStrength band where min &lt; sum &lt;= max. For a
    /// band (60, 80], a sum of 80 matches and 60 does not. The loop never breaks, so when bands
    /// overlap the last match wins. When no band matches, the label keeps its previous text. The
    /// shoot label shows the plain "shoot" sum.
    /// </summary>
    private void setPenaltyKickText(Card card)
	{
		int attributeSum = card.getAttributeSum("shootStrength");
		DataToGrade[] strengthBands = (from a in dataToGrades
		where a.type == dataType.shootStrength
		select a).ToArray();
		foreach (DataToGrade band in strengthBands)
		{
			if (attributeSum > band.minValue && attributeSum <= band.maxValue)
			{
				penaltyKickStrengthText_.text = $"{band.memo}";
			}
		}
		penaltyKickShootText_.text = card.getAttributeSum("shoot").ToString();
		penaltyRoleCardItem_.loadData(card);
	}

    private void freeKickSelect()
	{
		positionSelect(2);
	}

	private void freeKickGoLeft()
	{
		freeKickIndex--;
		if (freeKickIndex < 0)
		{
			freeKickIndex = cardStartingIds.Length - 1;
		}
		int freeKickCardId = cardStartingIds[freeKickIndex];
		Card freeKickTaker = cards.FirstOrDefault(a => a.id == freeKickCardId);
		if (freeKickTaker.footballerPosition1 == CardPostion.GK)
		{
			freeKickGoLeft();
		}
		else
		{
			setFreeKickText(freeKickTaker);
		}
	}

	private void freeKickGoRight()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		freeKickIndex++;
		if (freeKickIndex >= cardStartingIds.Length)
		{
			freeKickIndex = 0;
		}
		int freeKickCardId = cardStartingIds[freeKickIndex];
		Card freeKickTaker = cards.FirstOrDefault(a => a.id == freeKickCardId);
		if (freeKickTaker.footballerPosition1 == CardPostion.GK)
		{
			freeKickGoRight();
		}
		else
		{
			setFreeKickText(freeKickTaker);
		}
	}

    /// <summary>
    /// When the first skill's skillType is 6, the pass and strength labels are hidden and the skill
    /// name is shown in their place. Otherwise the reverse happens. In that branch the label named
    /// pass shows the "shoot" sum, and the strength label uses the same band rule as the penalty
    /// display.
    /// </summary>
    private void setFreeKickText(Card card)
	{
		CardSkill skill = CCEntityFactory.create<CardSkill>(card.skillId1);
		if (skill.skillType == 6)
		{
			freeKickPassText_.gameObject.SetActive(false);
			freeKickStrengthText_.gameObject.SetActive(false);
			freeKickSkillText_.gameObject.SetActive(true);
			freeKickSkillText_.text = skill.name;
		}
		else
		{
			freeKickPassText_.gameObject.SetActive(true);
			freeKickStrengthText_.gameObject.SetActive(true);
			freeKickSkillText_.gameObject.SetActive(false);
			freeKickPassText_.text = card.getAttributeSum("shoot").ToString();
			int attributeSum = card.getAttributeSum("shootStrength");
			DataToGrade[] strengthBands = (from a in dataToGrades
			where a.type == dataType.shootStrength
			select a).ToArray();
			foreach (DataToGrade band in strengthBands)
			{
				if (attributeSum > band.minValue && attributeSum <= band.maxValue)
				{
					freeKickStrengthText_.text = $"{band.memo}";
				}
			}
		}
		freeRoleCardItem_.loadData(card);
	}

    private void cornerKickSelect()
	{
		positionSelect(4);
	}

	private void rightCornerKickGoLeft()
	{
		rightCornerKickIndex--;
		if (rightCornerKickIndex < 0)
		{
			rightCornerKickIndex = cardStartingIds.Length - 1;
		}
		int rightCornerKickCardId = cardStartingIds[rightCornerKickIndex];
		Card rightCornerKickTaker = cards.FirstOrDefault(a => a.id == rightCornerKickCardId);
		if (rightCornerKickTaker.footballerPosition1 == CardPostion.GK)
		{
			rightCornerKickGoLeft();
		}
		else
		{
			setRightCornerKickText(rightCornerKickTaker);
		}
	}

	private void rightCornerKickGoRight()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		rightCornerKickIndex++;
		if (rightCornerKickIndex >= cardStartingIds.Length)
		{
			rightCornerKickIndex = 0;
		}
		int rightCornerKickCardId = cardStartingIds[rightCornerKickIndex];
		Card rightCornerKickTaker = cards.FirstOrDefault(a => a.id == rightCornerKickCardId);
		if (rightCornerKickTaker.footballerPosition1 == CardPostion.GK)
		{
			rightCornerKickGoRight();
		}
		else
		{
			setRightCornerKickText(rightCornerKickTaker);
		}
	}

    /// <summary>
    /// The corner display has no skill branch. It always shows the passBall sum and the
    /// shootStrength band memo, with the last matching band winning.
    /// </summary>
    private void setRightCornerKickText(Card card)
	{
		CornerKickPassText_.text = card.getAttributeSum("passBall").ToString();
		int attributeSum = card.getAttributeSum("shootStrength");
		DataToGrade[] strengthBands = (from a in dataToGrades
		where a.type == dataType.shootStrength
		select a).ToArray();
		foreach (DataToGrade band in strengthBands)
		{
			if (attributeSum > band.minValue && attributeSum <= band.maxValue)
			{
				CornerKickStrengthText_.text = $"{band.memo}";
			}
		}
		CornerRoleCardItem_.loadData(card);
	}

    private void rightThrowSelect()
	{
		positionSelect(3);
	}

    /// <summary>
    /// Only forward stepping exists for the right throw. It wraps past the last index to 0 and
    /// recurses to skip cards whose first position is GK, like the other takers.
    /// </summary>
    private void rightThrowButton_click()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		rightLineThrowIndex++;
		if (rightLineThrowIndex >= cardStartingIds.Length)
		{
			rightLineThrowIndex = 0;
		}
		int rightLineThrowCardId = cardStartingIds[rightLineThrowIndex];
		Card rightLineThrowTaker = cards.FirstOrDefault(a => a.id == rightLineThrowCardId);
		if (rightLineThrowTaker.footballerPosition1 == CardPostion.GK)
		{
			rightThrowButton_click();
		}
		else
		{
			setRightLineThrowText(rightLineThrowTaker);
		}
	}

    private void leftThrowSelect()
	{
		positionSelect(6);
	}

    private void leftThrowButton_click()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		leftLineThrowIndex++;
		if (leftLineThrowIndex >= cardStartingIds.Length)
		{
			leftLineThrowIndex = 0;
		}
		int leftLineThrowCardId = cardStartingIds[leftLineThrowIndex];
		Card leftLineThrowTaker = cards.FirstOrDefault(a => a.id == leftLineThrowCardId);
		if (leftLineThrowTaker.footballerPosition1 == CardPostion.GK)
		{
			leftThrowButton_click();
		}
		else
		{
			setLeftLineThrowText(leftLineThrowTaker);
		}
	}

    /// <summary>
    /// A first skill with skillType 9 replaces the pass and strength labels with the skill name.
    /// Otherwise the labels show the passBall sum and the shootStrength band memo. The left throw
    /// setter below follows the same pattern with its own widgets.
    /// </summary>
    private void setRightLineThrowText(Card card)
	{
		CardSkill skill = CCEntityFactory.create<CardSkill>(card.skillId1);
		if (skill.skillType == 9)
		{
			rightLineBallPassText_.gameObject.SetActive(false);
			rightLineBallStrengthText_.gameObject.SetActive(false);
			rightLineBallSkillText_.gameObject.SetActive(true);
			rightLineBallSkillText_.text = skill.name;
		}
		else
		{
			rightLineBallPassText_.gameObject.SetActive(true);
			rightLineBallStrengthText_.gameObject.SetActive(true);
			rightLineBallSkillText_.gameObject.SetActive(false);
			rightLineBallPassText_.text = card.getAttributeSum("passBall").ToString();
			int attributeSum = card.getAttributeSum("shootStrength");
			DataToGrade[] strengthBands = (from a in dataToGrades
			where a.type == dataType.shootStrength
			select a).ToArray();
			foreach (DataToGrade band in strengthBands)
			{
				if (attributeSum > band.minValue && attributeSum <= band.maxValue)
				{
					rightLineBallStrengthText_.text = $"{band.memo}";
				}
			}
		}
		rightThrowItem_.loadData(card);
	}

    private void setLeftLineThrowText(Card card)
	{
		CardSkill skill = CCEntityFactory.create<CardSkill>(card.skillId1);
		if (skill.skillType == 9)
		{
			leftLineBallPassText_.gameObject.SetActive(false);
			leftLineBallStrengthText_.gameObject.SetActive(false);
			leftLineBallSkillText_.gameObject.SetActive(true);
			leftLineBallSkillText_.text = skill.name;
		}
		else
		{
			leftLineBallPassText_.gameObject.SetActive(true);
			leftLineBallStrengthText_.gameObject.SetActive(true);
			leftLineBallSkillText_.gameObject.SetActive(false);
			leftLineBallPassText_.text = card.getAttributeSum("passBall").ToString();
			int attributeSum = card.getAttributeSum("shootStrength");
			DataToGrade[] strengthBands = (from a in dataToGrades
			where a.type == dataType.shootStrength
			select a).ToArray();
			foreach (DataToGrade band in strengthBands)
			{
				if (attributeSum > band.minValue && attributeSum <= band.maxValue)
				{
					leftLineBallStrengthText_.text = $"{band.memo}";
				}
			}
		}
		leftThrowItem_.loadData(card);
	}

    /// <summary>
    /// StartCoroutine runs loadCardAbilityValue immediately up to its first yield. When no captain
    /// change causes a yield, the panel is already destroyed before the guide checks below run, and
    /// those checks only use the global GM and CMM managers. Guide 2505 is closed once it is no
    /// longer needed. The guide-back panel is shown only if 2506 is not needed either.
    /// </summary>
    private void confirmClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		StartCoroutine(loadCardAbilityValue());
		if (!GM.current.playerClub.needGuide(2505))
		{
			GM.current.playerClub.closeGuide(2505);
			if (!GM.current.playerClub.needGuide(2506))
			{
				CMM.current.ui.show<GuideStepPalacementBack>();
			}
		}
	}

	/// <summary>
	/// The captain id is read fresh from the board, because the position board may have changed it
	/// since Start. A changed captain under the captain-visible condition is stored on playerClub.
	/// Under the default match type, a ServerBusyBoard is also shown and each card's
	/// newAbilityValue is copied into abilityValue.
	/// </summary>
	private IEnumerator loadCardAbilityValue()
	{
		int captainCardId = lineupBoard.getLineupData().captainCardId;
		if (oldCaptainCardId != captainCardId && (lineupBoard.getLineupMatchType() == default(LineupMatchType) || (lineupMatchType_ == LineupMatchType.Battle && coreGameMatchType_ != MatchType.Tactician)))
		{
			GM.current.playerClub.gameCaptainCardId = captainCardId;
			if (lineupBoard.getLineupMatchType() == default(LineupMatchType))
			{
				busyBoard_ = CMM.current.ui.show<ServerBusyBoard>(CMM.current.uiStay.gameObject.transform);
				for (int i = 0; i < lineupBoard.getCards().Length; i++)
				{
					lineupBoard.getCards()[i].abilityValue = lineupBoard.getCards()[i].newAbilityValue;
					// The copy yields after every card, so N cards take N frames to finish. The
					// busy board stays up for that whole time.
					yield return new WaitForEndOfFrame();
				}
			}
		}
		// busyBoard_ is null unless the branch above showed it, so skipping the close is the
		// normal path when the captain is unchanged.
		if (busyBoard_ != null)
		{
			UIExtend.CCClose(busyBoard_.transform, true);
		}
		// Card positions and captain skill on the lineup board are refreshed only after any
		// ability values have been copied. This way the refresh sees the updated values.
		lineupBoard.tacticAndFormationArea.OnCardPositionChanged();
		lineupBoard.refreshCaptainSkill(true);
		// DestroyImmediate removes this panel as the coroutine's last step. Code that runs after
		// the coroutine finishes must not touch this component.
		UnityEngine.Object.DestroyImmediate(transform.gameObject);
	}

	/// <summary>
	/// Replaces each index field in place with the card id found at that position in
	/// cardStartingIds. For example, an index of 2 over ids {11, 42, 7} becomes 7. Afterwards the
	/// fields hold card ids rather than positions, so they must not be used as array indices until
	/// onload recomputes them.
	/// </summary>
	private void returnDataToLocal(LineupType lineupType)
	{
		captianIndex = cardStartingIds[captianIndex];
		penaltyKickIndex = cardStartingIds[penaltyKickIndex];
		freeKickIndex = cardStartingIds[freeKickIndex];
		rightCornerKickIndex = cardStartingIds[rightCornerKickIndex];
		leftCornerKickIndex = cardStartingIds[leftCornerKickIndex];
		rightLineThrowIndex = cardStartingIds[rightLineThrowIndex];
		leftLineThrowIndex = cardStartingIds[leftLineThrowIndex];
	}
}
