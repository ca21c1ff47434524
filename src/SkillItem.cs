/*
 * Displays one skill slot of a card: icon, name, level, cost and a level-up button, or a locked
 * view. loadData fills the fields and decides visibility, while Start wires the tip and level-up
 * buttons and picks a badge from the stored skill id, so the badge is right only if loadData ran
 * before Start. The ItemTipBehaviour overrides build the tip from the loaded skill.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillItem : ItemTipBehaviour
{
    [SerializeField]
    protected GameObject zhuDongImg_;
    [SerializeField]
    protected GameObject beiDongImg_;
    [SerializeField]
    public Button levelUpBtn_;
    [SerializeField]
    protected Image avatar_;
    [SerializeField]
    protected Text name_;
    [SerializeField]
    protected Text level_;
    [SerializeField]
    protected Button tipButton_;

    [SerializeField]
    protected Text money_;
    [SerializeField]
    protected Text lockText_;
    [SerializeField]
    protected RectTransform lockInfoTrans_;
    [SerializeField]
    protected RectTransform unlockInfoTrans_;

    [SerializeField]
    protected Text consumePoint_;


    private Card card_;
    private CardSkill cardSkill_;
    private CardSkillUpgradeWrapper upgradeWrapper_;
    private int skillId_;
    private int skillLevel_;
    private int skillIndex_;
    private string cardPropertyId_;
    private string isMinus_;
    private string factor_;
    private string showText_ = "";



    void Start()
    {
        tipButton_.onClick.AddListener(addTipButton);
        levelUpBtn_.onClick.AddListener(levelUp);
        beiDongImg_.SetActive(false);
        zhuDongImg_.SetActive(false);
        // Ids 1001–1999 show zhuDongImg_ and 2001–3999 show beiDongImg_; any other id, including
        // 0, 1000 or 2000, leaves both badges hidden.
        if (skillId_ > 1000 && skillId_ < 2000)
        {
            zhuDongImg_.SetActive(true);
            beiDongImg_.SetActive(false);
        }
        if (skillId_ > 2000 && skillId_ < 4000)
        {
            zhuDongImg_.SetActive(false);
            beiDongImg_.SetActive(true);
        }
    }
    void levelUp()
    {
        // Needs a BallerInfoBoard in the parent chain; the tip is shown under it and receives the
        // skill index and card, not the skill id.
        BallerInfoBoard ballerInfoBoard_ = transform.GetComponentInParent<BallerInfoBoard>();
        var levelUpTip = CMM.current.ui.show<SkillLevelUpTip>(ballerInfoBoard_.transform);
        levelUpTip.onloadData(skillIndex_, card_);
    }

    void setContentBySkillLevel(int skillLevel)
    {
        // Cost is looked up by level, so level 3 reads the CardSkillCost entity created for 3 and
        // shows its consumeMoney beside "Lv.3".
        CardSkillCost costEntity = CCEntityFactory.create<CardSkillCost>(skillLevel);
        money_.text = costEntity.consumeMoney.ToString();
        level_.text = string.Format("Lv.{0}", skillLevel);
    }
    public void loadData(Card card, int skillId, int skillLevel, int skillIndex, bool isShowBtn = true)
    {
        card_ = card;
        skillId_ = skillId;
        skillLevel_ = skillLevel;
        skillIndex_ = skillIndex;
        cardSkill_ = CCEntityFactory.create<CardSkill>(skillId);
        avatar_.sprite = CMM.current.ui.createSprite<CardSkill>(cardSkill_.resId);
        name_.text = cardSkill_.name;

        // Locked when skillLevel is 0 or negative or the card's star is below 1; the lock text
        // comes from the CardColor entity keyed by skillIndex, and the button is hidden.
        if (skillLevel <= 0 || card_.star < 1)
        {
            lockInfoTrans_.gameObject.SetActive(true);
            unlockInfoTrans_.gameObject.SetActive(false);
            CardColor cardColor = CCEntityFactory.create<CardColor>(skillIndex);
            string richText = string.Format(l.localize("<color={0}>{1}</color>"), cardColor.richTextColor, cardColor.memo);
            if (skillIndex == 1)
            {
                richText = string.Format(l.localize("<color={0}>{1}</color>"), cardColor.richTextColor, cardColor.memo);
            }
            lockText_.text = richText;
            avatar_.color = Color.black;
            levelUpBtn_.gameObject.SetActive(false);
            // A level of -99 keeps the locked layout but shows the icon in white instead of black.
            if (skillLevel == -99)
            {
                avatar_.color = Color.white;
            }
        }
        else
        {
            lockInfoTrans_.gameObject.SetActive(false);
            unlockInfoTrans_.gameObject.SetActive(true);
            avatar_.color = Color.white;
            setContentBySkillLevel(skillLevel);
            if (isShowBtn)
            {
                levelUpBtn_.gameObject.SetActive(showBtnLevelUp());
            }
            else
            {
                levelUpBtn_.gameObject.SetActive(false);
            }
        }
        if (skillId == 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
        // A visible button is hidden again for a rented card, which is why this check comes after
        // both lock branches.
        if(levelUpBtn_.gameObject.activeSelf)
        {
            levelUpBtn_.gameObject.SetActive(!GM.current.playerClub.isRentCardId(card_.id));
        }
        // The consume-point row shows only for ids 1001–1999, and its text changes only for a
        // non-negative consumePoint, otherwise the earlier text stays.
        consumePoint_.transform.parent.gameObject.SetActive(skillId_ > 1000 && skillId_ < 2000);
        if (consumePoint_.transform.parent.gameObject.activeSelf && cardSkill_ != null && cardSkill_.consumePoint >= 0)
            consumePoint_.text = cardSkill_.consumePoint.ToString();
    }

    /// <summary>
    /// Steps are capped at 10. At 10 any level below 10 may upgrade; otherwise the level must be
    /// below steps minus the colour's extra, e.g. steps 7, extra 2: level 4 gives 5 &gt; 4, true;
    /// level 5 gives false.
    /// </summary>
    bool showBtnLevelUp()
    {
        CardColor colorEntity = CCEntityFactory.create<CardColor>(skillIndex_);
        int steps = card_.steps > 10 ? 10 : card_.steps;
        if (steps >= 10 && skillLevel_ < 10)
        {
            return true;
        }
        if ((steps - colorEntity.extra) > skillLevel_)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// After delay d it takes and clears showText_, then shows one NumberFX per newline-separated
    /// line, half a second apart; an empty buffer ends at once.
    /// </summary>
    IEnumerator floatingTextAnimation(float d)
    {
        yield return new WaitForSeconds(d);
        RectTransform cell = transform.GetComponent<RectTransform>();
        string showText = showText_ + "";
        showText_ = "";
        if (showText == "")
        {
            yield break;
        }
        string[] textStrs = showText.Split('\n');
        for (int i = 0; i < textStrs.Length; i++)
        {
            CMM.current.ui.show<NumberFX>(cell).text = textStrs[i];
            yield return new WaitForSeconds(0.5f);
        }
    }
    void addTipButton()
    {
        CMM.current.ui.show<SkillTip>().loadData(ClassType.Skill, skillId_, skillLevel_);
    }

    protected override TipData getTipData()
    {
        return new TipData { title = cardSkill_.name, content = cardSkill_.memo };
    }

    protected override Sprite getTipSprite()
    {
        return avatar_.sprite;
    }

    /// <summary>
    /// Tips use a fixed offset of (150, -100); baseOffsetPos returns the base class's offset for
    /// callers wanting the default.
    /// </summary>
    protected override Vector2 offsetPos()
    {
        return new Vector2(150, -100);
    }

    public Vector2 baseOffsetPos() {
        return base.offsetPos();
    }
}
