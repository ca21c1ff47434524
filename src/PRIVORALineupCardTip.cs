/*
 * Builds and refreshes the tooltip for one lineup card. Awake may run guide step 504 with a
 * pulsing effect, and it wires the buttons. loadData stores the card and rank flag, then fills
 * info, equipment slots and bonds. Refresh and updateData recompute the ability from the board's
 * formation and formationIndex_. Uninstall-all syncs with the server, updates club memory,
 * refreshes the board and reloads the tooltip. Closing may chain the guide steps 506 and 507.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Tooltip for one lineup card: info, rating, skills, equipped items and bonds. privoRaLineupBoard must
/// be set before loadData, Refresh or updateData run, since they read its lineup formation.
/// </summary>
public class PRIVORALineupCardTip : MonoBehaviour
{
    [SerializeField]
    protected Image cardBgImg_;
    [SerializeField]
    protected Image cardItemImg_;
    [SerializeField]
    protected Image composeBallerImage_;
    [SerializeField]
    protected Text ballerName_;
    [SerializeField]
    protected Image avatarImg_;
    [SerializeField]
    protected Image stepImg_;
    [SerializeField]
    protected Text abilityValue_;
    [SerializeField]
    protected Text position_;
    [SerializeField]
    protected Image FIFAAbility_;
    [SerializeField]
    protected Image countryImage_;
    [SerializeField]
    protected Image clubImage_;
    [SerializeField]
    protected Text countryText_;
    [SerializeField]
    protected Image starState_;
    [SerializeField]
    protected Sprite[] stateIcons_;
    [SerializeField]
    protected Text clubText_;
    [SerializeField]
    protected RectTransform skillItemContent_;
    [SerializeField]
    protected Button closeBtn_;
    /// <summary>
    /// Recreated on every setInfo call, and the previous instance is closed first.
    /// </summary>
    private PRIVORAAttributePolygonBoard privoRaAttributePolygonBoard_;
    [SerializeField]
    protected RectTransform attributeObj_;
    [SerializeField]
    private PRIVORALineupCardTipItem[] privoRaLineupCardTipItems;
    [SerializeField]
    private Button uninstallAllBtn;
    [SerializeField]
    protected Text skillTxt_;
    [SerializeField]
    protected RectTransform skillRectTrans;
    [SerializeField]
    protected Image stateBuffImage_;
    [SerializeField]
    protected GameObject fx_;
    [SerializeField]
    protected RectTransform fetterTransform;
    public PRIVORALineupBoard privoRaLineupBoard;
    private bool showEnemy;
    bool isSkill = true;
    private bool fetterOpen_;
    private PRIVORAFormation privoRaFormation_;
    private void Awake()
    {
        fx_.SetActive(false);
        // Until guide 504 is passed, this clears uiStay, shows guide steps 504 and 505, pulses fx_
        // and adds an effect under skillRectTrans.
        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(504))
        {
            UIDFCExtend.PRIVORARemoveAllChildren(CMM.current.uiStay.transform);
            CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 504, 505 });
            StartCoroutine(ScaleObject(fx_, 1f, 3, 1));
            CMM.current.ui.show<PRIVORALineupCardTipEffect>("Prefabs/Effect/Lineup/", skillRectTrans);
        }
        uninstallAllBtn.onClick.AddListener(uninstallAllClick);
        closeBtn_.onClick.AddListener(closeClick);
    }

    /// <summary>
    /// Each pass grows the scale from value past bigValue in steps of 0.05 per frame while alpha
    /// falls by 0.05, and passes repeat while count is at most 3. The call in Awake uses count 1,
    /// so it runs three passes of roughly 40 frames each, and alpha reaches zero after about 20
    /// frames. The object is hidden at the end.
    /// </summary>
    IEnumerator ScaleObject(GameObject myObject, float value = 1f, float bigValue = 3f, int count = 1)
    {
        // Waits half a second before the effect becomes visible.
        yield return new WaitForSeconds(0.5f);
        myObject.SetActive(true);
        Image image = myObject.GetComponent<Image>();
        float alpha = 1f;
        while (count <= 3)
        {
            while (value <= bigValue)
            {
                value += 0.05f;
                myObject.transform.localScale = new Vector3(value, value, value);
                alpha -= 0.05f;
                image.color = new Color(1, 1, 1, alpha);
                yield return new WaitForEndOfFrame();
            }
            value = 1f;
            alpha = 1f;
            count++;
        }
        myObject.SetActive(false);
        yield return new WaitForEndOfFrame(); ;
    }

    public void loadData(PRIVORACard card, int changePositionAbilityValue, bool fetterOpen, bool isRankLineup = false)
    {
        isRankLineup_ = isRankLineup;
        fetterOpen_ = fetterOpen;
        // Rank lineups hide the uninstall-all button.
        uninstallAllBtn.gameObject.SetActive(!isRankLineup_);
        isSkill = true;        
        privoRaCard_ = card;
        // changePositionAbilityValue is the raw ability, and setInfo multiplies it by 7 for
        // display.
        setInfo(card, changePositionAbilityValue);
        setArmorData(card);

        // Bonds are drawn only when fetterOpen is true; see UpdateCardFetter.
        UpdateCardFetter(card.fetters);      
    }

    public void Refresh()
    {
        // Needs an earlier loadData, since it reuses privoRaCard_.
        setInfo(privoRaCard_, privoRaCard_.getAbilityValueByFormation(privoRaLineupBoard.getLineupData().formation, formationIndex_));
        setArmorData(privoRaCard_);
    }

    /// <summary>
    /// Stays -1 until setFormationIndex is called; it is passed both to the ability lookup and to
    /// the polygon board.
    /// </summary>
    int formationIndex_ = -1;
    public void setFormationIndex(int formationIndex)
    {
        formationIndex_ = formationIndex;
    }

    private PRIVORACard privoRaCard_;

    public bool isRankLineup_;
    /// <summary>
    /// Formation used only for rank lineups, where the polygon board is not fed from
    /// privoRaLineupBoard.
    /// </summary>
    public void setFormation(PRIVORAFormation privoRaFormation)
    {
        privoRaFormation_ = privoRaFormation;
    }

    public void updateData(PRIVORACard card)
    {
        // The ability comes from the stored privoRaCard_, not from card. The reload keeps
        // fetterOpen_ but always passes isRankLineup as false.
        int abilityValue = privoRaCard_.getAbilityValueByFormation(privoRaLineupBoard.getLineupData().formation, formationIndex_);
        loadData(card, abilityValue, fetterOpen_, false);
    }

    void setInfo(PRIVORACard privoRaCard, int abilityValue)
    {        
        avatarImg_.sprite = CMM.current.ui.createSprite<PRIVORACardNew>(privoRaCard.resId);
        ballerName_.text = privoRaCard.name;
        stepImg_.gameObject.SetActive(false);

        // Closing the old board first stops polygon boards from stacking under attributeObj_.
        if (privoRaAttributePolygonBoard_ != null)
        {
            UIDFCExtend.PRIVORAClose(privoRaAttributePolygonBoard_.transform, true);
        }
        privoRaAttributePolygonBoard_ = CMM.current.ui.show<PRIVORAAttributePolygonBoard>("Prefabs/UI/Lineup/", attributeObj_.transform);        
        // Rank lineups use the formation set by setFormation; other lineups read it from
        // privoRaLineupBoard.
        if(isRankLineup_)
        {
            privoRaAttributePolygonBoard_.loadData(privoRaCard, privoRaFormation_, formationIndex_);
        }
        else
        {
            privoRaAttributePolygonBoard_.loadData(privoRaCard, privoRaLineupBoard.getLineupData().formation, formationIndex_);
        }



        // The second and third positions are added on new lines only when they are non-zero, so a
        // card with one position shows a single line.
        string p = DFCGM.current.PRIVORAPlayerClub.getCardPosChName(privoRaCard.footballerPosition1);
        if (privoRaCard.footballerPosition2 != 0)
        {
            p += "\n" + DFCGM.current.PRIVORAPlayerClub.getCardPosChName(privoRaCard.footballerPosition2);
        }
        if (privoRaCard.footballerPosition3 != 0)
        {
            p += "\n" + DFCGM.current.PRIVORAPlayerClub.getCardPosChName(privoRaCard.footballerPosition3);
        }
        position_.text = p;
        countryText_.text = PRIVORAEntityFactory.create<PRIVORACardCountry>(privoRaCard.countryId).country;
        countryImage_.sprite = CMM.current.ui.createSprite<PRIVORACardCountry>(privoRaCard.countryId);
        clubText_.text = "";
        // The displayed ability is seven times the value passed in; 12 shows as "84".
        abilityValue_.text = (abilityValue * 7).ToString();
        int FIFAAbility = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(privoRaCard, true);
        if (CMM.current.useSystemLanguage == SystemLanguage.English)
            FIFAAbility_.sprite = CMM.current.ui.createSprite<PRIVORANewDrawCardTextImageEn>(FIFAAbility);
        else
            FIFAAbility_.sprite = CMM.current.ui.createSprite<PRIVORANewDrawCardTextImage>(FIFAAbility);
        // One FIFA ability value selects three colour sprites: the background uses the value
        // itself, the item frame adds 100 and the state buff adds 200.
        cardBgImg_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(FIFAAbility);
        cardItemImg_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(FIFAAbility + 100);
        stateBuffImage_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(FIFAAbility + 200);
        composeBallerImage_.gameObject.SetActive(false);


        // State n shows stateIcons_[n - 1], and state 0 hides the icon.
        starState_.gameObject.SetActive(privoRaCard.state > 0);
        if (privoRaCard.state > 0)
        {
            starState_.sprite = stateIcons_[privoRaCard.state - 1];
        }
        // There is one skill item per child of skillItemContent_. Child i reads the field
        // "skillId" + (i + 1), so the first child reads skillId1, and the level is fixed at 10.
        int skillCount = skillItemContent_.childCount;
        for (int i = 0; i < skillCount; ++i)
        {
            PRIVORASkillItem privoRaSkillItem = skillItemContent_.GetChild(i).GetComponent<PRIVORASkillItem>();
            int index = i + 1;
            int skillId = privoRaCard.getValue<int>("skillId" + index);
            int level = 10;

            privoRaSkillItem.loadData(privoRaCard, skillId, level, index, false);
            privoRaSkillItem.loadMome(skillId);
        }
        // The label shows only the first skill's name.
        PRIVORACardSkill skillData = PRIVORAEntityFactory.create<PRIVORACardSkill>(privoRaCard.skillId1);
        skillTxt_.text = skillData.name;
    }

    /// <summary>
    /// Slots past coreGameItems.Length keep their earlier content; more items than
    /// privoRaLineupCardTipItems would index out of range.
    /// </summary>
    void setArmorData(PRIVORACard privoRaCard_)
    {
        if (privoRaCard_.coreGameItems != null)
        {
            for (int index = 0; index < privoRaCard_.coreGameItems.Length; index++)
            {
                privoRaLineupCardTipItems[index].loadData(privoRaCard_.coreGameItems[index]);
                privoRaLineupCardTipItems[index].loadPRIVORAData(privoRaLineupBoard, this, isRankLineup_);
            }
        }
        else
        {
            for (int index = 0; index < privoRaLineupCardTipItems.Length; index++)
            {
                privoRaLineupCardTipItems[index].loadNullData();
            }
        }


    }

    private void uninstallAllClick()
    {
        StartCoroutine(IEuninstall());
    }
    /// <summary>
    /// When toServer is true, a server error stops here with nothing changed locally.
    /// </summary>
    IEnumerator IEuninstall()
    {
        CMM.current.playSoundEffect("Audio/Qualify/off");
        if (DFCGM.current.PRIVORAPlayerClub.toServer())
        {
            PRIVORAUninstallAllArmorWrapper sync = new PRIVORAUninstallAllArmorWrapper();
            sync.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
            sync.cardId = privoRaCard_.id;
            yield return StartCoroutine(sync.sync());
            if (sync.hasServerError) { yield break; }
            sync.syncToMemory();
            sync = null;
        }
        // Scans the equipped armor for any with a bond before the local uninstall, so bonds are
        // refreshed only when a removed armor carried one.
        bool hasFetter = false;
        if (privoRaCard_.coreGameItems != null)
        {
            for (int j = 0; j < privoRaCard_.coreGameItems.Length; ++j)
            {
                PRIVORALineupItem item = privoRaCard_.coreGameItems[j];
                if (item.id > 0 && item.itemType == PRIVORAClassType.PRIVORACoreGameArmor)
                {
                    PRIVORACoreGameArmor armor = PRIVORAEntityFactory.create(item.itemType, item.itemId) as PRIVORACoreGameArmor;
                    if (armor != null && armor.fetterId > 0)
                    {
                        hasFetter = true;
                        break;
                    }
                }
            }
        }

        DFCGM.current.PRIVORAPlayerClub.uninstallAllArmor(privoRaCard_);
        if (hasFetter) privoRaLineupBoard.refreshFetter();

        // After the uninstall, the formation area, the item board and then this tooltip are
        // refreshed; updateData reloads from privoRaCard_.
        privoRaLineupBoard.tacticAndFormationArea.OnCardPositionChanged(7);
        privoRaLineupBoard.PRIVORALineupItemsBoard_.updateData(-99, false);
        updateData(privoRaCard_);
    }
    public void UpdateCardFetter(PRIVORACardFetter[] fetters)
    {
        // With bonds off, the bond area is left as it is and not even cleared.
        if(fetterOpen_==false)
        {
            return;
        }
        // Clearing before rebuilding keeps repeated calls from duplicating bond items; an empty or
        // null list leaves the area empty.
        UIDFCExtend.PRIVORARemoveAllChildren(fetterTransform);
        if(fetters==null || fetters.Length==0)
        {
            return;
        }
        for (int i = 0, Length = fetters.Length; i < Length; ++i)
        {
            CMM.current.ui.show<PRIVORALineUpFetterItem>("Prefabs/UI/Lineup/", fetterTransform)
                .LoadData(fetters[i], transform, new Vector2(0, 30),fetterOpen_, true);
        }
    }

    public void closeClick()
    {
        // Until guide 506 is passed, this shows it, and clicking it opens guide 507 and starts the
        // board timer; the tooltip closes either way.
        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(506))
        {
            UIDFCExtend.PRIVORARemoveAllChildren(CMM.current.uiStay.transform);
            var guide = CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/");
            guide.loadData(new int[] { 506 });
            guide.OnClick = () => {
                CMM.current.ui.show<PRIVORAGuideQualify_507>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
                privoRaLineupBoard.privoRaLineupBoardTop_.setStartTime();
            };
        }
        UIDFCExtend.PRIVORAClose(transform, true);
    }


}
