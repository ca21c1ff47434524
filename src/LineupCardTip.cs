/*
 * Fills a lineup card tooltip with the portrait, name, step frame, positions, country, club,
 * ability, colour frames, captain skill, skill slots, free equipment slots and bond groups. Each
 * loadData overload stores the card in card_ and calls setInfo for the fixed details. It then
 * calls either setFatterInfo or setFatterInfoEnemy for the bonds. The enemy path also keeps
 * rentCards_ and sets showEnemy, so that later bond-toggle clicks repaint the same view. Awake
 * builds the attribute board and wires the buttons and toggles, and the handlers later swap panels
 * or refill them from the stored card_.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IFix;
using IFix.Core;

/// <summary>
/// 阵容界面的 卡片信息显示
/// </summary>
public class LineupCardTip : MonoBehaviour
{
    [SerializeField]
    protected Image tipBgImg_ = null;//河流阴影
    [SerializeField]
    protected Image cardBgImg_ = null;//卡牌背景框
    [SerializeField]
    protected Image cardItemImg_ = null;//卡牌背景框
    [SerializeField]
    protected Image composeYear_ = null; // 合成年份
    [SerializeField]
    protected Image composeBallerImage_ = null; //合成标记显示
    [SerializeField]
    protected Text ballerName_ = null; // 球员名称
    [SerializeField]
    protected Image avatarImg_ = null; // 头像
    [SerializeField]
    protected Image stepImg_ = null; // 球员进阶数
    [SerializeField]
    protected Text abilityValue_ = null; // 能力值
    [SerializeField]
    protected Text position_ = null; // 球员位置
    [SerializeField]
    protected Image FIFAAbility_ = null; // FIFA能力值
    [SerializeField]
    protected Text captainSkill_ = null; // 队长技能
    [SerializeField]
    protected RectTransform captainSkillParent_ = null; // 队长技能父级
    [SerializeField]
    protected Image captionImage_ = null; //图标显示
    [SerializeField]
    protected Image countryImage_ = null; // 国家图标
    [SerializeField]
    protected Text countryText_ = null; // 国家名称
    [SerializeField]
    protected Text clubText_ = null; // 俱乐部名称
    [SerializeField]
    protected Image[] fetterImages_ = null; // 羁绊图标列表
    [SerializeField]
    protected Text[] fetterNames_ = null; // 羁绊名称
    [SerializeField]
    protected RectTransform[] fetters_ = null; // 羁绊数组
    [SerializeField]
    protected RectTransform noFetterText_ = null; // 没有羁绊文字
    [SerializeField]
    protected RectTransform skillItemContent_ = null; // 技能数组父级
    /// <summary>
    /// Card shown by the last loadData call; every refresh method and click handler reads it.
    /// </summary>
    private Card card_ = null; // Card数据
    private GetSkillNumberInfoWrapper wrapper = new GetSkillNumberInfoWrapper();
    /// <summary>
    /// Created in Awake under attributeObj_ and refilled from card_ each time the attribute page
    /// opens.
    /// </summary>
    private BallerInfoAttributeBoard ballerInfoAttributeBoard_ = null;
    [SerializeField]
    protected GameObject skillObj_ = null; // 技能界面
    [SerializeField]
    protected GameObject attributeObj_ = null; // 属性界面
    [SerializeField]//技能按钮
    protected Button skillBtn_ = null;
    [SerializeField]//属性按钮
    protected Button attributeBtn_ = null;
    [SerializeField]//按钮
    protected GameObject[] imageBtns_ = null;
    [SerializeField] //radio
    protected Toggle freeArmorTog_ = null;
    [SerializeField]
    protected Toggle fetterTog_ = null;
    [SerializeField]
    protected FreeArmorItem[] freeArmorItems_ = null; // 自由装备 时装 
    /// <summary>
    /// Chooses which of the two pages SkillOrAttribute shows; true means the skill page.
    /// </summary>
    private bool isSkill = true; //是否是技能界面
    void Awake()
    {

        // The board is created inside attributeObj_ before any handler is wired, because
        // attributeClick passes card_ to it. That object is then hidden so the skill page shows
        // first.
        ballerInfoAttributeBoard_ =CMM.current.ui.show<BallerInfoAttributeBoard>(attributeObj_.transform);
        ballerInfoAttributeBoard_.loadLineupCardState();
        attributeObj_.SetActive(false);//属性界面隐藏
        
        skillBtn_.onClick.AddListener(SkillClick);
        attributeBtn_.onClick.AddListener(attributeClick);
        freeArmorTog_.onValueChanged.AddListener(onFreeArmorChanged);
        fetterTog_.onValueChanged.AddListener(onFetterChanged);
    }
    private void attributeClick()
    {
        isSkill = false;
        SkillOrAttribute();
    }
    private void SkillClick()
    {
        isSkill = true;
        SkillOrAttribute();
    }
    /// <summary>
    /// 技能和属性的变化
    /// </summary>
    private void SkillOrAttribute()
    {
        //切换按钮
        if (isSkill)
        {
            // imageBtns_ needs at least two entries: index 0 is shown on the skill page and index
            // 1 on the attribute page.
            imageBtns_[0].SetActive(true); imageBtns_[1].SetActive(false);
        }
        else
        {
            imageBtns_[0].SetActive(false); imageBtns_[1].SetActive(true);
            // The attribute board is reloaded each time the attribute page is opened, so it
            // reflects card_ as it stands at that moment.
            ballerInfoAttributeBoard_.loadData(card_);
        }

        skillObj_.gameObject.SetActive(isSkill);
        attributeObj_.gameObject.SetActive(!isSkill);
    }

  
    /// <summary>
    /// 自由装备界面切换
    /// </summary>
    /// <param name="changed"></param>

    private void onFreeArmorChanged(bool changed)
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The handler fires for both on and off, but only turning the toggle on refills the
        // equipment slots.
        if (changed)
        {
            setFreeArmorInfo();
        }
    }
    /// <summary>
    /// 羁绊
    /// </summary>
    /// <param name="changed"></param>

    private void onFetterChanged(bool changed)
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (changed)
        {
            // showEnemy records whether the last bond refresh was the friendly or the enemy form,
            // and the list is rebuilt in that same form.
            if (showEnemy)
            {
                setFatterInfoEnemy();
            }
            else
            {
                setFatterInfo();
            }
        }
    }

    /// <summary>
    /// Passed to each friendly bond item so it can choose how to look up the player's cards. The
    /// first two overloads set it, and the others keep the previous value.
    /// </summary>
    private LineupMatchType matchType_ = LineupMatchType.None;
    /// <summary>
    /// 加载  我方阵容信息
    /// </summary>
    /// <param name="card">Card.</param>
    /// <param name="lineupArea">Lineup area.</param>
    /// <param name="changePositionAbilityValue">Change position ability value.</param>
    [IDTag(0)]
    public void loadData(Card card, LineupArea lineupArea, int changePositionAbilityValue, LineupMatchType matchtype = LineupMatchType.None, MatchType coreGameMatchType = MatchType.Carrer)
    {
        card_ = card;
        // This resets the page choice to skill and switches the visible objects back to it.
        isSkill = true;
        SkillOrAttribute();
        matchType_ = matchtype;

        // In Tactics lineups or Tactician mode, the board shows all card states. The card's bond
        // flags are recomputed against the player's total cards plus the lent ids, and this must
        // happen before setFatterInfo reads cardFetterAllInfo below.
        if (matchType_ == LineupMatchType.Tactics || coreGameMatchType == MatchType.Tactician)
        {
            ballerInfoAttributeBoard_.loadCardAllState();

            TotalCards[] totalCards = GM.current.playerClub.GetEnemyRentTotalCards(GM.current.playerClub.gameTotalCardList, GM.current.playerClub.gameLendCardIds);

            card_.isOnFetterAll(totalCards, RefreshFetterType.AllCards);
        }

        if (lineupArea != null)
        {
            List<int> cards = new List<int>();
            CardItem[] cardItemList = lineupArea.GetComponentsInChildren<CardItem>();
            for (int i = 0, n = cardItemList.Length; i < n; i++)
            {
                int id = cardItemList[i].getBagCard().id;
                cards.Add(id);
            }
        }
        setInfo(changePositionAbilityValue);
        setFatterInfo();
    }
   
    [IDTag(1)]
    public void loadData(Card card, int changePositionAbilityValue, LineupMatchType matchtype = LineupMatchType.None)
    {
        card_ = card;
        matchType_ = matchtype;
        isSkill = true;
        setInfo(changePositionAbilityValue);
        setFatterInfo();
    }

    /// <summary>
    /// 加载   敌方阵容信息
    /// </summary>
    /// <param name="card"></param>
    /// <param name="rentCards"></param>
    /// <param name="lineupArea"></param>
    /// <param name="changePositionAbilityValue"></param>
    [IDTag(2)]
    public void loadData(Card card, Card[] rentCards, Transform lineupArea, int changePositionAbilityValue)
    {
        card_ = card;
        // Kept for setCardFetterValueEnemy, which hands it to each bond item so that rented cards
        // count as owned.
        rentCards_ = rentCards;
        List<int> cards = new List<int>();
        // lineupArea is used directly, so this overload needs a non-null Transform.
        RankCardItem[] rankCardItemList = lineupArea.GetComponentsInChildren<RankCardItem>();
        for (int i=0, n= rankCardItemList.Length;i<n; i++)
        {
            int id = rankCardItemList[i].getBagCard().id;
            cards.Add(id);
        }

        setInfo(changePositionAbilityValue);
        // Set after setInfo and before the enemy bond refresh, so later bond-toggle clicks rebuild
        // the enemy view. setFatterInfo is the only place that clears it.
        showEnemy = true;
        setFatterInfoEnemy();
    }
    /// <summary>
    /// 加载 我方 敌方   阵容信息
    /// </summary>
    /// <param name="card"></param>
    /// <param name="lineupArea"></param>
    /// <param name="changePositionAbilityValue"></param>
    [IDTag(3)]
    public void loadData(Card card, Transform lineupArea, int changePositionAbilityValue)
    {
        card_ = card;
        List<int> cards = new List<int>();
        RankCardItem[] rankCardItemList = lineupArea.GetComponentsInChildren<RankCardItem>();
        for (int i = 0, n = rankCardItemList.Length; i < n; i++)
        {
            int id = rankCardItemList[i].getBagCard().id;
            cards.Add(id);
        }
        setInfo(changePositionAbilityValue);
        setFatterInfo();
    }
    private void setInfo(int abilityValue)
    {
        this.avatarImg_.sprite = CMM.current.ui.createSprite<CardNew>(card_.resId);
        this.ballerName_.text = this.card_.name;
        // A borderResId of 0 means there is no step frame, so the image is hidden rather than left
        // showing an old sprite.
        if (card_.stepsLayer.borderResId == 0)
        {
            stepImg_.gameObject.SetActive(false);
        }
        else
        {
            stepImg_.gameObject.SetActive(true);
            this.stepImg_.sprite = CMM.current.ui.createSprite<StepsLayer>(card_.stepsLayer.borderResId);
        }
        // Second and third positions equal to 0 are skipped, and the names that remain are joined
        // by two spaces. For example, positions 1, 5, 0 give two names with two spaces between
        // them.
        string pos = GM.current.playerClub.getCardPosChName(card_.footballerPosition1);
        if (card_.footballerPosition2 != 0)
        {
            pos += "  "+ GM.current.playerClub.getCardPosChName(card_.footballerPosition2);
        }
        if (card_.footballerPosition3 != 0)
        {
            pos += "  " + GM.current.playerClub.getCardPosChName(card_.footballerPosition3);
        }
        this.position_.text =pos;
        countryText_.text = CCEntityFactory.create<CardCountry>(card_.countryId).country;
        clubText_.text = CCEntityFactory.create<CardClub>(card_.cardClubId).footballerClub;
        // The displayed ability is seven times the value passed in; for example, 12 shows as 84.
        this.abilityValue_.text = (abilityValue *7).ToString();
        // This value selects the ability sprite and also the colour frames below.
        int fifaAbility = GM.current.playerClub.getCardFIFAAbility(card_, true );
        FIFAAbility_.sprite = CMM.current.ui.createSprite<DrawCardTextImage>(fifaAbility);

        // Frame sprites are chosen by arithmetic on fifaAbility. Without a compose id, the frame
        // uses fifaAbility and the inner colour uses fifaAbility + 100, so 3 gives 3 and 103. With
        // a compose id, 10 is added first, so 3 gives 13 and 113.
        if (this.card_.composeId == 0)
        {//无合成颜色显示
         // 原始卡牌背景框
            cardBgImg_.sprite = CMM.current.ui.createSprite<CardColor>(fifaAbility); // 背景框颜色
            cardItemImg_.sprite = CMM.current.ui.createSprite<CardColor>(fifaAbility + 100); // 颜色

            this.composeBallerImage_.gameObject.SetActive(false);
        }
        else
        {//合成颜色显示
         //卡牌背景框
            int imgIndex = 10 + fifaAbility;
            cardBgImg_.sprite = CMM.current.ui.createSprite<CardColor>(imgIndex); // 背景框颜色
            cardItemImg_.sprite = CMM.current.ui.createSprite<CardColor>(imgIndex + 100); // 颜色
            this.composeBallerImage_.sprite = CMM.current.ui.createSprite<ComposeBallerImage>(card_.composeId);
            this.composeBallerImage_.gameObject.SetActive(true);
        }

        // A composeYear of 0 hides the year badge.
        if (this.card_.composeYear != 0)
        {
            this.composeYear_.sprite = CMM.current.ui.createSprite<ComposeYear>(card_.composeYear);
            this.composeYear_.gameObject.SetActive(true);
        }
        else
        {
            this.composeYear_.gameObject.SetActive(false);
        }



        // The ability is fetched again with false for the background shadow, so the shadow can use
        // a different value from the frames above.
        fifaAbility = GM.current.playerClub.getCardFIFAAbility(card_, false);
        // 合成河流阴影
        this.tipBgImg_.sprite = CMM.current.ui.createSprite<LineupTipBGImage>(fifaAbility);
        // 队长技能 
        if (this.card_.captainSkill != 0)
        {

            CaptainSkill captionSkill = CCEntityFactory.create<CaptainSkill>(card_.captainSkill);
            captainSkill_.text = captionSkill.memo;
            int countryResId = 0;
            // Types 1, 3 and 4 show the compose image for card_.composeId. Type 2 looks up the
            // country in captionSkill.resId and uses that country's resource id. Any other type
            // leaves the previous sprite in place.
            if (captionSkill.type == 1)
            {  //俱乐部卡图标
                this.captionImage_.sprite = CMM.current.ui.createSprite<ComposeImage>(card_.composeId);

            }
            else if (captionSkill.type == 2)
            {//国家图标
                countryResId = CCEntityFactory.create<CardCountry>(captionSkill.resId).resId;
                this.captionImage_.sprite = CMM.current.ui.createSprite(ClassType.CardCountry, countryResId);
            }
            else if (captionSkill.type == 3)
            {
                this.captionImage_.sprite = CMM.current.ui.createSprite<ComposeImage>(card_.composeId);
            }
            else if (captionSkill.type == 4)
            {
                this.captionImage_.sprite = CMM.current.ui.createSprite<ComposeImage>(card_.composeId);
            }
            this.captainSkillParent_.gameObject.SetActive(true);
        }
        else
        {
            this.captainSkillParent_.gameObject.SetActive(false);
        }

         // The number of children under skillItemContent_ decides how many skills are shown, and
         // every child needs a SkillItem component. Child i reads the card fields skillId and
         // skillLevel with the suffix i + 1, so the first child reads skillId1 and skillLevel1.
         int number = skillItemContent_.childCount;

        for (int i = 0; i < number; i++)
        {
            int index = i + 1;
            int skillId = card_.getValue<int>("skillId" + index);
            int skillLevel = card_.getValue<int>("skillLevel" + index);
            skillItemContent_.GetChild(i).GetComponent<SkillItem>().loadData(card_, skillId, skillLevel, index, false);
        }
    }

    #region property charac
    private void setFreeArmorInfo()
    {
        // Slots are numbered from 1 on the card, so array slot i shows item i + 1, and an empty
        // slot is shown as none.
        for (int i = 0, imax = freeArmorItems_.Length; i < imax; i++)
        {
            FreeArmor freeArmor = card_.getFreeArmorItem(i + 1);
            if (freeArmor != null)
            {
                freeArmorItems_[i].loadData(card_, freeArmor, false);
            }
            else
            {
                freeArmorItems_[i].ShowNone(false);
            }
        }
    }
    #endregion
    private void setFatterInfo()
    {
        showEnemy = false;
        // Bond slot i uses entry i of fetterImages_, fetterNames_ and fetters_, so these arrays
        // need at least as many entries as cardFetterAllInfo. A fetterId of 0 hides the slot, and
        // names and member cards are filled only when the bond data is present.
        for (int i = 0, imax = card_.cardFetterAllInfo.Length; i < imax; i++)
        {
            if (card_.cardFetterAllInfo[i].fetterId != 0)
            {
                fetterImages_[i].gameObject.SetActive(true);
                fetterImages_[i].color = Color.white;
                if (card_.cardFetterAllInfo[i].cardFetter != null)
                {
                    fetterNames_[i].text = card_.cardFetterAllInfo[i].cardFetter.name;
                    fetterNames_[i].gameObject.SetActive(true);
                    setCardFetterValue(card_.cardFetterAllInfo[i].cardFetter, fetters_[i], card_.cardFetterAllInfo[i].cardIsOnFetter);
                }
            }
            else
            {
                fetterImages_[i].gameObject.SetActive(false);
            }
        }


        noFetterText_.gameObject.SetActive(false);
        // When all six fetter fields are 0, the no-bond text is shown and every bond image is
        // hidden, overriding whatever the loop above turned on.
        if (card_.fetter1 == 0 && card_.fetter2 == 0 && card_.fetter3 == 0 && card_.fetter4 == 0 && card_.fetter5 == 0 && card_.fetter6 == 0)
        {

            noFetterText_.gameObject.SetActive(true);
            for (int i = 0, imax = fetterImages_.Length; i < imax; i++)
            {
                fetterImages_[i].gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// True while the enemy bond view is on screen; onFetterChanged reads it.
    /// </summary>
    private bool showEnemy = false;
    private Card[] rentCards_ = null;
    /// <summary>
    /// Same layout as setFatterInfo, except that members are built with loadDataEnemy and showEnemy
    /// is left as it is.
    /// </summary>
    private void setFatterInfoEnemy()
    {
        for (int i = 0, imax = card_.cardFetterAllInfo.Length; i < imax; i++)
        {
            if (card_.cardFetterAllInfo[i].fetterId != 0)
            {
                fetterImages_[i].gameObject.SetActive(true);
                fetterImages_[i].color = Color.white;
                if (card_.cardFetterAllInfo[i].cardFetter != null)
                {
                    fetterNames_[i].text = card_.cardFetterAllInfo[i].cardFetter.name;
                    fetterNames_[i].gameObject.SetActive(true);
                    setCardFetterValueEnemy(card_.cardFetterAllInfo[i].cardFetter, fetters_[i], card_.cardFetterAllInfo[i].cardIsOnFetter);
                }
            }
            else
            {
                fetterImages_[i].gameObject.SetActive(false);
            }
        }

        noFetterText_.gameObject.SetActive(false);
        if (card_.fetter1 == 0 && card_.fetter2 == 0 && card_.fetter3 == 0 && card_.fetter4 == 0 && card_.fetter5 == 0 && card_.fetter6 == 0)
        {

            noFetterText_.gameObject.SetActive(true);
            for (int i = 0, imax = fetterImages_.Length; i < imax; i++)
            {
                fetterImages_[i].gameObject.SetActive(false);
            }
        }
    }
    //默认渲染
    private void setCardFetterValue(CardFetter cardFetter, RectTransform rectTransform, bool[] flagOfIsOnFetter)
    {
        // Clearing first keeps repeated refreshes from stacking member items in the container.
        UIExtend.CCRemoveAllChildren(rectTransform);

        // Each of the bond's three card groups adds one member item, shown by that group's first
        // card id. A group is skipped when its getCardFetterItem check for this card's normal id
        // is true or its first id is 0. flagOfIsOnFetter needs at least three entries, with index
        // n - 1 used for group n.
        int normalId = GM.current.playerClub.GetNormalIdByCardId(card_.id);

        if (!cardFetter.getCardFetterItem1(normalId))
        {
            if (cardFetter.cardGroupId1[0] != 0) // 必须有第一个卡牌
            {

                Card carditem = CCEntityFactory.create<Card>(cardFetter.cardGroupId1[0]);

                CMM.current.ui.show<LineupCardFetterItem>(rectTransform).loadData(carditem, flagOfIsOnFetter[0], matchType_);
            }
        }
        if (!cardFetter.getCardFetterItem2(normalId))
        {
            if (cardFetter.cardGroupId2[0] != 0)
            {
                Card carditem = CCEntityFactory.create<Card>(cardFetter.cardGroupId2[0]);

                CMM.current.ui.show<LineupCardFetterItem>(rectTransform).loadData(carditem, flagOfIsOnFetter[1], matchType_);
            }
        }
        if (!cardFetter.getCardFetterItem3(normalId))
        {
            if (cardFetter.cardGroupId3[0] != 0)
            {
                Card carditem = CCEntityFactory.create<Card>(cardFetter.cardGroupId3[0]);

                CMM.current.ui.show<LineupCardFetterItem>(rectTransform).loadData(carditem, flagOfIsOnFetter[2], matchType_);
            }
        }
    }
    /// <summary>
    /// Mirrors setCardFetterValue but passes rentCards_ instead of matchType_, so a member item
    /// also turns white when its card is found among the owned or rented cards.
    /// </summary>
    private void setCardFetterValueEnemy(CardFetter cardFetter, RectTransform rectTransform, bool[] flagOfIsOnFetter)
    {
        UIExtend.CCRemoveAllChildren(rectTransform);

        int normalId = GM.current.playerClub.GetNormalIdByCardId(card_.id);

        if (!cardFetter.getCardFetterItem1(normalId))
        {
            if (cardFetter.cardGroupId1[0] != 0) // 必须有第一个卡牌
            {

                Card carditem = CCEntityFactory.create<Card>(cardFetter.cardGroupId1[0]);

                CMM.current.ui.show<LineupCardFetterItem>(rectTransform).loadDataEnemy(carditem, flagOfIsOnFetter[0], rentCards_);
            }
        }
        if (!cardFetter.getCardFetterItem2(normalId))
        {
            if (cardFetter.cardGroupId2[0] != 0)
            {
                Card carditem = CCEntityFactory.create<Card>(cardFetter.cardGroupId2[0]);

                CMM.current.ui.show<LineupCardFetterItem>(rectTransform).loadDataEnemy(carditem, flagOfIsOnFetter[1], rentCards_);
            }
        }
        if (!cardFetter.getCardFetterItem3(normalId))
        {
            if (cardFetter.cardGroupId3[0] != 0)
            {
                Card carditem = CCEntityFactory.create<Card>(cardFetter.cardGroupId3[0]);

                CMM.current.ui.show<LineupCardFetterItem>(rectTransform).loadDataEnemy(carditem, flagOfIsOnFetter[2], rentCards_);
            }
        }
    }
}
