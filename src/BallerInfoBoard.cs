using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UniLinq;

public class BallerInfoBoard : CCMaskBehaviour, IBeginDragHandler, IEndDragHandler
{
    public RectTransform cardRectTrans
    {
        get
        {
            return cardBgImg_.rectTransform;
        }
    }
    [SerializeField]
    protected Image cardBgImg_;
    [SerializeField]
    protected Image cardBgCellImg_;
    [SerializeField]
    protected Text ballerName_;
    [SerializeField]
    protected Image avatarImg_;
    [SerializeField]
    protected StarProgress starsTrans_;
    [SerializeField]
    protected Image stepImg_;
    [SerializeField]
    protected Text birth_;
    [SerializeField]
    protected Text height_;
    [SerializeField]
    protected Text weight_;
    [SerializeField]
    protected Image positionImg_;
    [SerializeField]
    protected Text position1Name_;
    [SerializeField]
    protected Image FIFAAbility_;
    [SerializeField]
    protected Image countryImg_;
    [SerializeField]
    protected Text countryName_;
    [SerializeField]
    protected Text clubName_;
    [SerializeField]
    protected Text levelValue_;
    [SerializeField]
    protected Text abilityValue_;
    [SerializeField]
    protected Text xpValue_;
    [SerializeField]
    protected CCLoadingBar xpStarProgress_;
    [SerializeField]
    protected Transform armorsTran_;
    [SerializeField]
    protected Button stepUpgradeButton_;
    [SerializeField]
    protected CCLoadingBar starProgress_;
    [SerializeField]
    protected Button addStarButton_;
    [SerializeField]
    protected Button starButton_;
    [SerializeField]
    protected Button exchangeButton_;
    [SerializeField]
    protected Button xpButton_;
    [SerializeField]
    protected Button detailButton_;
    [SerializeField]
    protected Button modelButton_;
    [SerializeField]
    protected Button skillButton_;
    [SerializeField]
    protected Button introduceButton_;
    [SerializeField]
    protected Button freeAmorButton_;
    [SerializeField]
    protected Transform freeArmorsTran_;
    [SerializeField]
    protected GameObject armorsObj_;
    [SerializeField]
    protected Button debugAddLevel_;
    [SerializeField]
    protected GameObject cardLevelUpFx_;
    [SerializeField]
    protected Button wearAllAmorsButton_;
    [SerializeField]
    protected Image upArrowImage_;
    [SerializeField]
    protected Image downArrowImage_;
    [SerializeField]
    protected Image logoImage_;
    [SerializeField]
    protected Button shareButton_;
    [SerializeField]
    protected GameObject backButton_;
    [SerializeField]
    protected Image fetterRedPoint_;
    [SerializeField]
    protected Image composeBallerImage_;
    [SerializeField]
    protected Image composeYear_;
    [SerializeField]
    protected Button inheritClassicCardButton_;
    [SerializeField]
    protected Image stateBuffImage_;

    [SerializeField]
    private Card card_;

    private BagCardUIWrapper bagCardWrapper_;

    private BallerInfoDisplayBoard ballerInfoDisplayBoard_;
    private BallerInfoAttributeBoard ballerInfoAttributeBoard_;
    private BallerInfoFetterBoard ballerInfoFetterBoard_;
    private BallerInfoIntroduceBoard ballerInfoIntroduceBoard_;
    private BallerSkillBoard ballerSkillBoard_;
    public BallerFreeArmorsBoard ballerFreeArmorsBoard_;
    private BallerExpCardBoard ballerExpCardBoard_;
    private BalerInfoBoardBase currentBoard_;
    private ForwardBackArrowBallerBoard forwardBackArrowBallerBoard_;
    private Vector3 endPos = new Vector3(-289.3f, -1.2f, 0.0f);
    private Vector3 startPos = new Vector3(0.0f, -1.2f, 0.0f);
    private Color colorSelected_ = new Color(0.61960787f, 0.9137255f, 1f);
    private Color colorNormal_ = new Color(1.0f, 1.0f, 1.0f);
    private int id = -1;
    private List<int> canWearList_ = new List<int>();
    private int oldAbility_ = 0;
    private bool b_isCardSoulStone_;
    private Vector3 upArrowImageStartPos_;
    private Vector3 downArrowImageStartPos_;
    private ConstData constData;

    private void Awake()
    {
        ballerExpCardBoard_ = transform.GetComponentInChildren<BallerExpCardBoard>();
        ballerSkillBoard_ = CMM.current.ui.show<BallerSkillBoard>(this.transform);
        ballerInfoFetterBoard_ = CMM.current.ui.show<BallerInfoFetterBoard>(this.transform);
        ballerInfoIntroduceBoard_ = CMM.current.ui.show<BallerInfoIntroduceBoard>(this.transform);
        ballerInfoAttributeBoard_ = CMM.current.ui.show<BallerInfoAttributeBoard>(this.transform);
        ballerFreeArmorsBoard_ = CMM.current.ui.show<BallerFreeArmorsBoard>(this.transform);
        ballerExpCardBoard_.gameObject.SetActive(false);
        ballerSkillBoard_.gameObject.SetActive(false);
        ballerInfoFetterBoard_.gameObject.SetActive(false);
        ballerInfoIntroduceBoard_.gameObject.SetActive(false);
        ballerInfoAttributeBoard_.gameObject.SetActive(false);
        ballerFreeArmorsBoard_.gameObject.SetActive(false);
        wearAllAmorsButton_.gameObject.SetActive(false);
        shareButton_.onClick.AddListener(shareButton_click);

        logoImage_.gameObject.SetActive(false);
        shareButton_.gameObject.SetActive(false);

        upArrowImageStartPos_ = upArrowImage_.transform.localPosition;
        downArrowImageStartPos_ = downArrowImage_.transform.localPosition;

        upArrowImage_.gameObject.SetActive(false);
        downArrowImage_.gameObject.SetActive(false);

        inheritClassicCardButton_.onClick.AddListener(inheritClassicCardButton_click);
    }

    // Use this for initialization
    void Start()
    {
        stepUpgradeButton_.onClick.AddListener(stepUpgradeButton_click);
        addStarButton_.onClick.AddListener(addStarButton_click);
        starButton_.onClick.AddListener(starButton_click);
        exchangeButton_.onClick.AddListener(exchangeButton_click);
        xpButton_.onClick.AddListener(xpButton_click);

        detailButton_.onClick.AddListener(detailButton_click);
        modelButton_.onClick.AddListener(fetterButton_click);
        skillButton_.onClick.AddListener(skillButton_click);
        introduceButton_.onClick.AddListener(introduceButton_click);
        freeAmorButton_.onClick.AddListener(freeAmorButton_click);
        wearAllAmorsButton_.onClick.AddListener(wearAllAmorsButton_click);
        debugAddLevel_.onClick.AddListener(debugAddLevel);

        GM.current.playerClub.addEventListener(reload);

        if (GM.current.playerClub.needGuide(1601) && !GM.current.playerClub.needGuide(1603))
        {
            GM.current.playerClub.closeGuide(1603);
            if (!GM.current.playerClub.needGuide(1604))
            {
                CMM.current.ui.show<GuideSpeakBallerLevelUp4>();
            }

        }
    }

    private void debugAddLevel()
    {
        StartCoroutine(debugLevel());
    }

    IEnumerator debugLevel()
    {
        yield return StartCoroutine(GM.current.sendGMCommed(string.Format("{0} {1} {2}", "addcardlevel", card_.id, card_.level + 1)));
        reload();
    }

    void OnDestroy()
    {
        if (GM.IsAlive && GM.current.playerClub != null)
        {
            GM.current.playerClub.removeEventListener(reload);
        }
    }

    void OnEnable()
    {
        cardLevelUpFx_.gameObject.SetActive(false);
    }

    public void reload()
    {
        loadData(bagCardWrapper_);
    }

    public void setOldAbility(int oldAbility)
    {
        oldAbility_ = oldAbility;
    }

    public void RefreshAbilityShow()
    {
        int showAbilityValue = card_.abilityValue * 7;
        if (oldAbility_ != 0 && oldAbility_ < showAbilityValue)
        {
            abilityValue_.startProgressAnimation(oldAbility_, showAbilityValue, 5, 0.05f);
            oldAbility_ = showAbilityValue;
            CMM.current.playSoundEffect("Audio/lineupAbilityUp");
            upArrowImage_.gameObject.SetActive(true);
            upArrowImage_.transform.stopAllAction();
            upArrowImage_.transform.CCSetAllAlpha(1);
            Vector3 t = upArrowImageStartPos_ - Vector3.up * 5;
            upArrowImage_.transform.runAction(
                new CCSequence(
                    new CCRepeat(
                        new CCSequence(
                            new CCMoveTo(t + Vector3.up * 10, 0.2f),
                            new CCMoveTo(t, 0f)
                        ),
                    10)
                )
            );
            upArrowImage_.transform.runAction(
                new CCSequence(
                    new CCDelayTime(2),
                    new CCFadeTo(0, 0.1f),
                    new CCCallFunc(() =>
                    {
                        upArrowImage_.gameObject.SetActive(false);
                    })
                )
            );
        }
        else if (oldAbility_ != 0 && oldAbility_ > showAbilityValue)
        {
            abilityValue_.startProgressAnimation(oldAbility_, showAbilityValue, 5, 0.05f);
            oldAbility_ = showAbilityValue;
            CMM.current.playSoundEffect("Audio/lineupAbilityDown");
            downArrowImage_.gameObject.SetActive(true);
            downArrowImage_.transform.stopAllAction();
            downArrowImage_.transform.CCSetAllAlpha(1);
            Vector3 t = downArrowImageStartPos_ + Vector3.up * 5;
            downArrowImage_.transform.runAction(
                new CCSequence(
                    new CCRepeat(
                        new CCSequence(
                            new CCMoveTo(t + Vector3.up * 10, 0.2f),
                            new CCMoveTo(t, 0f)
                        ),
                    10)
                )
            );
            downArrowImage_.transform.runAction(
                new CCSequence(
                    new CCDelayTime(2),
                    new CCFadeTo(0, 0.1f),
                    new CCCallFunc(() =>
                    {
                        downArrowImage_.gameObject.SetActive(false);
                    })
                )
            );
        }
        else
        {
            abilityValue_.text = showAbilityValue.ToString();
        }
    }

    //升阶
    void stepUpgradeButton_click()
    {
        if (card_.canStepUp())
        {
            StartCoroutine(stepsUpgrading());
        }
        else
        {
            CMM.current.ui.showSingletonMessage(l.localize("穿齐装备才可进阶"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
    }

    void Update()
    {
        if (CCGlobalVariable.isReturnEnchance_)
        {
            CCGlobalVariable.isReturnEnchance_ = false;
            showReturnEnchantments();
            reloadData();
        }
    }

    void reloadData()
    {
        reload();
    }

    void showReturnEnchantments()
    {
        EnchanceReturnBoard enchanceReturnBoard = CMM.current.ui.showScale<EnchanceReturnBoard>(this.transform);
        enchanceReturnBoard.loadData();
    }

    IEnumerator stepsUpgrading()
    {
        CCGlobalVariable.isNeedReturnEnchance_ = false;
        //升价之前记录球员的综合评分,用于之后的升价动画数字显示
        int oldCardAbility = card_.abilityValue;
        int[] oldSkills = { card_.skillLevel1, card_.skillLevel2, card_.skillLevel3, card_.skillLevel4, card_.skillLevel5 };
        if (card_.IsEnchants())
        {

            yield return StartCoroutine(CMM.current.ui.showConfirm(string.Format(l.localize("是否确定进阶{0}？进阶后此球员的装备附魔效果将消失，并返还部分附魔材料。"), card_.name)));
            if (!CMM.current.ui.lastConfirm)
            {
                yield break;
            }
            else
            {
                CCGlobalVariable.isNeedReturnEnchance_ = true;
            }
        }
        CardStepsUpgradeWrapper csuw = new CardStepsUpgradeWrapper();
        csuw.cardId = card_.id;
        yield return StartCoroutine(csuw.sync());
        if (csuw.hasServerError)
        {
            yield break;
        }
        if (!CCGlobalVariable.isNeedReturnEnchance_)
        {
            csuw.syncToMemory();
            GM.current.playerClub.invokeEventListeners();
        }
        else
        {
            GM.current.setDelivery(csuw);
        }
        card_.abilityValue = card_.newAbilityValue;
        CMM.current.playSoundEffect("Audio/upgrade");
        card_.calArmor();

        //升级动画
        List<GameObject> flyingObjs = new List<GameObject>();
        var areaUI = ((RectTransform)cardBgImg_.rectTransform).anchoredPosition;
        float moveTime = 0.35f;
        StartCoroutine(runStepUpTextAnimations());
        for (int i = 0; i < 6; ++i)
        {
            ArmorUI ui = armorsTran_.GetChild(i).GetComponent<ArmorUI>();
            var from = ui.getAvatar();
            //飞行装备小图
            var fAvatar = Instantiate(from.gameObject);
            RectTransform tran = fAvatar.transform as RectTransform;
            tran.anchorMin = Vector2.one * 0.5f;
            tran.anchorMax = Vector2.one * 0.5f;
            tran.sizeDelta = new Vector2(((RectTransform)from.rectTransform).rect.width, ((RectTransform)from.rectTransform).rect.height);
            fAvatar.transform.SetParent(cardBgImg_.transform.parent, false);
            tran.position = ui.transform.position;
            flyingObjs.Add(fAvatar);
            tran.runActions(
                new CCSpawn(
                    new CCMoveToAP(areaUI, moveTime),
                    new CCScaleCurrentTo(1.1f, moveTime)
                )
            );
            tran.runActions(
                new CCDelayTime(moveTime * 0.55f),
                new CCFadeTo(0, moveTime * 0.45f)
            );
            from.gameObject.SetActive(false);

            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(moveTime * 0.5f);
        foreach (var o in flyingObjs)
        {
            Destroy(o);
        }
        CMM.current.ui.showScale<StepUpgradeBoard>(transform).loadData(card_, oldCardAbility, oldSkills);
        yield return new WaitForEndOfFrame();
        reloadData();
    }

    //弹出属性变化动画文本动画
    IEnumerator runStepUpTextAnimations()
    {
        RectTransform rectTran = cardRectTrans as RectTransform;
        for (int i = 0; i < CardBase.AttributeNames.Length; ++i)
        {
            var attrName = CardBase.AttributeNames[i];
            card_.steps -= 1;
            var attrValue_old = card_.getAttribute(attrName);
            card_.steps += 1;
            var attrValue_new = card_.getAttribute(attrName);

            var attrValue = attrValue_new - attrValue_old;
            if (attrValue > 0)
            {
                var currText = string.Format("{0} +{1}", CardBase.AttributeFriendlyNames[i], attrValue);
                NumberFX fx = CMM.current.ui.show<NumberFX>(rectTran);
                fx.duration = 0.5f;
                fx.text = currText;
                yield return new WaitForSeconds(0.25f);
            }
        }
    }

    private void callStarUpgrading()
    {
        StartCoroutine(starUpgrading());
    }

    IEnumerator starUpgrading()
    {
        int showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(card_, false);
        CardStarEvolution csePre = CCEntityFactory.createBySource<CardStarEvolution>().Where(a => a.FIFAAbilityLevel == showFIFAAbility).FirstOrDefault(a => a.starLevel == card_.star);
        if (csePre.money > GM.current.playerClub.money)
        {
            if (GM.current.playerClub.level >= 12)
            {
                CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Money, string.Format(l.localize("金币不足(需要{0}金币), 无法进化！使用点金手？"), csePre.money));
            }
            else
            {
                CMM.current.ui.showSingletonMessage(string.Format(l.localize("金币不足(需要{0}金币), 无法进化!"), csePre.money), 1.5f);
            }
            CMM.current.playSoundEffect("Audio/waringEffect");
            b_isClicked = false;
            yield break;
        }
        if (GM.current.playerClub.needGuide(923) && GM.current.playerClub.needGuide(924))
        {

            b_isClicked = false;
            yield return StartCoroutine(CMM.current.ui.showConfirm(string.Format(l.localize("进化需要花费{0}金币, 是否继续?"), csePre.money)));
            if (!CMM.current.ui.lastConfirm)
            {
                b_isClicked = false;
                yield break;
            }
        }
        int boardIndex = -99;
        oldAbility_ = card_.newAbilityValue * 7;
        CardStarUpgradeWrapper so = new CardStarUpgradeWrapper();
        so.cardId = card_.id;
        yield return StartCoroutine(so.sync());
        if (so.hasServerError)
        {
            b_isClicked = false;
            yield break;
        }

        so.syncToMemory();
        card_.abilityValue = card_.newAbilityValue;
        StartCoroutine(runStarUpTextAnimations());
        yield return new WaitForSeconds(1.0f);
        var starUpgradeBoard = CMM.current.ui.showScale<StarUpgradeBoard>(transform);
        starUpgradeBoard.loadData(card_);
        if (boardIndex != -99)
        {
            starUpgradeBoard.transform.SetSiblingIndex(boardIndex - 1);
        }
        reload();
        b_isClicked = false;
        yield break;
    }

    //弹出属性变化动画文本动画
    IEnumerator runStarUpTextAnimations()
    {
        CMM.current.playSoundEffect("Audio/startUp");

        RectTransform rectTran = cardRectTrans as RectTransform;
        for (int i = 0; i < CardBase.AttributeNames.Length; ++i)
        {
            var attrName = CardBase.AttributeNames[i];
            card_.star -= 1;
            var attrValue_old = card_.getAttribute(attrName);
            card_.star += 1;
            var attrValue_new = card_.getAttribute(attrName);

            var attrValue = attrValue_new - attrValue_old;
            if (attrValue > 0)
            {
                var currText = string.Format("{0} +{1}", CardBase.AttributeFriendlyNames[i], attrValue);
                NumberFX fx = CMM.current.ui.show<NumberFX>(rectTran);
                fx.duration = 0.5f;
                fx.text = currText;
                yield return new WaitForSeconds(0.25f);
            }
        }
    }

    void addStarButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var formationSoulStoneBoard = CMM.current.ui.showScale<ArmorOutputBoard>(this.transform);
        var soulStone = CCEntityFactory.create<CardSoulStone>(card_.id);
        formationSoulStoneBoard.loadData(soulStone);
        formationSoulStoneBoard.showMask();

    }

    //星级升级
    private bool b_isClicked;

    private void starButton_click()
    {
        if (b_isClicked)
        {
            return;
        }
        else
        {
            b_isClicked = true;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        if (card_.star < 5)
        {
            var soulstone = GM.current.playerClub.items.FirstOrDefault(a => a.type == ClassType.CardSoulStone && a.id == card_.id);
            int soulStoneRemainedCount = soulstone == null ? 0 : soulstone.number;
            var showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(card_, false);
            CardStarEvolution cse = CCEntityFactory.createBySource<CardStarEvolution>().Where(a => a.FIFAAbilityLevel == showFIFAAbility).FirstOrDefault(a => a.starLevel == card_.star);
            int soulstoneDisplay = cse.soulStoneCount;
            if (soulStoneRemainedCount >= soulstoneDisplay)
            {
                CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize("升星需要花费{0}金币, 是否继续?"), cse.money), string.Empty).OnConfirm = () =>
                {
                    StartCoroutine(starUpgrading());
                };
                b_isClicked = false;
            }
            else
            {
                //取消这里直接出兑换板面的表现
                b_isClicked = false;
            }
        }
        else
        {
            CMM.current.ui.showSingletonMessage("已进化至满级", 1.5f);
            b_isClicked = false;
        }
    }

    //经验
    private void xpButton_click()
    {
        GM.current.resetLastShowBoard();
        ballerExpCardBoard_.gameObject.SetActive(true);
        ballerInfoFetterBoard_.gameObject.SetActive(false);
        ballerInfoIntroduceBoard_.gameObject.SetActive(false);
        ballerSkillBoard_.gameObject.SetActive(false);
        ballerInfoAttributeBoard_.gameObject.SetActive(false);
        ballerFreeArmorsBoard_.gameObject.SetActive(false);
        freeArmorsTran_.gameObject.SetActive(false);
        armorsObj_.SetActive(true);
        ballerExpCardBoard_.reload(card_);
        StepUpgradeFX fx = xpButton_.transform.GetComponentInChildren<StepUpgradeFX>();
        if (fx != null)
        {
            Destroy(fx.gameObject);
        }
        if (GM.current.playerClub.needGuide(1601) && GM.current.playerClub.needGuide(1603) && !GM.current.playerClub.needGuide(1604))
        {
            GM.current.playerClub.closeGuide(1604);
            CMM.current.ui.show<GuideCommunitySpeak>().loadData(1605);
            return;
        }
        if (GM.current.playerClub.isBallerLevelUpOpened())
        {

            StartCoroutine(submitGuide());
        }


    }

    protected IEnumerator submitGuide()
    {
        var guideWrapper = new GFDataCenter.GuideNotForceWrapper();

        guideWrapper.guideIds = "1601,1602,1603,1604,1605";
        yield return StartCoroutine(guideWrapper.sync());
        if (guideWrapper.hasServerError) yield break;
        guideWrapper.syncToMemory();
    }

    public void showLeftBoard(bool isShow)
    {
        ballerInfoDisplayBoard_.gameObject.SetActive(isShow);
        stepUpgradeButton_.gameObject.SetActive(isShow);
        armorsTran_.gameObject.SetActive(isShow);
        forwardBackArrowBallerBoard_.gameObject.SetActive(isShow);
    }

    private void ShowBoardByType(ButtonType type)
    {
        ballerInfoAttributeBoard_.gameObject.SetActive(type == ButtonType.BtnDetail);
        ballerSkillBoard_.gameObject.SetActive(type == ButtonType.BtnSkill);
        ballerInfoFetterBoard_.gameObject.SetActive(type == ButtonType.BtnFetter);
        ballerInfoIntroduceBoard_.gameObject.SetActive(type == ButtonType.BtnIntroduce);
        ballerFreeArmorsBoard_.gameObject.SetActive(type == ButtonType.BtnFreeArmor);
        ballerExpCardBoard_.gameObject.SetActive(false);
        detailButton_.transform.GetComponent<Image>().enabled = !(type == ButtonType.BtnDetail);
        skillButton_.GetComponent<Image>().enabled = !(type == ButtonType.BtnSkill);
        modelButton_.transform.GetComponent<Image>().enabled = !(type == ButtonType.BtnFetter);
        introduceButton_.transform.GetComponent<Image>().enabled = !(type == ButtonType.BtnIntroduce);
        detailButton_.GetComponentInChildren<Text>().color = type == ButtonType.BtnDetail ? Color.black : Color.white;
        skillButton_.GetComponentInChildren<Text>().color = type == ButtonType.BtnSkill ? Color.black : Color.white;
        modelButton_.GetComponentInChildren<Text>().color = type == ButtonType.BtnFetter ? Color.black : Color.white;
        introduceButton_.GetComponentInChildren<Text>().color = type == ButtonType.BtnIntroduce ? Color.black : Color.white;
        freeArmorsTran_.gameObject.SetActive(type == ButtonType.BtnFreeArmor);
        armorsObj_.SetActive(type != ButtonType.BtnFreeArmor);
    }

    private void detailButton_click()
    {
        if (currentBoard_ == ballerInfoAttributeBoard_)
        {
            return;
        }
        ShowBoardByType(ButtonType.BtnDetail);
        ballerInfoAttributeBoard_.loadData(card_);
        currentBoard_ = ballerInfoAttributeBoard_;
    }

    private void introduceButton_click()
    {
        if (currentBoard_ == ballerInfoIntroduceBoard_)
        {
            return;
        }
        ShowBoardByType(ButtonType.BtnIntroduce);
        ballerInfoIntroduceBoard_.loadData(card_);
        currentBoard_ = ballerInfoIntroduceBoard_;
    }

    private void freeAmorButton_click()
    {
        if (constData == null)
        {
            constData = CCEntityFactory.create<ConstData>(1);
        }
        if (GM.current.playerClub.level < constData.freeArmorOpenLv)
        {
            CMM.current.ui.showSingletonMessage(l.localize(string.Format("俱乐部等级达到{0}级后开放此功能", constData.freeArmorOpenLv)), 1.5f);
            return;
        }
        if (currentBoard_ == ballerFreeArmorsBoard_)
        {
            return;
        }
        ShowBoardByType(ButtonType.BtnFreeArmor);
        ballerFreeArmorsBoard_.SetParent(this);
        ballerFreeArmorsBoard_.loadData(card_);
        currentBoard_ = ballerFreeArmorsBoard_;
    }

    private void fetterButton_click()
    {
        if (currentBoard_ == ballerInfoFetterBoard_)
        {
            return;
        }
        ShowBoardByType(ButtonType.BtnFetter);
        ballerInfoFetterBoard_.loadData(card_);
        currentBoard_ = ballerInfoFetterBoard_;
    }

    private void skillButton_click()
    {
        if (currentBoard_ == ballerSkillBoard_ && ballerSkillBoard_ != null)
        {
            return;
        }
        ShowBoardByType(ButtonType.BtnSkill);
        ballerSkillBoard_.loadData(card_);
        currentBoard_ = ballerSkillBoard_;
    }

    public void loadData(BagCardUIWrapper bagCardWrapper, bool b_isCardSoulStone = false)
    {
        {
            if (!this.gameObject.activeSelf)
            {
                return;
            }
            wearAllAmorsButton_.gameObject.SetActive(false);
            GM.current.playerClub.gameCaptainCardId = GM.current.playerClub.lineup.captainCardId;
            var lends = GM.current.playerClub.cards.Where(c => c.id > GM.current.playerClub.rentIdAdds).ToArray();
            if (lends != null)
            {
                GM.current.playerClub.gameLendCardIds = lends;
            }
            else
            {
                GM.current.playerClub.gameLendCardIds = null;
            }
            GM.current.playerClub.gameSecretaryClothId = GM.current.playerClub.secretaryClothId;
            GM.current.playerClub.gameSecretaryFashionClothId = GM.current.playerClub.secretaryFashionClothId;
            GM.current.playerClub.gameTotalCardList = GM.current.playerClub.totalCards;
            if (GM.current.playerClub.formationBuffs != null)
                GM.current.playerClub.gameFormationBuff = GM.current.playerClub.formationBuffs.FirstOrDefault(a => a.formationId == GM.current.playerClub.lineup.formationId);
            else
                GM.current.playerClub.gameFormationBuff = null;
            GM.current.playerClub.gameLotBuffInfo = GM.current.playerClub.lotsBuff;
            this.bagCardWrapper_ = bagCardWrapper;
            Card currentCard = bagCardWrapper.bagCard;
            this.card_ = currentCard;
            this.b_isCardSoulStone_ = b_isCardSoulStone;
            GM.current.playerClub.selectCardId = card_.id;

            card_.calArmor();

            this.ballerName_.text = currentCard.name;
            starsTrans_.value = currentCard.star;
            fetterRedPoint_.gameObject.SetActive(false);
            if (bagCardWrapper.bagCard.canLevelUpFetter())
            {
                fetterRedPoint_.gameObject.SetActive(true);
            }
            if (ballerInfoDisplayBoard_ == null)
            {
                ballerInfoDisplayBoard_ = CMM.current.ui.show<BallerInfoDisplayBoard>(this.transform);
                ballerInfoDisplayBoard_.loadData(currentCard);
                id = currentCard.id;
            }
            else if (id != currentCard.id)
            {
                UIExtend.CCClose(ballerInfoDisplayBoard_.transform, true);
                ballerInfoDisplayBoard_ = null;
                ballerInfoDisplayBoard_ = CMM.current.ui.show<BallerInfoDisplayBoard>(this.transform);
                ballerInfoDisplayBoard_.loadData(currentCard);
                id = currentCard.id;
            }
            avatarImg_.sprite = CMM.current.ui.createSprite<CardNew>(currentCard.resId);
            if (currentCard.stepsLayer.borderResId == 0)
            {
                stepImg_.gameObject.SetActive(false);
            }
            else
            {
                stepImg_.gameObject.SetActive(true);
                stepImg_.sprite = CMM.current.ui.createSprite<StepsLayer>(currentCard.stepsLayer.borderResId);
            }
            birth_.text = currentCard.birthday;
            height_.text = string.Format("{0} 厘米", currentCard.height);
            weight_.text = string.Format("{0} 千克", currentCard.weight);

            bool b_isShowWearAllAmorButton = false;
            canWearList_.Clear();
            for (int i = 0; i < 6; i++)
            {
                var ui = armorsTran_.GetChild(i).GetComponent<ArmorUI>();
                ui.getAvatar().gameObject.SetActive(true);
                ui.loadData(currentCard, currentCard.armors[i], i + 1);
                if (!currentCard.isWearing(currentCard.armors[i], i + 1) && currentCard.armors[i].getComTree().getOwnItemNumber() > 0 &&
                    currentCard.level >= currentCard.armors[i].limitLevel)
                {
                    canWearList_.Add(i + 1);
                    b_isShowWearAllAmorButton = true;
                }
            }

            wearAllAmorsButton_.gameObject.SetActive(b_isShowWearAllAmorButton);
            bool isOtherGuid = false;
            if (!GM.current.playerClub.needGuide(2701) & b_isShowWearAllAmorButton)
            {
                isOtherGuid = true;
                CMM.current.ui.show<StepUpgradeFX>(wearAllAmorsButton_.transform);
                CMM.current.ui.show<GuideCommunitySpeak>().loadData(2701);
            }

            for (int i = 0; i < 6; i++)
            {
                var ui = freeArmorsTran_.GetChild(i).GetComponent<FreeArmorUI>();
                ui.SetParent(this);
                ui.loadData(currentCard, i + 1);
            }

            if (constData == null)
            {
                constData = CCEntityFactory.create<ConstData>(1);
            }
            stateBuffImage_.sprite = CMM.current.ui.createSprite<CardState>(card_.CardState);
            var showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(card_, true);
            FIFAAbility_.sprite = CMM.current.ui.createSprite<DrawCardTextImage>(showFIFAAbility);
            //UI背景显示
            if (card_.composeId == 0)
            {
                cardBgImg_.sprite = CMM.current.ui.createSprite<CardColor>(showFIFAAbility);
                cardBgCellImg_.sprite = CMM.current.ui.createSprite<CardColor>(showFIFAAbility + 100);
                composeBallerImage_.gameObject.SetActive(false);
            }
            else
            {
                var newFifaAbility = 10 + showFIFAAbility;
                cardBgImg_.sprite = CMM.current.ui.createSprite<CardColor>(newFifaAbility);
                cardBgCellImg_.sprite = CMM.current.ui.createSprite<CardColor>(newFifaAbility + 100);
                composeBallerImage_.sprite = CMM.current.ui.createSprite<ComposeBallerImage>(card_.composeId);
                composeBallerImage_.gameObject.SetActive(true);
            }
            //队史层显示
            if (card_.composeYear != 0)
            {
                composeYear_.sprite = CMM.current.ui.createSprite<ComposeYear>(card_.composeYear);
                composeYear_.gameObject.SetActive(true);
            }
            else
            {
                composeYear_.gameObject.SetActive(false);
            }

            positionImg_.sprite = CMM.current.ui.createSprite<CardPostion>((int)card_.footballerPosition1.mini());

            var position_temp = GM.current.playerClub.getCardPosChName(card_.footballerPosition1);
            if (card_.footballerPosition2 != 0)
            {
                position_temp = position_temp + "  " + GM.current.playerClub.getCardPosChName(card_.footballerPosition2);
            }

            if (card_.footballerPosition3 != 0)
            {
                position_temp = position_temp + "  " + GM.current.playerClub.getCardPosChName(card_.footballerPosition3);
            }
            position1Name_.text = position_temp;

            countryImg_.sprite = CMM.current.ui.createSprite<CardCountry>(card_.country.resId);
            countryName_.text = card_.country.country;
            clubName_.text = card_.club.footballerClub;
            levelValue_.text = card_.level.ToString();
            int showAbilityValue = card_.newAbilityValue * 7;
            if (oldAbility_ != 0 && oldAbility_ < showAbilityValue)
            {
                abilityValue_.startProgressAnimation(oldAbility_, showAbilityValue, 5, 0.05f);
                oldAbility_ = showAbilityValue;
                CMM.current.playSoundEffect("Audio/lineupAbilityUp");
                upArrowImage_.gameObject.SetActive(true);
                upArrowImage_.transform.stopAllAction();
                upArrowImage_.transform.CCSetAllAlpha(1);
                Vector3 t = upArrowImageStartPos_ - Vector3.up * 5;
                upArrowImage_.transform.runAction(
                    new CCSequence(
                        new CCRepeat(
                            new CCSequence(
                                new CCMoveTo(t + Vector3.up * 10, 0.2f),
                                new CCMoveTo(t, 0f)
                            ),
                        10)
                    )
                );
                upArrowImage_.transform.runAction(
                    new CCSequence(
                        new CCDelayTime(2),
                        new CCFadeTo(0, 0.1f),
                        new CCCallFunc(() =>
                        {
                            upArrowImage_.gameObject.SetActive(false);
                        })
                    )
                );
            }
            else
            {
                abilityValue_.text = (card_.newAbilityValue * 7).ToString();
            }
            CardLevel cardLevel = CCEntityFactory.createBySource<CardLevel>().FirstOrDefault(a => a.id == card_.level);
            if (cardLevel != null)
            {
                int cardLevelLimit = cardLevel.levelUpExp;
                xpValue_.text = string.Format("{0} / {1}", card_.exp, cardLevelLimit);
                xpStarProgress_.setValueMask(card_.exp, cardLevelLimit);
                ClubLevel[] clubLevelObj = CCEntityFactory.createBySource<ClubLevel>();
                ClubLevel currentLevelMax = clubLevelObj.FirstOrDefault(a => a.id == GM.current.playerClub.level);
                CardLevel max_card_level = CCEntityFactory.createBySource<CardLevel>().FirstOrDefault(a => a.id == currentLevelMax.cardLevelLimit);
                if (card_.exp == max_card_level.levelUpExp)
                {
                    xpStarProgress_.setText(l.localize("经验已满"));
                }
            }

            showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(card_, false);
            bool b_isAddBetar = false;
            if (card_.star < 5)
            {
                var soulstone = GM.current.playerClub.items.FirstOrDefault(a => a.type == ClassType.CardSoulStone && a.id == card_.id);
                int soulStoneRemainedCount = soulstone == null ? 0 : soulstone.number;
                int soulstoneConsume = CCEntityFactory.createBySource<CardStarEvolution>().Where(a => a.FIFAAbilityLevel == showFIFAAbility).FirstOrDefault(a => a.starLevel == card_.star).soulStoneCount;
                starProgress_.setValueMask(soulStoneRemainedCount, soulstoneConsume);
                starButton_.gameObject.SetActive(true);
                if (soulStoneRemainedCount >= soulstoneConsume)
                {// 灵魂石足够时--星级进化可以点击
                    starButton_.gameObject.SetActive(true);
                    exchangeButton_.gameObject.SetActive(false);
                    if (starButton_.transform.GetComponentInChildren<StepUpgradeFX>() == null && !isOtherGuid)
                    {
                        var fx = CMM.current.ui.show<StepUpgradeFX>(starButton_.transform);
                        b_isAddBetar = true;
                        fx.transform.SetAsFirstSibling();
                        if (GM.current.playerClub.isBallerStarUpOpen())
                        {
                            GM.current.playerClub.closeGuide(1501);
                            CMM.current.ui.show<GuideCommunitySpeak>().loadData(1501);
                        }
                    }
                }
                else
                {// 灵魂石不足够时--精炼按钮出现 
                    starButton_.gameObject.SetActive(false);
                    exchangeButton_.gameObject.SetActive(true);
                    StepUpgradeFX fx = starButton_.transform.GetComponentInChildren<StepUpgradeFX>();
                    if (fx != null)
                    {
                        Destroy(fx.gameObject);
                    }
                }
            }
            else
            {
                exchangeButton_.enabled = false;
                starProgress_.value = 1.0f;
                starProgress_.setText(l.localize("已进化至满级"));
                starButton_.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
                StepUpgradeFX fx = starButton_.transform.GetComponentInChildren<StepUpgradeFX>();
                if (fx != null)
                {
                    Destroy(fx.gameObject);
                }
            }
            if (!isOtherGuid && !b_isAddBetar && !GM.current.playerClub.needGuide(2401) && GM.current.playerClub.level > 3)
            {
                var items = GM.current.playerClub.getSortedItems(BagItemType.ItemBagItem).Where((Item a) => { return a.type == ClassType.ConsumeItem; }).ToArray();
                if (items.Length > 0)
                {
                    CMM.current.ui.show<StepUpgradeFX>(xpButton_.transform);
                    CMM.current.ui.show<GuideCommunitySpeak>().loadData(2401);
                }
            }
            if (currentBoard_ != null)
            {
                if (ballerExpCardBoard_.gameObject.activeSelf)
                {
                    currentBoard_.gameObject.SetActive(false);
                }
                else
                {
                    currentBoard_.gameObject.SetActive(true);
                    currentBoard_.loadData(card_);
                }
            }
            else
            {
                skillButton_click();
            }
            debugAddLevel_.transform.GetChild(1).GetComponent<Text>().text = string.Format("[{0}]", card_.id);
            var maxStepLayer = CCEntityFactory.createBySource<StepsLayer>().Max(a => a.id);
            if (card_.steps >= maxStepLayer)
            {
                stepUpgradeButton_.gameObject.SetActive(false);
            }
            else
            {
                if (!ballerExpCardBoard_.gameObject.activeSelf)
                {
                    stepUpgradeButton_.gameObject.SetActive(true);
                }
                if (card_.canStepUp())
                {
                    if (stepUpgradeButton_.transform.GetComponentInChildren<StepUpgradeFX>() == null)
                    {
                        var fx = CMM.current.ui.show<StepUpgradeFX>(stepUpgradeButton_.transform);
                    }
                    if (GM.current.playerClub.isBallerStepUpgradeOpen())
                    {

                        GM.current.playerClub.closeGuide(1401);
                        CMM.current.ui.show<GuideCommunitySpeak>().loadData(1401);
                    }
                }
                else
                {
                    StepUpgradeFX fx = stepUpgradeButton_.transform.GetComponentInChildren<StepUpgradeFX>();
                    if (fx != null)
                    {
                        Destroy(fx.gameObject);
                    }
                }
            }
            if (card_.stepsLayer.id == 2)
            {
                if (ballerSkillBoard_.skillItemContent_ != null &&
                    ballerSkillBoard_.skillItemContent_.GetComponentInChildren<Button>() != null &&
                    ballerSkillBoard_.skillItemContent_.GetComponentInChildren<Button>().GetComponent<SkillItem>() != null &&
                    ballerSkillBoard_.skillItemContent_.GetComponentInChildren<Button>().GetComponent<SkillItem>().levelUpBtn_ != null)
                {
                    var again = ballerSkillBoard_.skillItemContent_.GetComponentInChildren<Button>().GetComponent<SkillItem>().levelUpBtn_;
                    if (again.transform.GetComponentInChildren<StepUpgradeFX>() == null)
                    {
                        var fx = CMM.current.ui.show<StepUpgradeFX>(again.transform);
                    }
                }
            }
            else
            {
                if (ballerSkillBoard_.skillItemContent_ != null &&
                    ballerSkillBoard_.skillItemContent_.GetComponentInChildren<Button>() != null &&
                    ballerSkillBoard_.skillItemContent_.GetComponentInChildren<Button>().GetComponent<SkillItem>() != null &&
                    ballerSkillBoard_.skillItemContent_.GetComponentInChildren<Button>().GetComponent<SkillItem>().levelUpBtn_ != null &&
                    ballerSkillBoard_.skillItemContent_.GetComponentInChildren<Button>().GetComponent<SkillItem>().levelUpBtn_.GetComponentInChildren<StepUpgradeFX>() != null)
                {
                    var again = ballerSkillBoard_.skillItemContent_.GetComponentInChildren<Button>().GetComponent<SkillItem>().levelUpBtn_.GetComponentInChildren<StepUpgradeFX>();
                    if (again != null)
                    {
                        Destroy(again.gameObject);
                    }
                }
            }

            if (showFIFAAbility >= 4)
            {//显示继承
                inheritClassicCardButton_.gameObject.SetActive(true);
            }
            else
            {
                inheritClassicCardButton_.gameObject.SetActive(false);
            }
        }
        RentNotShow(card_);
    }

    /// <summary>
    /// 是否是租借卡不显示按钮
    /// </summary>
    /// <param name="card"></param>
    public void RentNotShow(Card card)
    {
        if (GM.current.playerClub.isRentCardId(card.id))
        {
            stepUpgradeButton_.gameObject.SetActive(false);
            wearAllAmorsButton_.gameObject.SetActive(false);
            xpButton_.gameObject.SetActive(false);
            exchangeButton_.gameObject.SetActive(false);
            inheritClassicCardButton_.gameObject.SetActive(false);
            freeAmorButton_.interactable = false;
            starButton_.gameObject.SetActive(false);
        }
    }

    public FreeArmorUI GetFreeArmorUI(int armorIndex)
    {
        return freeArmorsTran_.GetChild(armorIndex - 1).GetComponent<FreeArmorUI>();
    }

    private void onBack()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<BallerInfoBoard>().loadData(bagCardWrapper_.pre());
        DestroyImmediate(this.gameObject);
    }

    private void onForward()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<BallerInfoBoard>().loadData(bagCardWrapper_.next());
        DestroyImmediate(this.gameObject);
    }

    //一键佩戴
    private void wearAllAmorsButton_click()
    {
        StartCoroutine(wear());
    }

    private IEnumerator wear()
    {
        if (b_IEButtonIsClicked)
        {
            yield break;
        }
        else
        {
            b_IEButtonIsClicked = true;
        }
        canWearList_.Clear();
        for (int i = 0; i < 6; i++)
        {
            var ui = armorsTran_.GetChild(i).GetComponent<ArmorUI>();
            ui.getAvatar().gameObject.SetActive(true);
            ui.loadData(card_, card_.armors[i], i + 1);
            if (!card_.isWearing(card_.armors[i], i + 1) && card_.armors[i].getComTree().getOwnItemNumber() > 0 &&
                card_.level >= card_.armors[i].limitLevel)
            {
                canWearList_.Add(i + 1);
            }
        }
        string str = "";
        for (int i = 0, len = canWearList_.ToArray().Length; i < len; i++)
        {
            str += canWearList_.ToArray()[i];
            if (i != canWearList_.ToArray().Length - 1)
            {
                str += ",";
            }
        }
        oldAbility_ = card_.newAbilityValue * 7;
        WearArmorWrapper so = new WearArmorWrapper();
        so.armorIndex = str;
        so.cardId = card_.id;
        yield return StartCoroutine(so.sync());
        if (so.hasServerError)
        {
            b_IEButtonIsClicked = false;
            yield break;
        }
        so.syncToMemory();
        card_.abilityValue = card_.newAbilityValue;
        yield return StartCoroutine(updateCardAbility(card_.id, card_.abilityValue));
        yield return StartCoroutine(updateLineupAbility());
        //穿戴动画
        for (int i = 0, len = canWearList_.ToArray().Length; i < len; i++)
        {
            var index = canWearList_.ToArray()[i] - 1;
            armorsTran_.GetChild(index).GetComponent<ArmorUI>().startWearing(true);
            yield return new WaitForEndOfFrame();
        }
        //最后取消穿戴特效
        StepUpgradeFX fx = wearAllAmorsButton_.transform.GetComponentInChildren<StepUpgradeFX>();
        if (fx != null)
        {
            Destroy(fx.gameObject);
        }
        card_.calArmor();
        reload();
        yield return new WaitForEndOfFrame();
        b_IEButtonIsClicked = false;
    }

    //每次穿戴装备触发更新排名
    private IEnumerator updateCardAbility(int cardId, int cardAbility)
    {
        UpdateCardAbilityWrapper ucaw = new UpdateCardAbilityWrapper();
        if (ucaw.cardIds == null)
        {
            ucaw.cardIds = new int[1];
        }
        if (ucaw.cardAbilitys == null)
        {
            ucaw.cardAbilitys = new int[1];
        }
        ucaw.cardIds[0] = cardId;
        ucaw.cardAbilitys[0] = cardAbility;
        yield return StartCoroutine(ucaw.sync());
        if (ucaw.hasServerError)
        {
            b_IEButtonIsClicked = false;
            yield break;
        }
        ucaw.syncToMemory();
    }

    private IEnumerator updateLineupAbility()
    {
        UpdateLineupAbilityWrapper ulaw = new UpdateLineupAbilityWrapper();
        ulaw.guestTatolAbility = GM.current.playerClub.getLineupCardsAbillity(1);
        ulaw.homeTatolAbility = GM.current.playerClub.getLineupCardsAbillity(0);
        yield return StartCoroutine(ulaw.sync());
        if (ulaw.hasServerError)
        {
            b_IEButtonIsClicked = false;
            yield break;
        }
        ulaw.syncToMemory();
    }

    //兑换
    private void exchangeButton_click()
    {
        CardSoulStoneExchangeBoard csseb = CMM.current.ui.show<CardSoulStoneExchangeBoard>();
        csseb.loadData(card_);
        csseb.boardParent_ = this;
    }

    /// <summary>
    /// 用于兑换后重新显示兑换按钮状态
    /// </summary>
    public void refreshCardSoulStone()
    {
        if (card_.star < 5)
        {
            var showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(card_, false);
            var soulstone = GM.current.playerClub.items.FirstOrDefault(a => a.type == ClassType.CardSoulStone && a.id == card_.id);
            int soulStoneRemainedCount = soulstone == null ? 0 : soulstone.number;
            int soulstoneConsume = CCEntityFactory.createBySource<CardStarEvolution>().Where(a => a.FIFAAbilityLevel == showFIFAAbility).FirstOrDefault(a => a.starLevel == card_.star).soulStoneCount;
            starProgress_.setValueMask(soulStoneRemainedCount, soulstoneConsume);
            starButton_.gameObject.SetActive(true);
            if (soulStoneRemainedCount >= soulstoneConsume)
            {
                starButton_.gameObject.SetActive(true);
                exchangeButton_.gameObject.SetActive(false);
                if (starButton_.transform.GetComponentInChildren<StepUpgradeFX>() == null)
                {
                    var fx = CMM.current.ui.show<StepUpgradeFX>(starButton_.transform);
                    fx.transform.SetAsFirstSibling();
                    if (GM.current.playerClub.isBallerStarUpOpen())
                    {
                        GM.current.playerClub.closeGuide(1501);
                        CMM.current.ui.show<GuideCommunitySpeak>().loadData(1501);
                    }
                }
            }
            else
            {
                starButton_.gameObject.SetActive(false);
                exchangeButton_.gameObject.SetActive(true);
                StepUpgradeFX fx = starButton_.transform.GetComponentInChildren<StepUpgradeFX>();
                if (fx != null)
                {
                    Destroy(fx.gameObject);
                }
            }
        }
        else
        {
            starProgress_.value = 1.0f;
            starProgress_.setText(l.localize("已进化至满级"));
            starButton_.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }
    }

    void inheritClassicCardButton_click()
    {
        var constData = CCEntityFactory.create<ConstData>(1);
        if (GM.current.playerClub.level < constData.inheritClassicCardLv)
        {
            CMM.current.ui.showSingletonMessage(l.localize(string.Format("俱乐部等级达到{0}级后开放此功能", constData.inheritClassicCardLv)), 1.5f);
            return;
        }
        var cardInheritClassicCardBoard = CMM.current.ui.show<CardInheritClassicCardBoard>(this.transform);
        cardInheritClassicCardBoard.loadData(card_);
    }

    //看板左右滑动
    private Vector3 pointStart_;
    public void OnBeginDrag(PointerEventData eventData)
    {
        pointStart_ = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (eventData.position.x - pointStart_.x > 50)
        {//右滑动
            onForward();
        }
        if (eventData.position.x - pointStart_.x < -50)
        {//左侧滑动
            onBack();
        }
    }
    bool b_IEButtonIsClicked = false;
    //球员界面分享
    void shareButton_click()
    {
        if (!logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(true);
        }
        if (shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(false);
        }
        if (backButton_.gameObject.activeSelf)
        {
            backButton_.gameObject.SetActive(false);
        }
    }
    IEnumerator waitForScreenShot()
    {
        yield return new WaitForSeconds(0.2f);
        CMM.current.ui.showSingletonMessage(l.localize("准备分享中，请稍后"), 1.5f);
        yield return new WaitForSeconds(1.5f);
        if (!shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(true);
        }
        if (logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(false);
        }
        if (!backButton_.gameObject.activeSelf)
        {
            backButton_.gameObject.SetActive(true);
        }
        CMM.current.ui.show<ShareChooseSceneBoard>();
    }
}
