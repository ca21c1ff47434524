/*
 * Shows, for each set-piece role in a lineup, which starting card holds it, with that card's
 * shooting, passing or skill details. Start pulls the grade table, the cards, the starting card
 * ids and the lineup from the nearest parent lineup board, and onload turns each role's stored
 * card id into an index into the starting ids and fills the panels. The role indices are the
 * shared state: each GoLeft/GoRight method moves one index with wrap-around, skipping goalkeepers,
 * and then redraws that role's panel. The select buttons open a position board, and confirm
 * refreshes the parent board and destroys this panel.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAPlacementBallersBoard : PRIVORAMaskBehaviour
{

    /// <summary>
    /// Text fields for each role. The throw-in and free-kick groups hold a pass text and a strength
    /// text plus a skill text, and only one of these two displays is active at a time.
    /// </summary>
    [SerializeField] private Text captainText_;
    [SerializeField] private Text penaltyKickStrengthText_;
    [SerializeField] private Text penaltyKickShootText_;
    [SerializeField] private Text freeKickPassText_;
    [SerializeField] private Text freeKickStrengthText_;
    [SerializeField] private Text freeKickSkillText_;
    [SerializeField] private Text CornerKickPassText_;
    [SerializeField] private Text CornerKickStrengthText_;
    [SerializeField] private Text rightLineBallPassText_;
    [SerializeField] private Text rightLineBallStrengthText_;
    [SerializeField] private Text rightLineBallSkillText_;
    [SerializeField] private Text leftLineBallPassText_;
    [SerializeField] private Text leftLineBallStrengthText_;
    [SerializeField] private Text leftLineBallSkillText_;


    /// <summary>
    /// Each select button opens the position board with its own role code; confirm closes the
    /// panel.
    /// </summary>
    [SerializeField] private Button captainSelectButton_;
    [SerializeField] private Button penaltyKickSelectButton_;
    [SerializeField] private Button freeKickSelectButton_;
    [SerializeField] private Button cornerSelectButton_;
    [SerializeField] protected Button rightThrowSelectButton_;
    [SerializeField] protected Button leftThrowSelectButton_;
    [SerializeField] private Button comfirmButton_;

    /// <summary>
    /// Card views that show the card chosen for each role; the matching setter fills each one after
    /// its texts.
    /// </summary>
    [SerializeField] protected PRIVORARoleCardItem captiainRoleCardItem_;
    [SerializeField] protected PRIVORARoleCardItem penaltyRoleCardItem_;
    [SerializeField] protected PRIVORARoleCardItem freeRoleCardItem_;
    [SerializeField] protected PRIVORARoleCardItem CornerRoleCardItem_;
    [SerializeField] protected PRIVORARoleCardItem rightThrowItem_;
    [SerializeField] protected PRIVORARoleCardItem leftThrowItem_;

    [SerializeField] protected GameObject captiainObj_;

    /// <summary>
    /// Positions in cardStartingIds, not card ids. onload fills them, and the cycling methods keep
    /// them within 0..Length-1.
    /// </summary>
    private int captianIndex;
    private int penaltyKickIndex;
    private int freeKickIndex;
    private int rightCornerKickIndex;
    private int leftCornerKickIndex;
    private int rightLineThrowIndex;
    private int leftLineThrowIndex;

    /// <summary>
    /// Grade bands used to turn a raw shootStrength sum into a descriptive label.
    /// </summary>
    private PRIVORADataToGrade[] dataToGrades;
    private int[] cardStartingIds;
    private PRIVORACard[] cards;
    private PRIVORALineup lineup_;
    private PRIVORALineupBoard lineupBoard;

    /// <summary>
    /// Captain card id as it was when the panel opened, read before onload runs.
    /// </summary>
    private int oldCaptainCardId;

    private PRIVORALineupMatchType lineupMatchType_;

    /// <summary>
    /// The parent board is found first because the cards, starting ids, match type and lineup all
    /// come from it. onload needs those and dataToGrades, so it runs after them, and the listeners
    /// are added last so a click can't reach a half-built panel.
    /// </summary>
    void Start()
    {
        dataToGrades = PRIVORAEntityFactory.createBySource<PRIVORADataToGrade>();
        lineupBoard = this.PRIVORAFindInParents<PRIVORALineupBoard>();
        cards = lineupBoard.getCards();
        cardStartingIds = lineupBoard.generateCardStartingIds();
        lineupMatchType_ = lineupBoard.getLineupMatchType();
        captiainObj_.SetActive(false);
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

    public void onload()
    {
        // Each stored card id becomes a slot index. An id missing from the starting ids falls back
        // to slot 0.
        captianIndex = setIndex(lineup_.captainCardId);
        penaltyKickIndex = setIndex(lineup_.penaltyKickCardId);
        freeKickIndex = setIndex(lineup_.freeKickCardId);
        rightCornerKickIndex = setIndex(lineup_.rightCornerKickCardId);
        leftCornerKickIndex = setIndex(lineup_.leftCornerKickCardId);
        rightLineThrowIndex = setIndex(lineup_.rightLineThrowCardId);
        leftLineThrowIndex = setIndex(lineup_.leftLineThrowCardId);

        // For each role, the card at that slot is looked up by id and passed to the role's setter.
        // The captain and left corner indices are set here but not drawn.
        var penaltyKickCardId = cardStartingIds[penaltyKickIndex];
        var penaltyCard = cards.FirstOrDefault(a => a.id == penaltyKickCardId);
        setPenaltyKickText(penaltyCard);

        var freeKickCardId = cardStartingIds[freeKickIndex];
        var freeCard = cards.FirstOrDefault(a => a.id == freeKickCardId);
        setFreeKickText(freeCard);

        var rightCornerKickCardId = cardStartingIds[rightCornerKickIndex];
        var rightCornerKickCard = cards.FirstOrDefault(a => a.id == rightCornerKickCardId);
        setRightCornerKickText(rightCornerKickCard);

        var rightLineThrowCardId = cardStartingIds[rightLineThrowIndex];
        var rightLineThrowCard = cards.FirstOrDefault(a => a.id == rightLineThrowCardId);
        setRightLineThrowText(rightLineThrowCard);

        var leftLineThrowCardId = cardStartingIds[leftLineThrowIndex];
        var leftLineThrowCard = cards.FirstOrDefault(a => a.id == leftLineThrowCardId);
        setLeftLineThrowText(leftLineThrowCard);
    }

    /// <summary>
    /// Linear search over a freshly generated starting-id array. It returns the first slot whose id
    /// matches, so with duplicate ids the earliest wins. If nothing matches, the result is 0, the
    /// first starting card.
    /// </summary>
    private int setIndex(int cardId)
    {
        for (int i = 0, len = lineupBoard.generateCardStartingIds ().Length; i < len; i++)
        {
            if (lineupBoard.generateCardStartingIds()[i] == cardId)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Opens the position board under this panel's transform and passes it the role code: 1
    /// captain, 2 free kick, 3 right throw, 4 corner, 5 penalty, 6 left throw.
    /// </summary>
    private void positionSelect(int index)
    {
        CMM.current.ui.show<PRIVORAPlacementBallersPositionBoard>("Prefabs/UI/Lineup/", transform.transform).onload(index);
    }

    #region 队长
    private void captainSelect()
    {
        positionSelect(1);
    }

    /// <summary>
    /// Steps back one slot with wrap-around: with 11 starting cards, index 0 becomes -1 and then
    /// 10. Captain cycling doesn't skip goalkeepers, unlike the other roles.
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

        // Wraps past the end: with 11 cards, index 10 becomes 11 and then 0.
        if (captianIndex >= cardStartingIds.Length)
        {
            captianIndex = 0;
        }

        setCaptainText();
    }

    private void setCaptainText()
    {
        var captianCardId = cardStartingIds[captianIndex];
        var card = cards.FirstOrDefault(a => a.id == captianCardId);
        // A captainSkill of 0 means no skill record is looked up and the text is cleared.
        // Otherwise the skill's memo is shown.
        if (card.captainSkill == 0)
        {
            captainText_.text = "";
        }
        else
        {

            var captainSkill = PRIVORAEntityFactory.create<PRIVORACaptainSkill>(card.captainSkill);
            captainText_.text = captainSkill.memo;
        }
        captiainRoleCardItem_.loadData(card);

    }
    #endregion

    #region 点球
    private void penaltyKickSelect()
    {
        positionSelect(5);
    }

    /// <summary>
    /// Steps back with wrap-around, then recurses while the landed card's first position is GK. The
    /// index keeps moving the same way until it reaches a non-goalkeeper, and only that card is
    /// drawn.
    /// </summary>
    private void penaltyKickGoLeft()
    {
        penaltyKickIndex--;

        if (penaltyKickIndex < 0)
        {
            penaltyKickIndex = cardStartingIds.Length - 1;

        }
        var penaltyKickCardId = cardStartingIds[penaltyKickIndex];
        var card = cards.FirstOrDefault(a => a.id == penaltyKickCardId);
        if (card.footballerPosition1 == PRIVORACardPostion.GK)
        {
            penaltyKickGoLeft();
            return;
        }
        setPenaltyKickText(card);

    }

    /// <summary>
    /// Mirror of penaltyKickGoLeft. The sound plays on every recursive step, so each skipped
    /// goalkeeper plays it once more.
    /// </summary>
    private void penaltyKickGoRight()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        penaltyKickIndex++;

        if (penaltyKickIndex >= cardStartingIds.Length)
        {
            penaltyKickIndex = 0;

        }
        var penaltyKickCardId = cardStartingIds[penaltyKickIndex];
        var card = cards.FirstOrDefault(a => a.id == penaltyKickCardId);

        if (card.footballerPosition1 == PRIVORACardPostion.GK)
        {
            penaltyKickGoRight();
            return;
        }

        setPenaltyKickText(card);
    }


    /// <summary>
    /// The strength label comes from the band where minValue &lt; sum &lt;= maxValue. With a sum of
    /// 75 and a band of 70..80 that band's memo is shown, but a sum of exactly 70 falls in the band
    /// below. If no band matches, the previous text stays; if several match, the last one in array
    /// order wins.
    /// </summary>
    private void setPenaltyKickText(PRIVORACard card)
    {
        int shootStrengthGrade = card.getAttributeSum("shootStrength");
        var shootStrengthGradeArray = dataToGrades.Where(a => a.type == DFCdataType.shootStrength).ToArray();
        for (int a = 0, len = shootStrengthGradeArray.Length; a < len; a++)
        {
            if (shootStrengthGrade > shootStrengthGradeArray[a].minValue && shootStrengthGrade <= shootStrengthGradeArray[a].maxValue)
            {
                penaltyKickStrengthText_.text = string.Format("{0}", shootStrengthGradeArray[a].memo);
            }
        }
        // The shoot value is the raw attribute sum, shown without grading.
        penaltyKickShootText_.text = card.getAttributeSum("shoot").ToString();
        penaltyRoleCardItem_.loadData(card);
    }
    #endregion

    #region 任意球
    private void freeKickSelect()
    {
        positionSelect(2);
    }

    /// <summary>
    /// Same wrap-and-skip-goalkeeper stepping as the penalty role, applied to freeKickIndex.
    /// </summary>
    private void freeKickGoLeft()
    {
        freeKickIndex--;

        if (freeKickIndex < 0)
        {
            freeKickIndex = cardStartingIds.Length - 1;

        }
        var freeKickCardId = cardStartingIds[freeKickIndex];
        var card = cards.FirstOrDefault(a => a.id == freeKickCardId);
        if (card.footballerPosition1 == PRIVORACardPostion.GK)
        {
            freeKickGoLeft();
            return;
        }
        setFreeKickText(card);
    }

    private void freeKickGoRight()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        freeKickIndex++;

        if (freeKickIndex >= cardStartingIds.Length)
        {
            freeKickIndex = 0;

        }
        var freeKickCardId = cardStartingIds[freeKickIndex];
        var card = cards.FirstOrDefault(a => a.id == freeKickCardId);

        if (card.footballerPosition1 == PRIVORACardPostion.GK)
        {
            freeKickGoRight();
            return;
        }

        setFreeKickText(card);
    }

    /// <summary>
    /// The card's first skill decides the display. With skill type 6 only the skill name is shown.
    /// Otherwise the shoot sum and the graded shootStrength label are shown, using the same band
    /// rule as the penalty panel.
    /// </summary>
    private void setFreeKickText(PRIVORACard card)
    {

        var skill = PRIVORAEntityFactory.create<PRIVORACardSkill>(card.skillId1);
        if (skill.skillType == 6)
        {
            // The SetActive calls in both branches are needed because the same text objects get
            // reused as the card changes between the two kinds.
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
            int currentPassStrengthGrade = card.getAttributeSum("shootStrength");
            var passStrengthGradeArray = dataToGrades.Where(a => a.type == DFCdataType.shootStrength).ToArray();
            for (int a = 0, len = passStrengthGradeArray.Length; a < len; a++)
            {
                if (currentPassStrengthGrade > passStrengthGradeArray[a].minValue && currentPassStrengthGrade <= passStrengthGradeArray[a].maxValue)
                {
                    freeKickStrengthText_.text = string.Format("{0}", passStrengthGradeArray[a].memo);
                }
            }
        }
        freeRoleCardItem_.loadData(card);
    }

    #endregion

    #region 角球
    private void cornerKickSelect()
    {
        positionSelect(4);
    }

    /// <summary>
    /// Steps rightCornerKickIndex back with wrap-around, recursing past goalkeepers.
    /// </summary>
    private void rightCornerKickGoLeft()
    {
        rightCornerKickIndex--;

        if (rightCornerKickIndex < 0)
        {
            rightCornerKickIndex = cardStartingIds.Length - 1;
        }

        var rightCornerKickCardId = cardStartingIds[rightCornerKickIndex];
        var card = cards.FirstOrDefault(a => a.id == rightCornerKickCardId);
        if (card.footballerPosition1 == PRIVORACardPostion.GK)
        {
            rightCornerKickGoLeft();
            return;
        }
        setRightCornerKickText(card);
    }

    /// <summary>
    /// Steps rightCornerKickIndex forward with wrap-around, recursing past goalkeepers.
    /// </summary>
    private void rightCornerKickGoRight()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        rightCornerKickIndex++;

        if (rightCornerKickIndex >= cardStartingIds.Length)
        {
            rightCornerKickIndex = 0;

        }
        var rightCornerKickCardId = cardStartingIds[rightCornerKickIndex];
        var card = cards.FirstOrDefault(a => a.id == rightCornerKickCardId);
        if (card.footballerPosition1 == PRIVORACardPostion.GK)
        {
            rightCornerKickGoRight();
            return;
        }

        setRightCornerKickText(card);
    }

    /// <summary>
    /// The corner pass figure is the passBall sum. The strength label is still graded from the
    /// shootStrength sum against the shootStrength bands, using the min-exclusive, max-inclusive
    /// rule.
    /// </summary>
    private void setRightCornerKickText(PRIVORACard card)
    {
        CornerKickPassText_.text = card.getAttributeSum("passBall").ToString();
        int passStrengthGrade = card.getAttributeSum("shootStrength");
        var passStrengthGradeArray = dataToGrades.Where(a => a.type == DFCdataType.shootStrength).ToArray();
        for (int a = 0, len = passStrengthGradeArray.Length; a < len; a++)
        {
            if (passStrengthGrade > passStrengthGradeArray[a].minValue && passStrengthGrade <= passStrengthGradeArray[a].maxValue)
            {
                CornerKickStrengthText_.text = string.Format("{0}", passStrengthGradeArray[a].memo);
            }
        }

        CornerRoleCardItem_.loadData(card);
    }
    #endregion

    #region 界外球
    private void rightThrowSelect()
    {
        positionSelect(3);
    }

    /// <summary>
    /// Right throw-in only steps forward: it wraps to 0 past the end and recurses past goalkeepers
    /// before drawing.
    /// </summary>
    private void rightThrowButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        rightLineThrowIndex++;

        if (rightLineThrowIndex >= cardStartingIds.Length)
        {
            rightLineThrowIndex = 0;

        }
        var rightLineThrowCardId = cardStartingIds[rightLineThrowIndex];
        var card = cards.FirstOrDefault(a => a.id == rightLineThrowCardId);
        if (card.footballerPosition1 == PRIVORACardPostion.GK)
        {
            rightThrowButton_click();
            return;
        }

        setRightLineThrowText(card);
    }

    private void leftThrowSelect()
    {
        positionSelect(6);
    }

    /// <summary>
    /// Same forward-only, goalkeeper-skipping step as the right throw-in, applied to
    /// leftLineThrowIndex.
    /// </summary>
    private void leftThrowButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        leftLineThrowIndex++;

        if (leftLineThrowIndex >= cardStartingIds.Length)
        {
            leftLineThrowIndex = 0;

        }
        var leftLineThrowCardId = cardStartingIds[leftLineThrowIndex];
        var card = cards.FirstOrDefault(a => a.id == leftLineThrowCardId);
        if (card.footballerPosition1 == PRIVORACardPostion.GK)
        {
            leftThrowButton_click();
            return;
        }

        setLeftLineThrowText(card);
    }

    /// <summary>
    /// Skill type 9 swaps the pass and strength texts for the skill's name. Otherwise the passBall
    /// sum and the graded shootStrength label are shown, as for corners.
    /// </summary>
    private void setRightLineThrowText(PRIVORACard card)
    {
        var skill = PRIVORAEntityFactory.create<PRIVORACardSkill>(card.skillId1);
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
            int currentPassStrengthGrade = card.getAttributeSum("shootStrength");
            var passStrengthGradeArray = dataToGrades.Where(a => a.type == DFCdataType.shootStrength).ToArray();
            for (int a = 0, len = passStrengthGradeArray.Length; a < len; a++)
            {
                if (currentPassStrengthGrade > passStrengthGradeArray[a].minValue && currentPassStrengthGrade <= passStrengthGradeArray[a].maxValue)
                {
                    rightLineBallStrengthText_.text = string.Format("{0}", passStrengthGradeArray[a].memo);
                }
            }
        }

        rightThrowItem_.loadData(card);


    }

    /// <summary>
    /// Same two-way display as setRightLineThrowText, writing to the left throw-in texts and card
    /// view.
    /// </summary>
    private void setLeftLineThrowText(PRIVORACard card)
    {
        var skill = PRIVORAEntityFactory.create<PRIVORACardSkill>(card.skillId1);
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
            int currentPassStrengthGrade = card.getAttributeSum("shootStrength");
            var passStrengthGradeArray = dataToGrades.Where(a => a.type == DFCdataType.shootStrength).ToArray();
            for (int a = 0, len = passStrengthGradeArray.Length; a < len; a++)
            {
                if (currentPassStrengthGrade > passStrengthGradeArray[a].minValue && currentPassStrengthGrade <= passStrengthGradeArray[a].maxValue)
                {
                    leftLineBallStrengthText_.text = string.Format("{0}", passStrengthGradeArray[a].memo);
                }
            }
        }

        leftThrowItem_.loadData(card);


    }


    #endregion

    /// <summary>
    /// Plays the click sound, has the tactic area react with code 9, and refreshes the captain
    /// skill on the parent board. It does all of this before destroying its own GameObject, because
    /// after DestroyImmediate this component can't be used.
    /// </summary>
    private void confirmClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var captianCardId = lineupBoard.getLineupData().captainCardId;
        lineupBoard.tacticAndFormationArea.OnCardPositionChanged(9);
        lineupBoard.refreshCaptainSkill(true);
        DestroyImmediate(transform.gameObject);
    }

    /// <summary>
    /// Replaces each slot index with the card id at that slot, in place. Afterwards these fields
    /// hold card ids, not indices, so the stepping methods can't use them until onload rebuilds
    /// them from the lineup.
    /// </summary>
    private void returnDataToLocal(PRIVORALineupType lineupType)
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
