/*
 * Shows one starter in the set-piece list and reports clicks to the enclosing
 * PlacementBallersPositionBoard. The board calls loadCards, then one mode method chosen by its
 * role, then rushItem to set the highlight. The mode method stores the card id and finds the card
 * in the loaded array. It then fills the stat texts that matter for that role and hides the rest.
 * Every mode except captain hides the whole item when the card is the goalkeeper. select passes
 * the stored id back to the board's rush and may advance a guide step.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class PlacementBallersPositionItem : MonoBehaviour
{
    [SerializeField]
    protected Image select_;
    [SerializeField]
    protected Image normal_;
    [SerializeField]
    RoleCardItem roleCardItem_;
    [SerializeField]
    protected Text passText_;

    [SerializeField]
    protected Text strengthText_;
    [SerializeField]
    protected Text skillText_;
    [SerializeField]
    protected Text shootText_;
    [SerializeField]
    protected Text captainText_;
    [SerializeField]
    protected Button item_;

    /// <summary>
    /// Grade table; each mode filters it to shoot-strength entries to turn a strength sum into its
    /// memo text.
    /// </summary>
    DataToGrade[] dataToGrades;
    /// <summary>
    /// Set by loadCards, which must run before any mode method, since each of them searches this
    /// array for its card.
    /// </summary>
    Card[] cards;
    /// <summary>
    /// Id recorded by the mode method and sent to the board on click; it stays 0 if no mode method
    /// was called.
    /// </summary>
    int cardId_;

    void Awake()
    {
        // Every text starts visible, so each mode method only has to hide what its role does not
        // use.
        captainText_.gameObject.SetActive(true);
        passText_.gameObject.SetActive(true);
        strengthText_.gameObject.SetActive(true);
        skillText_.gameObject.SetActive(true);
        shootText_.gameObject.SetActive(true);


        item_.onClick.AddListener(this.select);

        dataToGrades = CCEntityFactory.createBySource<DataToGrade>();
    }

    public void loadCards(Card[] allcard)
    {
        cards = allcard;
    }

    void select()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The board may refuse the pick, as it does for a rented captain, but the guide handling
        // below still runs.
        GetComponentInParent<PlacementBallersPositionBoard>().rush(cardId_, this);
        //新手完成：队长技item已选中
        if (GM.current.playerClub.needGuide(2502) && !GM.current.playerClub.needGuide(2503))
        {
            GM.current.playerClub.closeGuide(2503);
            if (!GM.current.playerClub.needGuide(2504))
            {
                CMM.current.ui.show<GuideStepPalacementCaptionSet>();
            }

        }
    }

    /// <summary>
    /// 队长技模块
    /// </summary>
    public void isCaptionSkill(int captianCardId)
    {
        cardId_ = captianCardId;
        Card card = cards.FirstOrDefault(a => a.id == captianCardId);
        // captainSkill 0 means the card has no captain skill, so a fixed text replaces the skill
        // memo.
        if (card.captainSkill==0)
        {
            captainText_.text = "无队长技";
        }
        else
        {
            CaptainSkill captionSkill = CCEntityFactory.create<CaptainSkill>(card.captainSkill);
            captainText_.text = captionSkill.memo;
        }
        roleCardItem_.loadData(card);

        // Captain mode keeps only the captain text visible and does not hide the goalkeeper.
        shootText_.gameObject.SetActive(false);
        skillText_.gameObject.SetActive(false);
        strengthText_.gameObject.SetActive(false);
        passText_.gameObject.SetActive(false);
    }

    /// <summary>
    /// 点球模块
    /// </summary>
    public void isPenaltyKick(int penaltyKickCardId, int GkId)
    {
        cardId_ = penaltyKickCardId;
        Card card = cards.FirstOrDefault(a => a.id == penaltyKickCardId);
        //守门员不能被选作点球球员
        if (penaltyKickCardId == GkId)
        {
            gameObject.SetActive(false);
            return;
        }
        //射门力量
        int shootSterngth = card.getAttributeSum("shootStrength");
        // The item shows the memo of the grade whose range holds the sum, with min exclusive and
        // max inclusive. For example, sum 75 with ranges (60,80] and (80,100] picks the first. If
        // several ranges match, the last one wins. If none matches, the text keeps its previous
        // value.
        DataToGrade[] dataToGradesOnly = dataToGrades.Where(a => a.type == dataType.shootStrength).ToArray();
        for (int i = 0, n = dataToGradesOnly.Length; i < n; i++)
        {
            if (shootSterngth > dataToGradesOnly[i].minValue && shootSterngth <= dataToGradesOnly[i].maxValue)
            {
                strengthText_.text = string.Format("{0}",dataToGradesOnly[i].memo);
            }
        }

        shootText_.text = card.getAttributeSum("shoot").ToString();
        roleCardItem_.loadData(card);

        skillText_.gameObject.SetActive(false);
        passText_.gameObject.SetActive(false);
        captainText_.gameObject.SetActive(false);
    }
    /// <summary>
    /// 任意球模块
    /// </summary>
    public void isFreeKick(int freeKickCardId, int GkId)
    {
        cardId_ = freeKickCardId;
        Card card = cards.FirstOrDefault(a => a.id == freeKickCardId);
        //守门员不能被选作任意球球员
        if (freeKickCardId == GkId)
        {
            gameObject.SetActive(false);
            return;
        }

        // Only the card's first skill is checked. Skill type 6 shows its name in place of the
        // shoot and strength texts; otherwise shoot sum and strength grade are shown.
        CardSkill cardSkill = CCEntityFactory.create<CardSkill>(card.skillId1);
        //香蕉任意球
        if (cardSkill.skillType == 6)
        {
            shootText_.gameObject.SetActive(false);
            strengthText_.gameObject.SetActive(false);
            skillText_.gameObject.SetActive(true);
            skillText_.text = cardSkill.name;

        }
        else
        {
            shootText_.gameObject.SetActive(true);
            strengthText_.gameObject.SetActive(true);
            skillText_.gameObject.SetActive(false);

            shootText_.text = card.getAttributeSum("shoot").ToString();
            //射门力量
            int shootSterngth = card.getAttributeSum("shootStrength");
            DataToGrade[] dataToGradesOnly = dataToGrades.Where(a => a.type == dataType.shootStrength).ToArray();
            for (int i = 0, n = dataToGradesOnly.Length; i < n; i++)
            {
                if (shootSterngth > dataToGradesOnly[i].minValue && shootSterngth <= dataToGradesOnly[i].maxValue)
                {
                    strengthText_.text = string.Format("{0}",dataToGradesOnly[i].memo);
                }
            }
        }
        // Reached on both skill paths, so the card visual loads whenever the player is not the
        // goalkeeper.
        roleCardItem_.loadData(card);

		captainText_.gameObject.SetActive(false);
        passText_.gameObject.SetActive(false);
    }

    /// <summary>
    /// 右边线球模块
    /// </summary>
    public void isRightThrow(int rightLineThrowCardId, int GkId)
    {
        cardId_ = rightLineThrowCardId;
        Card card = cards.FirstOrDefault(a => a.id == rightLineThrowCardId);
        //守门员不能被选作边界球球员
        if (rightLineThrowCardId == GkId)
        {
            gameObject.SetActive(false);
            return;
        }
        // Only the first skill is checked. Skill type 9 shows its name in place of the pass and
        // strength texts; otherwise pass sum and strength grade are shown.
        CardSkill cardSkill = CCEntityFactory.create<CardSkill>(card.skillId1);
        //远距离界外球
        if (cardSkill.skillType==9)
        {
            passText_.gameObject.SetActive(false);
            strengthText_.gameObject.SetActive(false);
            skillText_.gameObject.SetActive(true);
            skillText_.text = cardSkill.name;
        }
        else
        {
            passText_.gameObject.SetActive(true);
            strengthText_.gameObject.SetActive(true);
            skillText_.gameObject.SetActive(false);

            passText_.text = card.getAttributeSum("passBall").ToString();

            int shootSterngth = card.getAttributeSum("shootStrength");
            DataToGrade[] dataToGradesOnly = dataToGrades.Where(a => a.type == dataType.shootStrength).ToArray();
            for (int i = 0, n = dataToGradesOnly.Length; i < n; i++)
            {
                if (shootSterngth > dataToGradesOnly[i].minValue && shootSterngth <= dataToGradesOnly[i].maxValue)
                {
                    strengthText_.text = string.Format("{0}",dataToGradesOnly[i].memo);
                }
            }
        }
        roleCardItem_.loadData(card);
		captainText_.gameObject.SetActive(false);
        // Shoot and captain are hidden on both paths; for throw-ins only pass, strength or the
        // skill name can show.
        shootText_.gameObject.SetActive(false);

        

    }
    /// <summary>
    /// 角球模块
    /// </summary>
    public void isCornerKick(int rightCornerKickCardId, int GkId)
    {
        cardId_ = rightCornerKickCardId;
        Card card = cards.FirstOrDefault(a => a.id == rightCornerKickCardId);
        //守门员不能被选作角球球员
        if (rightCornerKickCardId == GkId)
        {
            gameObject.SetActive(false);
            return;
        }

        //传球
        passText_.text = card.getAttributeSum("passBall").ToString();
        // The strength grade is filled in here, but the hide calls below leave pass as the only
        // stat text visible for corners.
        int shootSterngth = card.getAttributeSum("shootStrength");
        DataToGrade[] dataToGradesOnly = dataToGrades.Where(a => a.type == dataType.shootStrength).ToArray();
        for (int i = 0, n = dataToGradesOnly.Length; i < n; i++)
        {
            if (shootSterngth > dataToGradesOnly[i].minValue && shootSterngth <= dataToGradesOnly[i].maxValue)
            {
                strengthText_.text = string.Format("{0}",dataToGradesOnly[i].memo);
            }
        }
        roleCardItem_.loadData(card);
        captainText_.gameObject.SetActive(false);
        shootText_.gameObject.SetActive(false);
        strengthText_.gameObject.SetActive(false);
        skillText_.gameObject.SetActive(false);
    }
    /// <summary>
    /// Left throw-in mirrors the right throw-in method step for step, including the skill type 9
    /// check and the goalkeeper hide.
    /// </summary>
    public void isLeftThrow(int leftLineThrowCardId, int GkId)
    {
        cardId_ = leftLineThrowCardId;
        Card card = cards.FirstOrDefault(a => a.id == leftLineThrowCardId);
        //守门员不能被选作边界球球员
        if (leftLineThrowCardId == GkId)
        {
            gameObject.SetActive(false);
            return;
        }
        CardSkill cardSkill = CCEntityFactory.create<CardSkill>(card.skillId1);
        //远距离界外球
        if (cardSkill.skillType == 9)
        {
            passText_.gameObject.SetActive(false);
            strengthText_.gameObject.SetActive(false);
            skillText_.gameObject.SetActive(true);
            skillText_.text = cardSkill.name;
        }
        else
        {
            passText_.gameObject.SetActive(true);
            strengthText_.gameObject.SetActive(true);
            skillText_.gameObject.SetActive(false);

            passText_.text = card.getAttributeSum("passBall").ToString();

            int shootSterngth = card.getAttributeSum("shootStrength");
            DataToGrade[] dataToGradesOnly = dataToGrades.Where(a => a.type == dataType.shootStrength).ToArray();
            for (int i = 0, n = dataToGradesOnly.Length; i < n; i++)
            {
                if (shootSterngth > dataToGradesOnly[i].minValue && shootSterngth <= dataToGradesOnly[i].maxValue)
                {
                    strengthText_.text = string.Format("{0}",dataToGradesOnly[i].memo);
                }
            }
        }
        roleCardItem_.loadData(card);
        captainText_.gameObject.SetActive(false);
        shootText_.gameObject.SetActive(false);

    }

    /// <summary>
    /// Selected state shows the select image's object and disables the normal image component;
    /// unselected reverses both.
    /// </summary>
    public void rushItem(bool isShow)
    {
        select_.gameObject.SetActive(isShow);
        normal_.enabled = !isShow;
    }
}
