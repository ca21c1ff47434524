/*
 * Shows a read-only summary of one club's lineup: border and name, a total ability number,
 * animated card items placed by formation, fetter entries, and an item list handed to
 * PRIVORARankLineupItemsBoard. Both loadData overloads store the team data and cards, then run the
 * same chain: club header, card items and ability text, item board, hidden copy button, fetters.
 * The buttons wired in Start open tip boards that read teamData_, so they depend on a loadData
 * call having run first. setTowerBuffId fills buffArray_, which the arena overload passes into the
 * team data when sorting tower buffs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARankLineupBoard : PRIVORAMaskBehaviour {

    [SerializeField]
    protected Transform clubBorderTrans_;
    [SerializeField]
    protected RectTransform lineupArea_;
    [SerializeField]
    protected Text clubName_;
    [SerializeField]
    protected Text abilityText_;
    [SerializeField]
    protected Button girlBuffButton_;
    [SerializeField]
    protected Button coachBuffButton_;
    [SerializeField]
    protected Image girlBuffImage_;
    PRIVORATeamData teamData_;
    [SerializeField]
    protected Button tacticsButton_;
    [SerializeField]
    protected Button formationButton_;
    [SerializeField]
    protected Button matchAttrsButton_;
    [SerializeField]
    protected Button towerBuffButton_;
    [SerializeField]
    protected Button closeButton_;
    [SerializeField]
    protected Button copyButton_;

    [SerializeField]
    protected RectTransform fetterTransform;
	[SerializeField]
	protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;
    PRIVORAMatchType privoRaMatchType_;
    [SerializeField]
    protected PRIVORARankLineupItemsBoard privoRaRankLineupItemsBoard_;
    PRIVORACard[] dfccards_;
    void Start()
    {
        girlBuffButton_.onClick.AddListener(girlBuffButton_click);
        tacticsButton_.onClick.AddListener(tacticsButton_click);
        formationButton_.onClick.AddListener(formationButton_click);
        closeButton_.onClick.AddListener(closeClick);
        coachBuffButton_.onClick.AddListener(coachBuffButton_click);
        matchAttrsButton_.onClick.AddListener(matchAttrsButton_clock);
        towerBuffButton_.onClick.AddListener(towerBuffButton_click);
        copyButton_.onClick.AddListener(copyClick);

    }
    /// <summary>
    /// Builds a PRIVORATeamData from the arena club's match data, but the bond-open score and sign come
    /// from the local player's club, not the shown club.
    /// </summary>
    public void loadData(PRIVORAArenaClub arenaClub ,bool showStarCard = false)
    {
        privoRaArenaClub = arenaClub;
        PRIVORATeamData teamData = new PRIVORATeamData();
        PRIVORACommonAttribute matchClub = arenaClub.matchClub;
        teamData.name = matchClub.clubName;
        teamData.badgeId = matchClub.badgeId;
        teamData.jerseyId = matchClub.jerseyId;
        teamData.id = matchClub.clubId;
        teamData.borderId = matchClub.borderId;
        teamData.clothesState = matchClub.clothesState;
        teamData.secretaryClothId = matchClub.secretaryClothId;
        teamData.secretaryFashionClothId = matchClub.secretaryFashionClothId;
        teamData.formationBuff = matchClub.formationBuff;
        teamData.chiefCoach = matchClub.chiefCoach;
        teamData.assistantCoach = matchClub.assistantCoach;
        teamData.rentCoach = matchClub.rentCoach;
        teamData.lineup = arenaClub.matchLineup;
        teamData.qualifySocre = matchClub.qualifyScore;
        // The fetter-open fields are assigned before teamFetterOpen is read in the call below.
        teamData.fetterOpenQualifyScore = DFCGM.current.PRIVORAPlayerClub.fetterOpenQualifyScore;
        teamData.fetterOpenSign = DFCGM.current.PRIVORAPlayerClub.fetterOpenSign;
        if (matchClub.matchAttrs != null)
        {
            // This runs only when the club has match attributes; otherwise matchAttrs keeps
            // whatever a new PRIVORATeamData starts with, and UpdateFetter clears the fetter area
            // and returns early if that value is null.
            teamData.matchAttrs = DFCGM.current.getPracticeFetters(matchClub.matchAttrs, teamData.lineup.cardStartingIds, arenaClub.matchCards, teamData.teamFetterOpen);
        }
        teamData.societyBuffs = matchClub.societyBuffs;
        if (showStarCard)
        {
            teamData.starCards = DFCGM.current.PRIVORAPlayerClub.starCards;
        }
        // buffArray_ holds the last array given to setTowerBuffId, so that call has to come before
        // this overload for the buffs to be included.
        teamData.sortTowerBuffs(buffArray_);
        // Each card is tied to the new team data before the card items and the ability sum read
        // it.
        for (int i = 0; i < arenaClub.matchCards.Length; i++)
        {
            arenaClub.matchCards[i].setTeam(teamData);
        }
        teamData_ = teamData;

        dfccards_ = arenaClub.matchCards;
        loadClubData();

        loadHomeOrGuestData();
        loadUsePror(arenaClub.useCoreGamePror);
        copyButton_.gameObject.SetActive(false);
        UpdateFetter(teamData_.matchAttrs);
    }
    /// <summary>
    /// Overload for callers that already hold team data; privoRaArenaClub is not set here, so the copy
    /// challenge keeps whatever club was last loaded through the other overload.
    /// </summary>
    public void loadData(PRIVORATeamData teamData, PRIVORACard[] privoRaCards,
        PRIVORALineupItem[] privoRaLineupItems = null, PRIVORAMatchType matchType = PRIVORAMatchType.None)
    {
        teamData_ = teamData;
        dfccards_ = privoRaCards;

        loadClubData(matchType);

        loadHomeOrGuestData();
        loadUsePror(privoRaLineupItems);
        copyButton_.gameObject.SetActive(false);
        UpdateFetter(teamData_.matchAttrs);
    }
    /// <summary>
    /// matchType is used only by loadBorder, and the arena overload leaves it at None. The
    /// match-attributes button appears when either the core-game result check on matchAttrs or the
    /// society-buff check returns true.
    /// </summary>
    private void loadClubData(PRIVORAMatchType matchType = PRIVORAMatchType.None)
    {
        DFCGM.current.PRIVORAPlayerClub.loadBorder(teamData_.id, teamData_.borderId, teamData_.badgeId, clubBorderTrans_, matchType,true);
        clubName_.text = teamData_.name;
        if (oneOnOneRankInfo_ != null)
        {
            oneOnOneRankInfo_.LoadRankData(teamData_.id);
        }
        matchAttrsButton_.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.isUseCoreGameResyktLose(teamData_.matchAttrs) || DFCGM.current.PRIVORAPlayerClub.haveSocietyBuff(teamData_.societyBuffs));
    }

    private void loadHomeOrGuestData()
    {
        loadAbilityText_();
        // One prefab is created here and reused for every card item below.
        GameObject pref = CMM.current.ui.createPrefab<PRIVORARankCardItem>();
        // Old card items are cleared first so that the lookup in reloadWhenFormationChange counts
        // only the ones created from dfccards_.
        lineupArea_.CCRemoveAllChildrenImmediate();
        for (int i = 0; i < dfccards_.Length; i++)
        {
            PRIVORACard card = dfccards_[i];
            CMM.current.ui.show<PRIVORARankCardItem>("Prefabs/UI/Lineup/", lineupArea_, pref).loadData(card, teamData_);
        }
        reloadWhenFormationChange();
    }
    void reloadWhenFormationChange()
    {
        // This searches the whole board, not just lineupArea_, so any other PRIVORARankCardItem under
        // this transform would also be placed.
        PRIVORARankCardItem[] cards = transform.GetComponentsInChildren<PRIVORARankCardItem>();
        PRIVORAFormation formation = PRIVORAEntityFactory.create<PRIVORAFormation>(teamData_.lineup.formationId);
        for (int i = 0; i < cards.Length; i++)
        {
            // Card i takes formation slot i, so the formation must list at least as many positions
            // as there are card items found.
            PRIVORAFormationPosInfo pos = formation.lineupPositions[i];
            PRIVORARankCardItem card = cards[i];
            // Slot positions are shifted 60 units upward; card 0 instead goes to the fixed point
            // (286, 200).
            Vector2 positinon = Vector2.up * 60 + pos.toLineupUIPosition(lineupArea_.rect);
            if (i == 0)
            {
                positinon = new Vector2(286, 200);
            }
            // Each card first eases to the origin over 0.2 s, then to its slot over 0.3 s.
            card.transform.runAction(new CCSequence(
               new CCEaseExponentialOut(new CCMoveTo(Vector3.zero,.2f)),
               new CCEaseExponentialOut(new CCMoveTo(positinon, .3f))));
        }
    }

    void girlBuffButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.showPRIVORAScale<PRIVORALineUpSecretaryTip>("Prefabs/UI/Lineup/", transform).loadData(teamData_.secretaryClothId, teamData_.secretaryFashionClothId);
    }
    void coachBuffButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.showPRIVORAScale<PRIVORALineUpCoachTip>("Prefabs/UI/Lineup/", transform).LoadData(teamData_);
    }
    void tacticsButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.showPRIVORAScale<PRIVORATacticsfTip>("Prefabs/UI/Lineup/", transform).loadData(teamData_.lineup.newTacticsAttackId, teamData_.lineup.newTacticsDefendId);
    }
    void formationButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        PRIVORAFormation formation = PRIVORAEntityFactory.create<PRIVORAFormation>(teamData_.lineup.formationId);
        // The tip board opens only when the buff exists and isEffective; otherwise a localized
        // message shows for 1.5 seconds.
        if (teamData_.formationBuff != null && teamData_.formationBuff.isEffective)
        {
            CMM.current.ui.show<PRIVORAFormationTipBorad>("Prefabs/UI/Lineup/", transform).loadData(formation, teamData_.formationBuff, 0);
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("该阵容没有阵型加成。"), 1.5f);
        }
    }
    void closeClick()
    {
        UIDFCExtend.PRIVORAClose(transform, true);
    }
    public void loadAbilityText_()
    {
        abilityText_.text = getLineupCardsAbillity(dfccards_).ToString();
    }
    public void loadUsePror(PRIVORALineupItem[] lineupItems)
    {
        privoRaRankLineupItemsBoard_.loadData(lineupItems);
    }
    /// <summary>
    /// Each card's value is taken for its index in the lineup formation, then the values are summed
    /// and multiplied by 7; two cards worth 10 and 20 give (10 + 20) * 7 = 210.
    /// </summary>
    int getLineupCardsAbillity(PRIVORACard[] cards)
    {
        return cards.Select((a, i) => { return a.getAbilityValueByFormation(teamData_.lineup.formation, i); }).Sum() * 7;
    }
    public void UpdateFetter(PRIVORARandomAttrs privoRaRandomAttrs)
    {
        // Children are removed first, so empty or missing fetter data leaves the area blank
        // instead of showing the previous team's entries.
        UIDFCExtend.PRIVORARemoveAllChildren(fetterTransform);
        if (privoRaRandomAttrs == null || privoRaRandomAttrs.realFetterIds == null || privoRaRandomAttrs.realFetterIds.Length == 0)
        {
            return;
        }
        // The longest fetters come first; the second empty check covers data whose id list is
        // non-empty but yields no complete fetters.
        var fetters = privoRaRandomAttrs.GetCompleteServerCardFetters().OrderByDescending(a => a.fetterLength).ToArray();
        if (fetters.Length == 0)
        {
            return;
        }
        for (int i = 0, j = fetters.Length; i < j; i++)
        {
            CMM.current.ui.show<PRIVORALineUpFetterItem>("Prefabs/UI/Lineup/", fetterTransform).LoadData(fetters[i], transform, teamData_.teamFetterOpen, false);
        }
    }
    void matchAttrsButton_clock()
    {
        CMM.current.ui.showPRIVORAScale<PRIVORAMatchAttrsBorad>("Prefabs/UI/Lineup/", transform).loadData(teamData_.matchAttrs, teamData_.societyBuffs);
    }
    int[] buffArray_;
    /// <summary>
    /// This also shows the tower-buff button; the array is read when that button is clicked and by
    /// the next arena loadData.
    /// </summary>
    public void setTowerBuffId(int[] buffArray)
    {
        buffArray_ = buffArray;
        towerBuffButton_.gameObject.SetActive(true);
    }
    void towerBuffButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORATowerBuffBoard>("Prefabs/UI/Hotspot/Tower/").LoadData(DFCI.DFClocalize("胜利加成"),buffArray_, 0);
    }
    public void SetCopyActive()
    {
    }
    void copyClick()
    {
        // On confirm, the local player's lineup is reloaded and put into practice mode, then the
        // lineup board opens in custom mode against privoRaArenaClub.
        CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", DFCI.DFClocalize("是否前往自定义中挑战当前阵容?"), "").OnConfirm = () =>
        {
            DFCGM.current.PRIVORAPlayerClub.SetRentCoach();
            DFCGM.current.PRIVORAPlayerClub.loadLineupData();
            DFCGM.current.PRIVORAPlayerClub.loadSelfLineupData(true);
            DFCGM.current.PRIVORAPlayerClub.matchType = PRIVORAGameMatchType.Practice;
            PRIVORALineupBoard lineupBoard = CMM.current.ui.show<PRIVORALineupBoard>("Prefabs/UI/Lineup/");
            lineupBoard.loadData(DFCGM.current.PRIVORAPlayerClub.lineup, DFCGM.current.PRIVORAPlayerClub.cards, PRIVORALineupMatchType.Practice);
            lineupBoard.setCustom(true,privoRaArenaClub);
        };
    }

    PRIVORAArenaClub privoRaArenaClub;
}
