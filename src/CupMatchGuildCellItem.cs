/*
 * Drives one row of the guild cup preliminary list. loadData fills the row from a
 * CupMatchGuildClub: the society's top club and its border, the cost items, and whether the row is
 * disabled or locked. The rank button runs a debounced coroutine that checks the lock state and
 * the remaining tries, then shows a confirm board whose text comes from NeedReputationPoints; the
 * challenge request is sent only after the player confirms. The icon button shares the same
 * debounce timestamp, queries the opponent's lineup and opens a share board with it. Every handler
 * reads the club stored by loadData, so loadData must run before any click.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UniLinq;

public class CupMatchGuildCellItem : CupRaceCellItem
{
    [SerializeField]
    protected Text sosocietyNameTxt;

    /// <summary>
    /// Set only in loadData; the confirm and info coroutines read it to build their requests and
    /// displays.
    /// </summary>
    private CupMatchGuildClub cupMatchGuildClub;
    void Awake()
    {
        RankingBtn.onClick.AddListener(click);
        player.SetActive(false);
        lockImg.SetActive(false);
        IconBtn.onClick.AddListener(showEnemyInfoClick);
        // Starting at -0.5 makes Time.time - time_ at least 0.5, so the first tap always passes
        // the debounce check.
        time_ = -0.5f;
        // islock_ is 0 when unlocked, 1 when set from the isLock argument and 2 when set from
        // club.locking; OnClick picks its message from this value.
        islock_ = 0;
    }
    public void loadData(CupMatchGuildClub club, bool haveme,bool isLock=false)
    {
        cupMatchGuildClub = club;
        isGuild_ = true;
        // club.id is zero-based and is shown one-based, so id 0 displays as "1".
        id.text = (club.id+1).ToString();
        // The player marker needs both the society id and the area id to match; only Awake hides
        // it, so this method never turns it off.
        if ( club.societyId == GM.current.playerClub.societyId &&  club.societyAreaId == CMM.current.user.areaId)
        {
            player.SetActive(true);
        }
        lockImg.SetActive(false);
        islock_ = 0;
        ClubName.text = club.highestClubInfo.name;
        ClubCombat.text = club.highestClubInfo.strength.ToString();
        ServerName.text = club.highestClubInfo.clubAreaName;
        GameObject borderT = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(club.highestClubInfo.borderId, club.highestClubInfo.clubId));
        clubBorder = GameObject.Instantiate(borderT);
        clubBorder.transform.SetParent(clubBorderTrans.transform, false);
        BorderAvter border = clubBorder.GetComponent<BorderAvter>();
        border.load(club.highestClubInfo.badgeId, MatchType.None,false, true,true);
        border.loadWorldRank(club.highestClubInfo.clubId);
        border.changImg(0.8f, 1.2f);
        itemGroup = club.moneyRequires;
        // A disabled row takes priority over locking, so a disabled row never shows the lock image
        // and islock_ stays 0. The result array is indexed directly by club.id once it is
        // non-empty.
        if (!haveme || (GM.current.playerClub.preCupMatchResult.Length > 0  && GM.current.playerClub.preCupMatchResult[club.id] == 1))
        {
            RankingBtn.interactable = false;
            rankTxt.color = new Color(0.58f, 0.58f, 0.58f);
        }
        else if (isLock || club.locking == 1)
        {
            // When isLock and club.locking are both set, isLock wins and islock_ becomes 1.
            if (isLock)
            {
                islock_ = 1;
            }
            else if (club.locking == 1)
            {
                islock_ = 2;
            }
            lockImg.SetActive(true);
        }
        else
        {
            islock_ = 0;
        }

        if (itemGroup != null)
        {
            // The loop bound comes from itemGroup but reads club.moneyRequires; both refer to the
            // same group, assigned above.
            for (int i = 0, max = itemGroup.groupItems.Length; i < max; i++)
            {
                ItemGroupItem item = club.moneyRequires.groupItems[i];
                // Only entries with a positive number get a display item, so zero-cost entries are
                // left out.
                if (item != null && item.number > 0)
                {
                    (CMM.current.ui.show(System.Type.GetType("CupMatchBoardItem"), outputs_) as DisplayItem).loadData(item);
                }
            }
        }
        else
        {
            outputs_.gameObject.SetActive(false);
        }
        sosocietyNameTxt.text = club.societyName;
    }

    void click()
    {
        // time_ is shared with showEnemyInfoClick, so a tap on either button within 0.5s of the
        // last accepted tap is dropped; for example, with time_ at 10.0, a tap at 10.3 returns
        // here.
        if (Time.time - time_ < 0.5f)
        {
            return;
        }
        time_ = Time.time;
        StartCoroutine(OnClick());
        CMM.current.playSoundEffect("Audio/hitButton");
    }
    IEnumerator OnClick()
    {
        // Checks run in a fixed order: the lock state first, then the remaining tries, and only
        // then the confirmation.
        if (islock_ == 1)
        {
            CMM.current.ui.showSingletonMessage(l.localize("您正在挑战玩家中，请稍后尝试"), 1.5f);
            yield break;
        }
        else if (islock_ == 2)
        {
            CMM.current.ui.showSingletonMessage(l.localize("当前玩家正在接受挑战，请稍后尝试"), 1.5f);
            yield break;
        }
       
        /// 预赛次数用尽
        if (GM.current.playerClub.preCupMatchTimes < 1)
        {
            // With no tries left, the buy-times board opens with the current purchase count and
            // the diamond base price instead of a challenge.
            CMM.current.ui.show<CupMatchTimeTitle>().load(GM.current.playerClub.preCupMatchBuyTimes, true, GM.current.playerClub.cupMatchSetting.buyTimeDiamondBase);
            yield break;
        }

        // The challenge is started only from the OnConfirm callback, so cancelling the board sends
        // nothing.
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", NeedReputationPoints(itemGroup)).OnConfirm = () => { StartCoroutine(IEConfirm()); };
        yield return new WaitForEndOfFrame();
    }

    IEnumerator IEConfirm()
    {
        var request = new LaunchSocietyPreCupMatchChallenge();

        request.matchId = GM.current.playerClub.matchId;
        // The ranking sent is the zero-based club.id, not the one-based number shown in the row.
        request.ranking = cupMatchGuildClub.id;
        request.otherClubId = cupMatchGuildClub.highestClubInfo.clubId;
        request.npc = cupMatchGuildClub.highestClubInfo.npc;
        request.otherClubAreaId = cupMatchGuildClub.highestClubInfo.clubAreaId;
        request.otherSocietyId = cupMatchGuildClub.societyId;
        request.otherSocietyAreaId = cupMatchGuildClub.societyAreaId;
        yield return StartCoroutine(request.sync());

        // On a server error the coroutine stops before any client state is changed.
        if (request.hasServerError)
        {
            yield break;
        }

        request.syncToMemory();

        // The opponent and the request are stored globally before the team data loads, presumably
        // so the match flow can read them.
        GM.current.playerClub.cupMatchGuildClub = cupMatchGuildClub;
        GM.current.setDelivery(request);

        TeamDataInfo data = new TeamDataInfo();
        data.clubName = cupMatchGuildClub.highestClubInfo.name;
        data.badgeId = cupMatchGuildClub.highestClubInfo.badgeId;
        data.borderId = cupMatchGuildClub.highestClubInfo.borderId;
        data.jerseyId = cupMatchGuildClub.highestClubInfo.clothId;
        data.coachId = cupMatchGuildClub.highestClubInfo.coachId;
        data.matchType = MatchType.GuildCupRacePreliminary;
        // The player's own side uses the arena cards and arena lineup.
        data.cards = GM.current.playerClub.arenaCards;
        data.lineup = GM.current.playerClub.arenaLineup;
        StartCoroutine(LoadTeamData(data));
    }

    private void showEnemyInfoClick()
    {
        if (Time.time - time_ < 0.5f)
        {
            return;
        }
        time_ = Time.time;
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(showInfoOnClick());
    }

    IEnumerator showInfoOnClick()
    {
        //获取杯赛对手信息
        var requestELT = new QuerySocietyCupMatchChallengerInfo();
        requestELT.matchId = GM.current.playerClub.matchId;
        requestELT.otherClubID = cupMatchGuildClub.highestClubInfo.clubId;
        requestELT.otherClubAreaID = cupMatchGuildClub.highestClubInfo.clubAreaId;
        requestELT.npc = cupMatchGuildClub.highestClubInfo.npc;
        //设定访问位置
        requestELT.homeoraway = 1;
        yield return StartCoroutine(requestELT.sync());

        if (requestELT.hasServerError)
        {
            yield break;
        }

        requestELT.syncToMemory();

        ArenaClub club = new ArenaClub();
        club.id = cupMatchGuildClub.highestClubInfo.clubId;
        club.borderId = cupMatchGuildClub.highestClubInfo.borderId;
        club.clubName = cupMatchGuildClub.highestClubInfo.name;
        club.badgeId = cupMatchGuildClub.highestClubInfo.badgeId;
        club.commonAttribute = requestELT.commonAttribute;
        club.clubAreaName = cupMatchGuildClub.highestClubInfo.clubAreaName;
        // NPC clubs are given the area id -99 in place of their real area.
        club.clubAreaId = cupMatchGuildClub.highestClubInfo.npc > 0 ? -99 : cupMatchGuildClub.highestClubInfo.clubAreaId;
        club.tmpTotalCardList = requestELT.tmpTotalCardList;
        club.lineup = requestELT.lineup;
        club.lineupGuest = requestELT.lineupGuest;
        club.lineupGuestCards = requestELT.lineupGuestCards;
        club.lineupCards = requestELT.lineupCards;
        CMM.current.ui.show<ShareBoard>().loadDataFromGuildMatch(club, requestELT.lineupCards, cupMatchGuildClub.highestClubInfo.clubAreaName,false);
    }

    /// <summary>
    /// Builds the confirmation text by appending "number点name、" for each positive entry whose type
    /// is one of the listed currency-like kinds, looking the name up in the ItemType source. Other
    /// types are skipped, and a null group leaves the list empty. For example, entries of 50 and 3
    /// produce "50点A、3点B、", which keeps its trailing separator inside the format.
    /// </summary>
    private string NeedReputationPoints(ItemGroup item)
    {
      
        var str= "";
        var allItems = CCEntityFactory.createBySource<ItemType>();
        if (item != null)
        {
            for (var i = 0; i < item.groupItems.Length; i++)
            {
                if (item.groupItems[i] != null && item.groupItems[i].number > 0)
                {
                    switch (item.groupItems[i].type)
                    {
                        case ClassType.Money:
                        case ClassType.Diamond:
                        case ClassType.TacticsMoney:
                        case ClassType.ClubExp:
                        case ClassType.Energy:
                        case ClassType.PopularityNumbers:
                        case ClassType.LeagueCount:
                        case ClassType.SocietyCount:
                        case ClassType.ExpeditionMoney:
                        case ClassType.GoldenAwardsCount:
                        case ClassType.VIPExp:
                        case ClassType.SocietySum:
                        case ClassType.SocietyLeaguePoints:
                        case ClassType.SocietyReputationPoints:
                        case ClassType.SocietyMoney:
                            {
                                var itemType =
                                    allItems.FirstOrDefault(a => a.id == (int)item.groupItems[i].type);
                                str = str + item.groupItems[i].number + "点" + itemType.name + "、";
                                break;
                            }

                    }

                }
            }
        }
        return string.Format("参赛需要消耗{0}是否确认？", str);
    }
}
