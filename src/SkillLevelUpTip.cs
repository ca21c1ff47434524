/*
 * Panel for upgrading one skill of a card. onloadData stores the card and skill index, works out
 * the level cap, reads the current level and skill id from the card, and calls rushUI. rushUI
 * fills in the old and new level, buff text, gold cost and skill-book requirements, and tints the
 * level-up button. The button starts the SkillLevelUp coroutine, which checks card step, money,
 * books and the level cap. If all pass, it syncs the upgrade to the server, reloads the parent
 * BallerInfoBoard, raises the local level and redraws. OnEnable redraws only after the first
 * rushUI.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UniLinq;
using System;

public class SkillLevelUpTip : BalerInfoBoardBase
{
    [SerializeField]
    private Text name_;
    [SerializeField]
    private Image imgOld_;
    [SerializeField]
    private Image imgNew_;
    [SerializeField]
    private Text levelOld_;
    [SerializeField]
    private Text levelNew_;
    [SerializeField]
    private Text buffOld_;
    [SerializeField]
    private Text buffNew_;
    [SerializeField]
    private Text gold_;
    [SerializeField]
    private Image book1_;
    [SerializeField]
    private Image book2_;
    [SerializeField]
    private Text skillBook1_;
    [SerializeField]
    private Text skillBook2_;
    [SerializeField]
    private GameObject skillBookBg1_;
    [SerializeField]
    private GameObject skillBookBg2_;
    [SerializeField]
    private Button levelUpBtn_;
    [SerializeField]
    private Button closeBtn_;
    [SerializeField]
    private GameObject FX1;
    [SerializeField]
    private GameObject FX2;

    private SkillUp[] skillUps;
    private SkillUp skillUp_;
    private CardSkill skill;
    private int itemId1_;
    private int itemId2_;
    private int skillLevel_;
    private int skillId_;
    private Card card_;
    private bool isEnoughSkillBook1;
    private bool isEnoughSkillBook2;
    private bool isOnEnable;
    private int skillMaxLevel_;
    private Item[] items;
    CardColor cardColor;
    /// <summary>
    /// Stays at -99 until onloadData supplies the skill index.
    /// </summary>
    private int skillIndex_ = -99;
    void Awake()
    {
        // The SkillUp table is loaded once per panel and later searched by id in rushUI.
        skillUps = CCEntityFactory.createBySource<SkillUp>();
        FX1.SetActive(false);
        FX2.SetActive(false);
    }
    void OnEnable()
    {
        // isOnEnable becomes true only inside rushUI, so enabling the panel before onloadData does
        // not touch the unset skill.
        if (isOnEnable)
        {
            rushUI();
        }
    }
    void Start()
    {
        levelUpBtn_.onClick.AddListener(levelUp);
        closeBtn_.onClick.AddListener(close);
    }
    void rushUI()
    {
        isOnEnable = true;

        UnityEngine.Sprite sprite = CMM.current.ui.createSprite<CardSkill>(skill.resId);
        imgOld_.sprite = sprite;
        imgNew_.sprite = sprite;
        name_.text = skill.name;

        // A negative stored level is displayed and treated as level 1 from here on.
        if (skillLevel_ < 0)
        {
            skillLevel_ = 1;
            levelOld_.text = "Lv.1";
        }
        else
        {
            levelOld_.text = "Lv." + skillLevel_;
        }
        
        levelNew_.text = "Lv."+(skillLevel_+1);
        string old = skill.memo;
        string news = skill.memo;
        // Placeholders in the memo have the form "[id" plus five characters plus "]". After
        // splitting on "[", a segment starting with "id" supplies its next five characters as the
        // Buff id. For example, "Speed +[id12345]%" becomes "Speed +" and "id12345]%", giving the
        // id "12345".
        string[] strs = old.Split(new string[] { "[" }, System.StringSplitOptions.RemoveEmptyEntries);
        string ss = "";
        for (int i = 0; i < strs.Length; i++)
        {
            ss = strs[i].Length < 2 ? "" : strs[i].Substring(0, 2); ;
            if (ss.Equals("id"))
            {
                ss = strs[i].Substring(2, 5);
                Buff buff = CCEntityFactory.create<Buff>(int.Parse(ss));
                float od = 0, nw = 0;
                // The level above the buff's beginLevel is capped at limitLevel. The old value is
                // seed + factor*(limit-1) and the new one is seed + factor*limit. With seed 10,
                // factor 2, beginLevel 0, level 3 and limitLevel 5, old is 14 and new is 16. If
                // the level is not above beginLevel, both values are 0.
                if (skillLevel_ > buff.beginLevel)
                {
                    int limit = skillLevel_ - buff.beginLevel;
                    if (limit > buff.limitLevel)
                    {
                        limit = buff.limitLevel;
                    }
                    od = buff.seed + buff.factor * (limit - 1);
                    nw = buff.seed + buff.factor * (limit);
                }
                old = old.Replace("[id" + ss + "]", od + "");
                news = news.Replace("[id" + ss + "]", nw + "");
            }
        }
        buffOld_.text = old;
        buffNew_.text = news;
        // The SkillUp row id is the next level plus cardColor.extra. For example, level 3 with
        // extra 2 looks up id 6.
        skillUp_ = skillUps.FirstOrDefault(a => a.id == this.skillLevel_ + 1+cardColor.extra);
        gold_.text = "金币 : " + skillUp_.cost;
        items = GM.current.playerClub.getSortedItems(BagItemType.ItemBagItem);
        // Only bag items of type ConsumeItem are kept, which the loops below rely on when casting.
        items = items.Where(a => a.type == ClassType.ConsumeItem).ToArray();
        if (skillUp_.qualityId1 > 0)
        {
            skillBookBg1_.SetActive(true);

			// The book id is a position base plus the quality id. The base is 3 for defenders and
			// GK, 2 for midfielders, 1 for attackers and 0 otherwise, so a GK with qualityId1 100
			// needs item 103.
			itemId1_ = positionToSkillBook(card_.footballerPosition1) + skillUp_.qualityId1;

            ConsumeItem consume1 = CCEntityFactory.create<ConsumeItem>(itemId1_);
            int consumeNumber1 = 0;
            // The owned count is taken from the last bag entry with a matching id, and stays 0 if
            // none matches.
            for (int i = 0; i < items.Length; i++)
            {
                ConsumeItem a = items[i] as ConsumeItem;
                if (itemId1_ == a.id)
                    consumeNumber1 = a.number;
            }
            book1_.sprite = CMM.current.ui.createSprite<ConsumeItem>(consume1.resId);
            skillBook1_.text = consume1.name + " : " + consumeNumber1 + "/" + skillUp_.skillbook1;
        }
        else
        {
            itemId1_ = 0;
            skillBookBg1_.SetActive(false);
        }
        if (skillUp_.qualityId2 > 0)
        {
            skillBookBg2_.SetActive(true);

			itemId2_ = positionToSkillBook(card_.footballerPosition1) + skillUp_.qualityId2;

            ConsumeItem consume2 = CCEntityFactory.create<ConsumeItem>(itemId2_);
            int consumeNumber2 = 0;
            for (int i = 0; i < items.Length; i++)
            {
                ConsumeItem a = items[i] as ConsumeItem;
                if (itemId2_ == a.id)
                    consumeNumber2 = a.number;
            }
            book2_.sprite = CMM.current.ui.createSprite<ConsumeItem>(consume2.resId);
            skillBook2_.text = consume2.name + " : " + consumeNumber2 + "/" + skillUp_.skillbook2;
        }
        else
        {
            itemId2_ = 0;
            skillBookBg2_.SetActive(false);
        }
        // The button is tinted white when the card step allows another level and black otherwise;
        // clicks still reach SkillLevelUp either way.
        if (showBtnLevelUp())
        {
            levelUpBtn_.GetComponent<Image>().color = Color.white;
        }
        else {
            levelUpBtn_.GetComponent<Image>().color = Color.black;
        }
    }

    /// <summary>
    /// Left empty; this panel receives its data through onloadData instead.
    /// </summary>
    public override void loadData(Card card)
    {
    }
	#region 点击加 技能"+"的接口
	public void onloadData(int skillIndex, Card card){
		skillIndex_ = skillIndex;
		card_ = card;
		// The skill index also serves as the CardColor id; its extra value shifts both the level
		// cap and the SkillUp lookup.
		cardColor=CCEntityFactory.create<CardColor>(skillIndex_);
		// The cap is 10 once steps reach 10, and steps minus extra otherwise; steps 6 with extra 2
		// gives a cap of 4.
		if (card.steps >= 10)
		{
			skillMaxLevel_ = 10;
		}
		else
		{
			skillMaxLevel_ = card.steps - cardColor.extra;
		}
		// The level and skill id are read from card values keyed by "skillLevel" and "skillId"
		// plus the index.
		skillLevel_ = card_.getValue<int>("skillLevel" + skillIndex_);
		skillId_ = card_.getValue<int>("skillId" + skillIndex);
		skill = CCEntityFactory.create<CardSkill>(skillId_);
		rushUI();
	}
	#endregion
    /// <summary>
    /// Steps are capped at 10. At 10, any level below 10 may rise. Otherwise steps minus extra must
    /// exceed the level, so steps 7, extra 2 and level 4 gives 5 &gt; 4, which is true.
    /// </summary>
    bool showBtnLevelUp()
    {
        int s = card_.steps > 10 ? 10 : card_.steps;
        if (s >= 10 && skillLevel_ < 10) {
            return true;
        } else {
            if (s - cardColor.extra > skillLevel_)
            {
                return true;
            }
        }
        return false;
    }
	int positionToSkillBook(CardPostion cardPostion)
	{
		if (cardPostion == CardPostion.GK || cardPostion == CardPostion.LB || cardPostion == CardPostion.CB 
			|| cardPostion == CardPostion.RB)
		{
			return 3;
		}
		else if (cardPostion == CardPostion.CDM || cardPostion == CardPostion.CM || cardPostion == CardPostion.LM 
			|| cardPostion == CardPostion.RM)
		{
			return 2;
		}
		else if (cardPostion == CardPostion.CAM || cardPostion == CardPostion.LW || cardPostion == CardPostion.ST 
			|| cardPostion == CardPostion.RW)
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}
    //升级技能
    void levelUp()
    {
        StartCoroutine(SkillLevelUp());
    }
    IEnumerator SkillLevelUp()
    {
		if (!showBtnLevelUp()) {
			
			CMM.current.playSoundEffect ("Audio/waringEffect"); 
			CMM.current.ui.showSingletonMessage (l.localize ("您的卡牌品阶不足！"), 1.5f);
            yield break;
        }
        // Money equal to the cost is also refused. The shortfall, cost minus money, is passed into
        // the message format.
        if (skillUp_.cost >= GM.current.playerClub.money) {
			CMM.current.playSoundEffect ("Audio/waringEffect"); 
			CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Money,string.Format(l.localize("金币不足！使用点金手？"), skillUp_.cost - GM.current.playerClub.money));
            yield break;
        }

        // The bag is read again rather than reusing rushUI's list, so the counts reflect the
        // moment of the click.
        items = GM.current.playerClub.getSortedItems(BagItemType.ItemBagItem);
        items = items.Where(a => a.type == ClassType.ConsumeItem).ToArray();
        if (skillUp_.qualityId1 > 0)
        {
			itemId1_ = positionToSkillBook(card_.footballerPosition1) + skillUp_.qualityId1;
            int consumeNumber1 = 0;
            for (int i = 0; i < items.Length; i++)
            {
                ConsumeItem a = items[i] as ConsumeItem;
                if (itemId1_ == a.id)
                    consumeNumber1 = a.number;
            }
            if (skillUp_.skillbook1 <= consumeNumber1)
            {
                isEnoughSkillBook1 = true;
            }
            else
            {
                isEnoughSkillBook1 = false;
            }
        }
        else
        {
            isEnoughSkillBook1 = true;
        }
        if (skillUp_.qualityId2 > 0)
        {
			itemId2_ = positionToSkillBook(card_.footballerPosition1) + skillUp_.qualityId2;
            int consumeNumber2 = 0;
            for (int i = 0; i < items.Length; i++)
            {
                ConsumeItem a = items[i] as ConsumeItem;
                if (itemId2_ == a.id)
                    consumeNumber2 = a.number;
            }
            if (skillUp_.skillbook2 <= consumeNumber2)
            {
                isEnoughSkillBook2 = true;
            }
            else
            {
                isEnoughSkillBook2 = false;
            }
        }
        else
        {
            isEnoughSkillBook2 = true;
        }
        // A book shortfall opens EnergySkillBookBoard and hands it this panel through board_.
        if (skillUp_.qualityId1 > 0 && !isEnoughSkillBook1)
        {
			CMM.current.playSoundEffect ("Audio/waringEffect");
			CMM.current.ui.show<EnergySkillBookBoard>().board_ = this;
            yield break;
        }
        if (skillUp_.qualityId2 > 0 && !isEnoughSkillBook2)
        {
			CMM.current.playSoundEffect ("Audio/waringEffect");
			CMM.current.ui.show<EnergySkillBookBoard>().board_ = this;
            yield break;
        }
        // The level cap is checked only after the step, money and book checks have passed.
        if (skillLevel_ >= skillMaxLevel_)
        {
            
			CMM.current.playSoundEffect ("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize("技能已达到最大等级!"), 1.5f);
            yield break;
        }
		CMM.current.playSoundEffect ("Audio/lineupAbilityUp");
        BallerInfoBoard b_ = GetComponentInParent<BallerInfoBoard>();
        // The parent board records the card's ability, newAbilityValue times 7, before the upgrade
        // changes it.
        b_.setOldAbility(card_.newAbilityValue*7);
		// The request carries the card id and the skill index. On a server error the coroutine
		// stops before any local state changes.
		CardSkillUpgradeWrapper c = new CardSkillUpgradeWrapper ();
		c.cardId = card_.id;
		c.cardSkillId = skillIndex_;
		yield return StartCoroutine(c.sync());
		if (c.hasServerError) yield break;
		c.syncToMemory();

        b_.reload();
        // The local level is raised by hand, so rushUI shows the next step without reading the
        // card again.
        skillLevel_++;
        FX1.SetActive(true);
        FX2.SetActive(true);
        rushUI();
        yield return new WaitForEndOfFrame();
    }

    void close()
    {
        // Closes this panel through UIExtend.CCClose, passing true.
        UIExtend.CCClose(transform, true);
    }
}
