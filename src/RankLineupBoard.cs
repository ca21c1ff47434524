/*
 * Shows one ranked club's lineup board. loadData stores the club, then loadClubData fills the
 * header, the border, the buff icons and the GM.current.playerClub match fields. After that,
 * loadHomeOrGuestData builds one RankCardItem per card of the home or guest lineup, and
 * reloadWhenFormationChange animates the items into the formation's slots. isHome_ and clubData_
 * are shared by the handlers, so the tactics, formation and captain tips report the lineup of the
 * tab last chosen. Most handlers read clubData_, so they assume loadData has already run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RankLineupBoard : CCMaskBehaviour
{
    /// <summary>
    /// 相关俱乐部信息-俱乐部边缘
    /// </summary>
    [SerializeField]
    protected Transform clubBorderTrans_;
    /// <summary>
    /// 相关俱乐部信息-俱乐部边缘
    /// </summary>
    [SerializeField]
    protected GameObject clubBorder_;
    [SerializeField]
    protected RectTransform lineupArea_;
    [SerializeField]
    protected Image extraBorder_;
    /// <summary>
    /// 相关俱乐部信息-俱乐部名
    /// </summary>
    [SerializeField]
    protected Text clubName_;
    /// <summary>
    /// 相关俱乐部信息-俱乐部ID
    /// </summary>
    [SerializeField]
    protected Text clubId_;
    [SerializeField]
    protected Button button_;

    /// <summary>
    /// 阵容强度
    /// </summary>
    [SerializeField]
    protected Text abilityText_;
    [SerializeField]
    protected Button girlBuffButton_;
    [SerializeField]
    protected Button captainBuffButton_;
    [SerializeField]
    protected Button[] rentCardSkillButtons_;
    [SerializeField]
    protected Button guildBuffButton_;
    [SerializeField]
    protected Image guildBuffImage_;
    [SerializeField]
    protected Image girlBuffImage_;
    [SerializeField]
    protected Image captainBuffImage_;
    [SerializeField]
    protected Image ClubImage_;
    /// <summary>
    /// Sprite for the captain icon and for each rent slot when there is no skill to show; both uses
    /// skip the assignment while it is null.
    /// </summary>
    public Sprite captainNoBuffImage_;
    [SerializeField]
    protected Image[] rentBuffImages_;
    [SerializeField]
    protected Image RentClubImage_;
    [SerializeField]
    protected Button homeButton_;
    [SerializeField]
    GameObject homeSelect_;
    [SerializeField]
    GameObject homeUnselect_;
    [SerializeField]
    GameObject guestSelect_;
    [SerializeField]
    GameObject guestUnselect_;
    [SerializeField]
    protected Button guestButton_;

    /// <summary>
    /// Rented cards whose captain skills fill rentBuffImages_ slot by slot; loadClubData replaces
    /// the array only when the club sends a non-empty lend list.
    /// </summary>
    public Card[] rentCards;
    void Start()
    {
        // The board opens on the home tab; loadData sets the same flag again on every load.
        isHome_ = true;
        button_.onClick.AddListener(button_click);
        girlBuffButton_.onClick.AddListener(girlBuffButton_click);
        captainBuffButton_.onClick.AddListener(captainBuffButton_click);
        homeButton_.onClick.AddListener(homeButton_click);
        guestButton_.onClick.AddListener(guestButton_click);
        guildBuffButton_.onClick.AddListener(guildBuffButton_click);
        tacticsButton_.onClick.AddListener(tacticsButton_click);
        formationButton_.onClick.AddListener(formationButton_click);
        for (int i = 0, max = rentCardSkillButtons_.Length; i < max; i++)
        {
            // Copying i gives each listener its own value; capturing i itself would make every
            // button pass the final loop value, which equals the array length.
            var index = i;
            rentCardSkillButtons_[i].onClick.AddListener(() => {
                rentCardSkillButton_click(index);
            });
        }
    }
    /// <summary>
    /// Set only by loadData and read by most methods below.
    /// </summary>
    private ArenaClub clubData_ ;

    [SerializeField]
    protected Button tacticsButton_;
    [SerializeField]
    protected Button formationButton_;
    [SerializeField]
    protected LineUpLotsBuff lineUpLotsBuff_;
    /// <summary>
    /// Runs once per loadData, before loadHomeOrGuestData, and covers everything that does not
    /// depend on the home/guest tab.
    /// </summary>
    private void loadClubData()
    {
        // A null or empty lend list leaves rentCards as it was, so an earlier array stays in use.
        if (clubData_.commonAttribute.tmpLendCardIdInfos != null && clubData_.commonAttribute.tmpLendCardIdInfos.Length > 0)
        {
            rentCards = clubData_.commonAttribute.tmpLendCardIdInfos;
        }

        GM.current.playerClub.gameTotalCardList = clubData_.tmpTotalCardList;
        GM.current.playerClub.gameLendCardIds = rentCards;

        GM.current.playerClub.gameSecretaryClothId = clubData_.commonAttribute.secretaryClothId;
        GM.current.playerClub.gameSecretaryFashionClothId = clubData_.commonAttribute.secretaryFashionClothId;

        GM.current.playerClub.gameLotBuffInfo = clubData_.commonAttribute.lotsBuff;

        // The border prefab path is Prefabs/Border/ followed by the id GetBorderId returns for
        // this club; SetParent with false keeps the instance's local layout under
        // clubBorderTrans_.
        var originalSource = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(clubData_.borderId, clubData_.id));
        clubBorder_ = GameObject.Instantiate(originalSource);
        clubBorder_.transform.SetParent(clubBorderTrans_.transform, false);
        var borderAvter = clubBorder_.GetComponent<BorderAvter>();
        
        borderAvter.load(clubData_.badgeId, MatchType.None, true);
        borderAvter.loadWorldRank(clubData_.id, -99);
        clubName_.text = clubData_.clubName;
        clubId_.text = clubData_.id.ToString();
        // With notShowSecretary_ set, every buff control is hidden and no buff sprite is loaded;
        // loadHomeOrGuestData also stops before the captain icon in that case.
        if (notShowSecretary_)
        {
            girlBuffButton_.gameObject.SetActive(false);
            captainBuffButton_.gameObject.SetActive(false);
            for (int i = 0, imax = rentCardSkillButtons_.Length; i < imax; i++)
            {
                rentCardSkillButtons_[i].gameObject.SetActive(false);
            }

            guildBuffButton_.gameObject.SetActive(false);
            lineUpLotsBuff_.gameObject.SetActive(false);
        }
        else
        {
            //经纪人
            if (GM.current.playerClub.CanLoadAssistantJerseyModelById(clubData_.commonAttribute.secretaryClothId, clubData_.commonAttribute.secretaryFashionClothId))
            {
                var equip = GM.current.playerClub.GetWearAssistantJerseyById(clubData_.commonAttribute.secretaryClothId, clubData_.commonAttribute.secretaryFashionClothId, clubData_.commonAttribute.clothesState);
                // A null equip leaves the girl buff sprite as it was.
                if (equip != null)
                {
                    // The fashion sprite needs both a positive fashion cloth id and clothesState
                    // 1; for example, fashion id 0 with state 1 still takes the plain jersey
                    // sprite.
                    if(clubData_.commonAttribute.secretaryFashionClothId > 0 && clubData_.commonAttribute.clothesState == 1)//Fashion状态
                    {
                        girlBuffImage_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion>(equip.badgeId);
                    }
                    else
                    {
                        girlBuffImage_.sprite = CMM.current.ui.createSprite<AssistantJersey>(equip.badgeId);
                    }
                }
            }

            if (rentBuffImages_ != null)
            {
                // Slot i reads rentCards[i]. Slots past the end of rentCards, or whose card has
                // captainSkill 0, get captainNoBuffImage_ when it is set and otherwise keep their
                // sprite.
                for (int i = 0, max = rentBuffImages_.Length; i < max; i++)
                {
                    if (rentCards != null && i < rentCards.Length && rentCards[i].captainSkill != 0)
                    {
                        var card = rentCards[i];
                        var captainSkill = CCEntityFactory.create<CaptainSkill>(card.captainSkill);
                        // The skill type picks the icon: type 1 reuses RentClubImage_'s current
                        // sprite, type 2 uses the CardCountry of resId, and types 3 and 4 use the
                        // card's compose image. Any other type leaves the slot unchanged.
                        if (captainSkill.type == 1)
                        {
                            rentBuffImages_[i].sprite = RentClubImage_.sprite;
                        }
                        else if (captainSkill.type == 2)
                        {
                            var cardCountry = CCEntityFactory.create<CardCountry>(captainSkill.resId);
                            rentBuffImages_[i].sprite = CMM.current.ui.createSprite(ClassType.CardCountry, cardCountry.resId);
                        }
                        else if (captainSkill.type == 3)
                        {
                            rentBuffImages_[i].sprite = CMM.current.ui.createSprite<ComposeImage>(card.composeId);
                        }
                        else if (captainSkill.type == 4)
                        {
                            // Type 4 looks up the compose id plus 1000; for example, composeId 25
                            // loads image 1025.
                            rentBuffImages_[i].sprite = CMM.current.ui.createSprite<ComposeImage>(card.composeId + 1000);
                        }
                    }
                    else
                    {
                        if (captainNoBuffImage_ != null)
                        {
                            rentBuffImages_[i].sprite = captainNoBuffImage_;
                        }
                    }
                }
            }

            // A guildSecretaryClothId of -99 hides the guild buff button; any other value is
            // looked up as an AssistantJersey to get its badge sprite.
            if (clubData_.guildSecretaryClothId != -99)
            {
                var secretaryJersey = CCEntityFactory.create<AssistantJersey>(clubData_.guildSecretaryClothId);
                guildBuffImage_.sprite = CMM.current.ui.createSprite<AssistantJersey>(secretaryJersey.badgeId);
            }
            else
            {
                guildBuffButton_.gameObject.SetActive(false);
            }

            lineUpLotsBuff_.Load(OpenLineUpType.Rank);
        }
    }
    /// <summary>
    /// Set on each loadData and passed to every RankCardItem through NotShowSecretary.
    /// </summary>
    private bool notShowSecretary_;
    /// <summary>
    /// Cards of the lineup on the current tab; replaced on each tab switch and searched by
    /// captainBuffButton_click.
    /// </summary>
    private Card[] cards_;
    private bool isHome_;
    /// <summary>
    /// Rebuilds the card area for the tab chosen by isHome_. It sets the captain id and strength,
    /// recreates the card items, moves them into formation, and then sets the captain icon.
    /// </summary>
    private void loadHomeOrGuestData()
    {
        if(isHome_)
        {
            GM.current.playerClub.gameCaptainCardId = clubData_.lineup.captainCardId;
            abilityText_.text = clubData_.lineup.strength.ToString();
            cards_ = clubData_.lineupCards;
        }
        else
        {
            GM.current.playerClub.gameCaptainCardId = clubData_.lineupGuest.captainCardId;
            abilityText_.text = clubData_.lineupGuest.strength.ToString();
            cards_ = clubData_.lineupGuestCards;
        }
        // The prefab is fetched once and reused for every card item.
        var prefab = CMM.current.ui.createPrefab<RankCardItem>();
        // Old items go first, because reloadWhenFormationChange collects every RankCardItem under
        // the board and pairs them with formation slots by index; leftover items would take slots
        // too.
        UIExtend.CCRemoveAllChildrenImmediate(lineupArea_);
        for (int j = 0; j < cards_.Length; j++)
        {
            var card = cards_[j];
            var go = CMM.current.ui.show<RankCardItem>(lineupArea_, prefab);
            go.NotShowSecretary(notShowSecretary_);
            go.loadData(card, clubData_,isHome_);
        }

        // Must run after all items exist, since it only positions the items it finds when called.
        reloadWhenFormationChange();

        if (notShowSecretary_)
        {
            return;
        }

        //加成赋值
        var captainCard = cards_.FirstOrDefault(a => a.id == (isHome_ ? clubData_.lineup.captainCardId : clubData_.lineupGuest.captainCardId));
        // FirstOrDefault returns null when no card in cards_ has the shown lineup's captainCardId;
        // that case is treated as having no captain boost.
        if (captainCard != null && captainCard.captainSkill != 0)
        {
            // The skill type picks the captain icon: type 1 reuses ClubImage_'s current sprite,
            // type 2 uses the CardCountry sprite of resId, and types 3 and 4 use the captain
            // card's compose image. Another type leaves the icon unchanged.
            var captainSkill = CCEntityFactory.create<CaptainSkill>(captainCard.captainSkill);
            //1. 世界冠军俱乐部球衣
            if (captainSkill.type == 1)
            {
                captainBuffImage_.sprite = ClubImage_.sprite;
                return;
            }
            //2. 喜欢国家加成
            if (captainSkill.type == 2)
            {
                var cardCountry = CCEntityFactory.create<CardCountry>(captainSkill.resId);
                captainBuffImage_.sprite = CMM.current.ui.createSprite(ClassType.CardCountry, cardCountry.resId);
                return;
            }
            //3. 永久卡 UP 卡预览
            if (captainSkill.type == 3)
            {
                captainBuffImage_.sprite = CMM.current.ui.createSprite<ComposeImage>(captainCard.composeId);
                return;
            }
            //4. 限定卡 UP 卡预览
            if (captainSkill.type == 4)
            {
                captainBuffImage_.sprite = CMM.current.ui.createSprite<ComposeImage>(captainCard.composeId);
                return;
            }
        }
        else
        {
            // A missing captain, or one with captainSkill 0, shows captainNoBuffImage_ when both
            // images are set.
            if (captainNoBuffImage_ != null && captainBuffImage_ != null)
            {
                captainBuffImage_.sprite = captainNoBuffImage_;
            }
        }
    }
    /// <summary>
    /// Always reopens on the home tab, whatever tab was shown before.
    /// </summary>
    public void loadData(ArenaClub clubData, Card[] cards,bool notShowSecretary = false)
    {
        clubData_ = clubData;
        notShowSecretary_ = notShowSecretary;
        loadClubData();
        isHome_ = true;
        loadHomeOrGuestData();
    }
    


    /// <summary>
    /// 阵形修改之后，重新刷新一下位置。
    /// </summary>
    void reloadWhenFormationChange()
    {
        // Items come in hierarchy order from the whole board, and item i goes to
        // formation.positions[i], so the formation needs at least as many positions as there are
        // items.
        RankCardItem[] list = transform.GetComponentsInChildren<RankCardItem>();
        int formationId;
        if(isHome_)
        {
            formationId = clubData_.lineup.formationId;
        }
        else
        {
            formationId = clubData_.lineupGuest.formationId;
        }
        var formation = CCEntityFactory.create<Formation>(formationId);

        for (int i = 0; i < list.Length; i++)
        {
            var info = formation.positions[i];
            var target = list[i];
            // The target is the slot's UI position in lineupArea_ raised by 60 units; for example,
            // a slot mapped to (100, -40) ends at (100, 20).
            var position = Vector2.up * 60 + info.toUIPosition (lineupArea_.rect);
            // Each item first slides to local zero over 0.2 seconds and then out to its slot over
            // 0.3 seconds.
            target.transform.runAction(new CCSequence (new CCEaseExponentialOut(new CCMoveTo(Vector3.zero, 0.2f)),new CCEaseExponentialOut(new CCMoveTo(position, 0.3f))));
        }
    }

    /// <summary>
    /// Pressing the tab already shown only shows a message; otherwise the highlight objects swap
    /// and the home lineup is rebuilt.
    /// </summary>
    void homeButton_click()
    {
        if (isHome_)
        {
            CMM.current.ui.showSingletonMessage(l.localize("当前界面是主场阵容界面!"), 1.5f);
        }
        else
        {
            homeSelect_.SetActive(true);
            homeUnselect_.SetActive(false);
            guestSelect_.SetActive(false);
            guestUnselect_.SetActive(true);

            isHome_ = true;
            loadHomeOrGuestData();
        }
    }

    /// <summary>
    /// Mirror of homeButton_click for the guest lineup.
    /// </summary>
    void guestButton_click()
    {
        if (isHome_)
        {
            homeSelect_.SetActive(false);
            homeUnselect_.SetActive(true);
            guestSelect_.SetActive(true);
            guestUnselect_.SetActive(false);

            isHome_ = false;
            loadHomeOrGuestData();
        }
        else
        {
            CMM.current.ui.showSingletonMessage(l.localize("当前界面是客场阵容界面!"), 1.5f);
        }
    }

    void button_click()
    {

    }

    void girlBuffButton_click()
    {
        
        // Uses the club's cloth and fashion cloth ids, whatever the current tab.
        CMM.current.ui.show<LineUpSecretaryTip>().loadData(clubData_.commonAttribute.secretaryClothId, clubData_.commonAttribute.secretaryFashionClothId);
    }

    void guildBuffButton_click()
    {
        // The button is hidden when guildSecretaryClothId is -99, so this only runs with a real
        // id.
        CMM.current.ui.show<CommonTip>().loadData(ClassType.SecretaryCloth, clubData_.guildSecretaryClothId);
    }

    void tacticsButton_click()
    {
        // Passes the attack and defend tactic ids of the lineup on the current tab.
        var borad = CMM.current.ui.show<TacticsfTip>();
        if (isHome_)
        {
            borad.loadData(clubData_.lineup.newTacticsAttackId, clubData_.lineup.newTacticsDefendId);
        }
        else
        {
            borad.loadData(clubData_.lineupGuest.newTacticsAttackId, clubData_.lineupGuest.newTacticsDefendId);
        }
    }

    /// <summary>
    /// The tip opens only when the shown lineup has a formation buff marked effective, and it shows
    /// the buffed name and property memo. A null or ineffective buff ends in the no-buff message.
    /// </summary>
    void formationButton_click()
    {
        Formation formation;
        if (isHome_)
        {
            formation = CCEntityFactory.create<Formation>(clubData_.lineup.formationId);
            if (clubData_.lineup.tmpFormationBuff != null && clubData_.lineup.tmpFormationBuff.isEffective)
            {
                CMM.current.ui.show<FormationTipBorad>().setText(formation.buffedName, formation.propertyMemo);
                return;
            }
        }
        else
        {
            var guestFormation = CCEntityFactory.create<Formation>(clubData_.lineupGuest.formationId);
            if (clubData_.lineupGuest.tmpFormationBuff != null && clubData_.lineupGuest.tmpFormationBuff.isEffective)
            {
                CMM.current.ui.show<FormationTipBorad>().setText(guestFormation.buffedName, guestFormation.propertyMemo);
                return;
            }

        }

        CMM.current.ui.showSingletonMessage(l.localize("该阵容没有阵型加成。"), 1.5f);
    }

    void captainBuffButton_click()
    {
        // Same lookup as the captain boost: it looks in cards_ for the shown lineup's
        // captainCardId, and it reads cards_ as last filled, so it follows the
        // home/guest tab.
        var captainCard = cards_.FirstOrDefault(a => a.id == (isHome_ ? clubData_.lineup.captainCardId : clubData_.lineupGuest.captainCardId));
        if (captainCard != null && captainCard.captainSkill != 0)
        {
            CMM.current.ui.show<CommonTip>().loadData("队长技", captainCard.captainSkill, captainCard, false);
        }
        else
        {
            CMM.current.ui.showSingletonMessage(l.localize("该阵容没有队长技。"), 1.5f);
        }
    }
    
    void rentCardSkillButton_click(int index)
    {
        // With no rentCards, or an index past its end, CommonTip gets only the title. Otherwise it
        // gets the card's captain skill and the card with the last flag true, while
        // captainBuffButton_click passes false.
        if (rentCards == null || rentCards.Length <= index)
        {
            CMM.current.ui.show<CommonTip>().loadData("外援技");
        }
        else
        {
            CMM.current.ui.show<CommonTip>().loadData("外援技", rentCards[index].captainSkill, rentCards[index],true);

        }
    }

}
