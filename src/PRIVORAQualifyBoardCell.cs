/*
 * Shows one selectable starting lineup on a lineup board and makes it the club's active lineup
 * when it is picked. loadData must run before either button is clicked, because it stores the
 * lineup info and the owning board that the click handlers read. A select click checks the club
 * level and the match state. It then starts one of three coroutines, which send the choice to the
 * server, record it on the shared player club and ask the board to reload its item info. Both
 * buttons share the isBtnClcik flag, so presses are ignored while a request or the detail panel
 * setup is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAQualifyBoardCell : MonoBehaviour
{
    /// <summary>
    /// Shown together with myImage_ only when SetBgImg is passed this cell's lineup id.
    /// </summary>
    [SerializeField]
    protected Image selectAvatar_;

    [SerializeField]
    protected Button selectButton_;

    [SerializeField]
    protected Button itemButton_;
   
    [SerializeField]
    protected Image bgImage_;

    [SerializeField]
    protected Image lockImage_;

    [SerializeField]
    protected GameObject team_;

    [SerializeField]
    protected Image myImage_;

    [SerializeField]
    protected Image teammateImage_;

    [SerializeField]
    protected Text memo_;

    [SerializeField]
    protected Text name_;

    /// <summary>
    /// Owning board: its lineup type picks the sprite and text keys and the save path, and it is
    /// told to reload after a successful save.
    /// </summary>
    private IDFCLineUp board_;
    /// <summary>
    /// Lineup id taken from the info given to loadData, compared against the club's selected ids.
    /// </summary>
    private int index_ = 0;
    /// <summary>
    /// Key for the rule memo lookup, derived from index_ and the board type.
    /// </summary>
    private int indexWord_ = 0;
    private PRIVORALienupInfo privoRaLienupInfo_;

    /// <summary>
    /// Set while a save coroutine or itemClick is running; both click handlers return early while
    /// it is true.
    /// </summary>
    private bool isBtnClcik = false;
    
    void Start()
    {
        // Listeners are added once here, so loadData can be called again for a cell without
        // stacking handlers.
        selectButton_.onClick.AddListener(selectClick);
        itemButton_.onClick.AddListener(itemClick);
    }

    public void loadData(PRIVORALienupInfo privoRaLienupInfo, IDFCLineUp board)
    {
        privoRaLienupInfo_ = privoRaLienupInfo;
        index_ = privoRaLienupInfo.lineup.id;
        
        // Friendly boards shift both keys by 10: lineup id 3 gives sprite key 13 and text key
        // 2013, while other board types give 3 and 2003.
        if (board.getLineUpType() == PRIVORALineUpType.Friendly)
        {
            bgImage_.sprite = CMM.current.ui.createSprite<PRIVORALineupStart>(index_ + 10);
            indexWord_ = index_ + 2010; //好友
        } else
        {
            bgImage_.sprite = CMM.current.ui.createSprite<PRIVORALineupStart>(index_);
            indexWord_ = index_ + 2000;
        }

        board_ = board;

        // The lock image stays hidden; a locked lineup is instead tinted black when the club level
        // is below openLevel (level 5 with openLevel 8 gives black, level 8 gives white).
        lockImage_.gameObject.SetActive(false);
        //从这里开启了等级控制

        bgImage_.color = DFCGM.current.PRIVORAPlayerClub.level < privoRaLienupInfo.openLevel ? Color.black : Color.white; 
        selectButton_.image.color = DFCGM.current.PRIVORAPlayerClub.level < privoRaLienupInfo.openLevel ? Color.black : Color.white;
        //阵容列表的顶部
        teammateImage_.gameObject.SetActive(false);
        // The player's own badge goes through its logo entry, and resType is cast to the class
        // type that the sprite factory takes.
        PRIVORAClubTeamLogo clubLogo = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(DFCGM.current.PRIVORAPlayerClub.badgeId);
        myImage_.sprite = CMM.current.ui.createSprite((PRIVORAClassType)clubLogo.resType, clubLogo.resId);

        // Name and memo use indexWord_, so they follow the same Friendly offset as the background.
        PRIVORARuleMemo ruleMemo = PRIVORAEntityFactory.create<PRIVORARuleMemo>(indexWord_);
        memo_.text = ruleMemo.memo;
        name_.text = ruleMemo.name;
    }

    /// <summary>
    /// Turns on the team marker and shows the teammate badge only on the cell whose lineup id
    /// equals index, taking the sprite from badgeId's logo entry.
    /// </summary>
    public void setTeamMateImage(int index, int badgeId)
    {
        team_.gameObject.SetActive(true);
        teammateImage_.gameObject.SetActive(index_ == index);
        if (index == index && index != 0)
        {
            PRIVORAClubTeamLogo clubLogo = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(badgeId);
            teammateImage_.sprite = CMM.current.ui.createSprite((PRIVORAClassType)clubLogo.resType, clubLogo.resId);
        }
    }

    /// <summary>
    /// Marks the current pick: the highlight and the player's badge are visible only on the cell
    /// whose lineup id equals index and are hidden on every other cell.
    /// </summary>
    public void SetBgImg(int index)
    {
        selectAvatar_.gameObject.SetActive(index_ == index);
        myImage_.gameObject.SetActive(index_ == index);
    }

    private void selectClick()
    {   
        // The level check runs before the sound and the busy flag, so a locked lineup only shows
        // the required-level message.
        if(DFCGM.current.PRIVORAPlayerClub.level < privoRaLienupInfo_.openLevel)
        {
            string message = string.Format(DFCI.DFClocalize("{0}级开放阵容"), privoRaLienupInfo_.openLevel);   
            CMM.current.ui.showSingletonMessage(message, 1.5f);
            return;
        }

        CMM.current.playSoundEffect("Audio/hitButton");

        if (isBtnClcik)
        {
            return;
        }

        // Double-row types compare against chooseDoubleRowLineupId and all other types against
        // selectIndex, so picking the lineup already in use does nothing.
        PRIVORALineUpType lineupType = board_.getLineUpType();
        if (lineupType == PRIVORALineUpType.DoubleRow 
            || lineupType == PRIVORALineUpType.CupDoubleRowNormal 
            || lineupType == PRIVORALineUpType.CupDoubleRowMatch)
        {
            if (DFCGM.current.PRIVORAPlayerClub.chooseDoubleRowLineupId == index_)
            {
                return;
            }
        }
        else if (DFCGM.current.PRIVORAPlayerClub.selectIndex == index_)
        {
            return;
        }

        // City and one-on-one types refuse a change once the club has entered that match; cup
        // normal types pass a fixed match type, society and cup match types use the waiting match
        // type, and unlisted types do nothing.
        switch (lineupType)
        {
            case PRIVORALineUpType.Qualify:
            case PRIVORALineUpType.Friendly:
            case PRIVORALineUpType.DoubleRow:
                StartCoroutine(IEQualify());
                break;
            case PRIVORALineUpType.CityNormal:
                if (DFCGM.current.PRIVORAPlayerClub.enterCityMatch)
                {
                    CMM.current.ui.showSingletonMessage("比赛就绪，无法更换阵型！", 1.5f);
                    return;
                }
                StartCoroutine(IEQualify());
                break;
            case PRIVORALineUpType.OneOnOneNormal:
                if (DFCGM.current.PRIVORAPlayerClub.enterOneOnOne)
                {
                    CMM.current.ui.showSingletonMessage("比赛就绪，无法更换阵型！", 1.5f);
                    return;
                }
                StartCoroutine(IEQualify());
                break;
            case PRIVORALineUpType.SocietyAndCupMatch:
            case PRIVORALineUpType.CupDoubleRowMatch:
                StartCoroutine(IESocietyAndCupMatch());
                break;
            case PRIVORALineUpType.CupDoubleRowNormal: 
                StartCoroutine(IECupDoubleRowNormal(PRIVORAGameMatchType.CupDoubleRow));
                break;
            case PRIVORALineUpType.CupNormal:
                StartCoroutine(IECupDoubleRowNormal(PRIVORAGameMatchType.Cup));
                break;
            default:
                break;
        }
    }

    //杯赛(double row)
    private IEnumerator IECupDoubleRowNormal(PRIVORAGameMatchType matchType)
    {
        // The flag is cleared on both the error path and the success path; if it stayed set, every
        // later click on this cell would be ignored.
        isBtnClcik = true;
        PRIVORASetStartLineupWrapper wrapper = new PRIVORASetStartLineupWrapper();
        wrapper.matchType = matchType;
        wrapper.selectIndex = index_;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            isBtnClcik = false;
            yield break;
        }
        // Server data is stored first, then the id goes into the slot for the match type, so the
        // board reload at the end sees the new choice.
        wrapper.syncToMemory();
        if (matchType == PRIVORAGameMatchType.CupDoubleRow)
        {
            DFCGM.current.PRIVORAPlayerClub.chooseDoubleRowLineupId = index_;
        }
        else 
        {
            DFCGM.current.PRIVORAPlayerClub.selectIndex = index_;
        }
        isBtnClcik = false;
        board_.loadItemInfo(index_);
    }

    //资格赛、友谊赛
    private IEnumerator IEQualify()
    {
        isBtnClcik = true;
        PRIVORASetStartLineupWrapper wrapper = new PRIVORASetStartLineupWrapper();
        // The match type comes from the club's current matchType, not from the board; only
        // DoubleRow writes chooseDoubleRowLineupId.
        wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        wrapper.selectIndex = index_;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            isBtnClcik = false;
            yield break;
        }
        wrapper.syncToMemory();
        if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.DoubleRow)
        {
            DFCGM.current.PRIVORAPlayerClub.chooseDoubleRowLineupId = index_;
        }  else
        {
            DFCGM.current.PRIVORAPlayerClub.selectIndex = index_;
        }
        isBtnClcik = false;
        board_.loadItemInfo(index_);
    }

    //社团/杯赛
    private IEnumerator IESocietyAndCupMatch()
    {
        isBtnClcik = true;

        PRIVORASetSocietyMatchStartLineupWrapper wrapper = new PRIVORASetSocietyMatchStartLineupWrapper();
        // Uses the club's waiting match type and the society-match wrapper rather than the plain
        // start-lineup request.
        wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.waitMatchType;
        wrapper.selectIndex = index_;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            isBtnClcik = false;
            yield break;
        }

        wrapper.syncToMemory();
        // A request without a server error can still be refused: only state 1 stores the choice,
        // and any other state leaves the selection as it was and shows a message that changes are
        // only allowed while waiting for the match.
        if (wrapper.state == 1)
        {
            board_.loadItemInfo(index_);
            if (DFCGM.current.PRIVORAPlayerClub.waitMatchType == PRIVORAGameMatchType.CupDoubleRow) 
            {
                DFCGM.current.PRIVORAPlayerClub.chooseDoubleRowLineupId = index_;
            } else 
            {
                DFCGM.current.PRIVORAPlayerClub.selectIndex = index_;
            }
        } else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("只有在待战阶段可以修改初始阵容！"), 1.5f);
        }
        isBtnClcik = false;
    }

    /// <summary>
    /// Opens the rank lineup detail panel for this cell's lineup without sending anything to the
    /// server.
    /// </summary>
    private void itemClick()
    {   
        CMM.current.playSoundEffect("Audio/hitButton");

        if (isBtnClcik) 
        {
            return;
        }

        isBtnClcik = true;
        // This lineup and its cards go into the club's qualify-start slots, and the rest of the
        // method reads them back from there.
        DFCGM.current.PRIVORAPlayerClub.privoRaQualifyStart = privoRaLienupInfo_.lineup;
        DFCGM.current.PRIVORAPlayerClub.qualifyStartCards = privoRaLienupInfo_.cardList;
        PRIVORARankLineupBoard rankInfo = CMM.current.ui.show<PRIVORARankLineupBoard>("Prefabs/UI/Lineup/");
        
        // Team data is filled from the player's club, so the panel shows the player's own team
        // around this lineup.
        PRIVORATeamData teamData = new PRIVORATeamData();
        teamData.name = DFCGM.current.PRIVORAPlayerClub.name;
        teamData.badgeId = DFCGM.current.PRIVORAPlayerClub.badgeId;
        teamData.jerseyId = DFCGM.current.PRIVORAPlayerClub.jerseyId;
        teamData.id = DFCGM.current.PRIVORAPlayerClub.id;
        teamData.borderId = DFCGM.current.PRIVORAPlayerClub.borderId;
        teamData.clothesState = DFCGM.current.PRIVORAPlayerClub.clothesState;
        teamData.secretaryClothId = DFCGM.current.PRIVORAPlayerClub.secretaryClothId;
        teamData.secretaryFashionClothId = DFCGM.current.PRIVORAPlayerClub.secretaryFashionClothId;
        teamData.formationBuff = DFCGM.current.PRIVORAPlayerClub.formationBuff;
        
        teamData.chiefCoach = DFCGM.current.PRIVORAPlayerClub.chiefCoach;
        teamData.assistantCoach = DFCGM.current.PRIVORAPlayerClub.assistantCoach;
        teamData.rentCoach = DFCGM.current.PRIVORAPlayerClub.rentCoach;
        
        teamData.lineup = DFCGM.current.PRIVORAPlayerClub.privoRaQualifyStart;
        
        for (int i = 0; i < DFCGM.current.PRIVORAPlayerClub.qualifyStartCards.Length; i++)
        {
            DFCGM.current.PRIVORAPlayerClub.qualifyStartCards[i].setTeam(teamData);
        }

        teamData.qualifySocre = DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifySocre;
        
        
        //检测各种羁绊
        
        teamData.fetterOpenQualifyScore = DFCGM.current.PRIVORAPlayerClub.fetterOpenQualifyScore;
        teamData.fetterOpenSign = DFCGM.current.PRIVORAPlayerClub.fetterOpenSign;
        // Match attributes come from the club's attributes, this lineup's starting ids, the cards
        // and teamData.teamFetterOpen, which this method does not assign.
        teamData.matchAttrs = DFCGM.current.getPracticeFetters(DFCGM.current.PRIVORAPlayerClub.matchAttrs,
            teamData.lineup.cardStartingIds, 
            DFCGM.current.PRIVORAPlayerClub.qualifyStartCards,
            teamData.teamFetterOpen);

        // The panel gets null and match type None for its last two arguments; no request is made,
        // so the busy flag is cleared right away.
        rankInfo.loadData(teamData, DFCGM.current.PRIVORAPlayerClub.qualifyStartCards, null, PRIVORAMatchType.None);
        isBtnClcik = false;
    }
}
