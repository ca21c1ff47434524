/*
 * Keeps two stored lineups, an own side and an enemy side, each with its item list, in disk
 * records keyed by channel, area and account id. When a record is missing or fails checkLineUp,
 * that side falls back to the first dFClineupList entry and freshly generated items.
 * loadLineupData fills both sides, loadSelfLineupData then points privoRaLineupItems at one of
 * them, and SaveLineupData writes both back. The same partial class also merges two-player team
 * friend lists, picks voice-room entry, maps scores to score bands, and turns arena club data into
 * a JSON string and back. Most methods read and write DFCGM.current.PRIVORAPlayerClub rather than
 * this instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;
using DG.Tweening;
using SimpleJson;
using LitJson;
using System.Text.RegularExpressions;

public partial class PRIVORAPlayerClubData : PRIVORATeamData, IDFCDataEventListener
{

    public PRIVORALineupItem[] getCustomItems()
    {

        // Ids start at 1000000001 and go up by one per generated item across both loops. For
        // example, 3 armors and 2 skill books give ids 1000000001 to 1000000003 for the armors and
        // 1000000004 to 1000000013 for the books.
        int id = 1000000001;
        List<PRIVORALineupItem> items = new List<PRIVORALineupItem>();

        // Armor definitions whose itemType is 11 are left out, so they never get a generated item.
        PRIVORACoreGameArmor[] armors = PRIVORAEntityFactory.createBySource<PRIVORACoreGameArmor>()
        .Where(a => a.itemType != 11)
        .ToArray();

        for (int i = 0; i < armors.Length; i++)
        {
            PRIVORALineupItem item = new PRIVORALineupItem();
            item.id = id;
            item.itemId = armors[i].id;
            item.itemType = PRIVORAClassType.PRIVORACoreGameArmor;
            // Each generated entry starts with itemNumber and cardId at 0, so it is not yet tied
            // to any card.
            item.itemNumber = 0;
            item.cardId = 0;
            items.Add(item);
            id++;
        }

        PRIVORACoreGameSkillBook[] skillbooks = PRIVORAEntityFactory.createBySource<PRIVORACoreGameSkillBook>();

        for (int i = 0; i < skillbooks.Length; i++)
        {
            // Each skill book is added five times, each time with its own consecutive id but the
            // same itemId.
            for (int j = 0; j < 5; j++)
            {
                PRIVORALineupItem item = new PRIVORALineupItem();
                item.id = id;
                item.itemId = skillbooks[i].id;
                item.itemType = PRIVORAClassType.PRIVORACoreGameSkillBook;
                item.itemNumber = 0;
                item.cardId = 0;
                items.Add(item);
                id++;
            }
        }


        // If there are no armors and no skill books, this returns an empty array, not null.
        return items.ToArray();
    }

    public PRIVORACard[] newCardInfos()
    {

        List<PRIVORACard> cardInfos = new List<PRIVORACard>();

        // Only cards whose displayLevelLimit is exactly 1 are taken. The source is the shared
        // club's allCards, not this instance's.
        PRIVORACard[] blackCards = DFCGM.current.PRIVORAPlayerClub.allCards.Where(a => a.displayLevelLimit == 1).ToArray();


        for (int i = 0; i < blackCards.Length; i++)
        {
            cardInfos.Add(blackCards[i].ShallowCopy());

        }


        // Each call builds a new list and array, so repeated calls never return the same array
        // instance.
        return cardInfos.ToArray();
    }

    public void loadLineupData()
    {
        // Both lineups are nulled first, so a failed load below cannot leave a lineup from an
        // earlier session in place.
        DFCGM.current.PRIVORAPlayerClub.lineup = null;
        DFCGM.current.PRIVORAPlayerClub.privoRaQualifyStart = null;
        // newCardInfos is called once for each side, so the own side and the enemy side hold
        // separate card arrays.
        DFCGM.current.PRIVORAPlayerClub.cards = newCardInfos();
        DFCGM.current.PRIVORAPlayerClub.qualifyStartCards = newCardInfos();


        // The key joins channelId, areaId and accountId with underscores and ends with "_My". The
        // enemy record below uses the same pattern ending in "_Enemy".
        string prefix = $"{CMM.current.gameConfig.channelId}_{CMM.current.user.areaId}_{CMM.current.user.accountId}" + "_My";
        PRIVORASysDiskPracticeCustomData myLinup = PRIVORADiskDataFactory.createFromDisk< PRIVORASysDiskPracticeCustomData > (prefix+ "_PRIVORASysDiskPracticeCustomData");
        if (myLinup != null)
        {
            // A stored lineup is used only if checkLineUp accepts it against the freshly built
            // cards. Otherwise the stored items are dropped along with the lineup.
            if (DFCGM.current.PRIVORAPlayerClub.checkLineUp(myLinup.privoRaLineup, DFCGM.current.PRIVORAPlayerClub.cards))
            {
                DFCGM.current.PRIVORAPlayerClub.lineup = myLinup.privoRaLineup;
                DFCGM.current.PRIVORAPlayerClub.privoRaMyLineupItems = myLinup.privoRaLineupItem;
            }
            else
            {
                // The fallback takes dFClineupList[0]'s lineup through ShallowCopy and pairs it
                // with a new generated item list.
                DFCGM.current.PRIVORAPlayerClub.lineup = DFCGM.current.PRIVORAPlayerClub.dFClineupList[0].lineup.ShallowCopy();
                DFCGM.current.PRIVORAPlayerClub.privoRaMyLineupItems = DFCGM.current.PRIVORAPlayerClub.getCustomItems();
            }
        }
        else
        {
            DFCGM.current.PRIVORAPlayerClub.lineup = DFCGM.current.PRIVORAPlayerClub.dFClineupList[0].lineup.ShallowCopy();
            DFCGM.current.PRIVORAPlayerClub.privoRaMyLineupItems = DFCGM.current.PRIVORAPlayerClub.getCustomItems();
        }





        string enemyPrefix = $"{CMM.current.gameConfig.channelId}_{CMM.current.user.areaId}_{CMM.current.user.accountId}" + "_Enemy";
        PRIVORASysDiskPracticeCustomData enemyLinup = PRIVORADiskDataFactory.createFromDisk< PRIVORASysDiskPracticeCustomData > (enemyPrefix+ "_PRIVORASysDiskPracticeCustomData");
        if (enemyLinup != null)
        {

            // The enemy lineup is also validated against cards, the own side's card array built
            // above, not against qualifyStartCards.
            if (DFCGM.current.PRIVORAPlayerClub.checkLineUp(enemyLinup.privoRaLineup, DFCGM.current.PRIVORAPlayerClub.cards))
            {
                DFCGM.current.PRIVORAPlayerClub.privoRaQualifyStart = enemyLinup.privoRaLineup;
                DFCGM.current.PRIVORAPlayerClub.privoRaEnemyLineupItems = enemyLinup.privoRaLineupItem;

            }
            else
            {
                DFCGM.current.PRIVORAPlayerClub.privoRaQualifyStart = DFCGM.current.PRIVORAPlayerClub.dFClineupList[0].lineup.ShallowCopy();
                DFCGM.current.PRIVORAPlayerClub.privoRaEnemyLineupItems = DFCGM.current.PRIVORAPlayerClub.getCustomItems();
            }

        }
        else
        {
            DFCGM.current.PRIVORAPlayerClub.privoRaQualifyStart = DFCGM.current.PRIVORAPlayerClub.dFClineupList[0].lineup.ShallowCopy();
            DFCGM.current.PRIVORAPlayerClub.privoRaEnemyLineupItems = DFCGM.current.PRIVORAPlayerClub.getCustomItems();
        }

    }



    public void SaveLineupData()
    {


        string prefix = $"{CMM.current.gameConfig.channelId}_{CMM.current.user.areaId}_{CMM.current.user.accountId}" + "_My";
        PRIVORASysDiskPracticeCustomData myLinup = PRIVORADiskDataFactory.createFromDisk< PRIVORASysDiskPracticeCustomData > (prefix+ "_PRIVORASysDiskPracticeCustomData");
        // An existing record is reused and its two fields are overwritten. If there is none, a new
        // record is filled the same way, so both branches store the same data.
        if (myLinup != null)
        {
            // lineup is cast to PRIVORAQualifyStartTeam, the type the disk record's privoRaLineup
            // field is assigned from.
            myLinup.privoRaLineup = (PRIVORAQualifyStartTeam)DFCGM.current.PRIVORAPlayerClub.lineup;
            myLinup.privoRaLineupItem = DFCGM.current.PRIVORAPlayerClub.privoRaMyLineupItems;


        }
        else
        {
            myLinup = new PRIVORASysDiskPracticeCustomData();

            myLinup.privoRaLineup = (PRIVORAQualifyStartTeam)DFCGM.current.PRIVORAPlayerClub.lineup;
            myLinup.privoRaLineupItem = DFCGM.current.PRIVORAPlayerClub.privoRaMyLineupItems;

        }
        // saveResponse is given only the prefix, while createFromDisk above was given the prefix
        // plus the record's type name.
        myLinup.saveResponse(prefix);



        string enemyPrefix = $"{CMM.current.gameConfig.channelId}_{CMM.current.user.areaId}_{CMM.current.user.accountId}" + "_Enemy";
        PRIVORASysDiskPracticeCustomData enemyLinup = PRIVORADiskDataFactory.createFromDisk< PRIVORASysDiskPracticeCustomData > (enemyPrefix+ "_PRIVORASysDiskPracticeCustomData");
        if (enemyLinup != null)
        {

            // The enemy side stores privoRaQualifyStart, the field loadLineupData fills from the
            // "_Enemy" record.
            enemyLinup.privoRaLineup = DFCGM.current.PRIVORAPlayerClub.privoRaQualifyStart;
            enemyLinup.privoRaLineupItem = DFCGM.current.PRIVORAPlayerClub.privoRaEnemyLineupItems;

        }
        else
        {
            enemyLinup = new PRIVORASysDiskPracticeCustomData();

            enemyLinup.privoRaLineup = DFCGM.current.PRIVORAPlayerClub.privoRaQualifyStart;
            enemyLinup.privoRaLineupItem = DFCGM.current.PRIVORAPlayerClub.privoRaEnemyLineupItems;
        }
        enemyLinup.saveResponse(enemyPrefix);

    }

    /// <summary>
    /// Fetches the line-up of the current match type from the server again
    /// (DFCGM.IEGetLineupFromServer), then calls onLoaded.
    /// </summary>
    public void GetLineupData(Action onLoaded)
    {
        // The coroutine runs on DFCGM.current, so it is tied to that object and not to this data
        // class.
        DFCGM.current.StartCoroutine(getLineupDataRoutine(onLoaded));
    }

    private System.Collections.IEnumerator getLineupDataRoutine(Action onLoaded)
    {
        // Waiting on the nested coroutine means onLoaded runs only after IEGetLineupFromServer has
        // finished.
        yield return DFCGM.current.StartCoroutine(DFCGM.current.IEGetLineupFromServer());
        onLoaded();
    }

    public void loadSelfLineupData(bool isSelf)
    {
        // The shared item list is cleared first, and each branch then points it at one side's
        // items.
        DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems = null;
        if (isSelf)
        {
            // privoRaLineupItems refers to the same array as the chosen side's item list, so edits
            // made through it change that side's saved items.
            DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems = DFCGM.current.PRIVORAPlayerClub.privoRaMyLineupItems;
            // With isSelf the own lineup and cards are used. Otherwise the enemy items are paired
            // with privoRaQualifyStart and qualifyStartCards.
            DFCGM.current.PRIVORAPlayerClub.setAllCardsLineupItem(DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems, DFCGM.current.PRIVORAPlayerClub.lineup, DFCGM.current.PRIVORAPlayerClub.cards);
        }
        else
        {
            DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems = DFCGM.current.PRIVORAPlayerClub.privoRaEnemyLineupItems;
            DFCGM.current.PRIVORAPlayerClub.setAllCardsLineupItem(DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems, DFCGM.current.PRIVORAPlayerClub.privoRaQualifyStart, DFCGM.current.PRIVORAPlayerClub.qualifyStartCards);
        }
        // setPcticeItem is given whichever item array the branch chose, with true as its second
        // argument.
        setPcticeItem(DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems, true);
    }

    /// <summary>
    /// All four entries are the same PRIVORALineupItem instance, so a change made through one entry
    /// shows in all four.
    /// </summary>
    public PRIVORALineupItem[] getNullLineupItem()
    {
        List<PRIVORALineupItem> lineupItems = new List<PRIVORALineupItem>();
        PRIVORALineupItem privoRaLineupItem = new PRIVORALineupItem();
        privoRaLineupItem.id = 0;
        privoRaLineupItem.itemId = 0;
        privoRaLineupItem.itemType = PRIVORAClassType.Undefined;
        // The loop adds the single item built above four times. itemNumber and cardId are never
        // set, so they keep their default values.
        for (int i = 0; i < 4; i++)
        {
            lineupItems.Add(privoRaLineupItem);
        }
        return lineupItems.ToArray();
    }
    public void synLineupData()
    {
        // Clears the lineup, cards, item lists and rank info so nothing from the last match
        // carries into the next one.
        DFCGM.current.PRIVORAPlayerClub.lineup = null;
        DFCGM.current.PRIVORAPlayerClub.cards = null;
        DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems = null;
        DFCGM.current.PRIVORAPlayerClub.useCoreGamePror = null;

        DFCGM.current.PRIVORAPlayerClub.privoRaRankClubInfos = null;

        // The team id and each match-mode field are reset to -99 rather than 0. setClubBattle is
        // called with the same value instead of a field being assigned.
        DFCGM.current.PRIVORAPlayerClub.matchTeamId = -99;
        DFCGM.current.PRIVORAPlayerClub.matchAttrs = null;
        DFCGM.current.PRIVORAPlayerClub.noLimitedFire = -99;
        DFCGM.current.PRIVORAPlayerClub.doubleSettlement = -99;
        DFCGM.current.PRIVORAPlayerClub.speedRace = -99;
        DFCGM.current.PRIVORAPlayerClub.richMatch = -99;
        DFCGM.current.PRIVORAPlayerClub.societyBattle = -99;
        DFCGM.current.PRIVORAPlayerClub.setClubBattle(-99);
        DFCGM.current.PRIVORAPlayerClub.societyBuffs = null;

        // The chat manager's match room is cleared as part of the same reset, before the
        // two-player team info is dropped.
        DFCGM.current.chatManager.clearMatchRoom();


        DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo = null;
    }

    public void loadChatMatchActive()
    {
        PRIVORAChatMatchisOpen chatMatchIsOpen = PRIVORADiskDataFactory.createFromDisk<PRIVORAChatMatchisOpen>($"{CMM.current.gameConfig.channelId}_{CMM.current.user.areaId}_{CMM.current.user.accountId}" + "_PRIVORAChatMatchisOpen");
        if (chatMatchIsOpen != null)
        {
            // Only a stored 1 counts as open. Any other stored number reads as closed.
            isChatMatchOpen = chatMatchIsOpen.isChatMatchOpen == 1;
        }
        else
        {
            // With no stored record, the chat match is treated as open.
            isChatMatchOpen = true;
        }
    }

    public void saveChatMatchActive(bool isOpen)
    {
        string prefix = $"{CMM.current.gameConfig.channelId}_{CMM.current.user.areaId}_{CMM.current.user.accountId}";
        PRIVORAChatMatchisOpen chatMatchIsOpen = PRIVORADiskDataFactory.createFromDisk<PRIVORAChatMatchisOpen>(prefix + "_PRIVORAChatMatchisOpen");
        if (chatMatchIsOpen != null)
        {
            // The flag is stored as an int, 1 for open and 0 for closed, which loadChatMatchActive
            // reads back.
            chatMatchIsOpen.isChatMatchOpen = isOpen ? 1 : 0;
        }
        else
        {
            chatMatchIsOpen = new PRIVORAChatMatchisOpen();
            chatMatchIsOpen.isChatMatchOpen = isOpen ? 1 : 0;
        }
        chatMatchIsOpen.saveResponse(prefix);

        // The in-memory flag changes only after saveResponse has been called.
        isChatMatchOpen = isOpen;
    }

    /// <summary>
    /// With no explicit values, None is 0, PRIVORATactics is 1 and Battle is 2.
    /// </summary>
    public enum PRIVORALineupMatchType
    {
        None,
        PRIVORATactics,
        Battle,
    }
    /// <summary>
    /// Holds ten attribute keys. AttributeFriendlyNames holds ten display labels in the same order,
    /// so one index pairs a key with its label.
    /// </summary>
    public static readonly string[] AttributeNames = { "energy", "header", "shoot", "passBall", "dribbling", "spot", "compete", "tackle", "catchSaves", "kickOff" };
    public static readonly string[] AttributeFriendlyNames = { "体力", "头球", "射术", "传球", "盘带", "拦截", "对抗", "抢断", "防空", "扑救" };




    public bool returnMatch()
    {
        // True for eight match types, judged by the static PRIVORACoreGameManager.currentMatchType
        // rather than club state.
        return PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.Qualifying
        || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.City
        || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.OneOnOne
        || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.Society
        || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.Cup
        || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.FriendlyMatch
        // 默契联赛
        || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.DoubleRow
        // 默契杯赛
        || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.CupDoubleRow;
    }

    public bool isDoubleMatch()
    {
        // Covers only the two double-row types, both of which returnMatch also accepts.
        return
        // 默契联赛
        PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.DoubleRow
        // 默契杯赛
        || PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.CupDoubleRow;
    }
    /// <summary>
    /// This checks the club's own matchType. isDoubleMatch checks
    /// PRIVORACoreGameManager.currentMatchType instead.
    /// </summary>
    public bool isDoubleRowCupMatchMatch()
    {
        return DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.CupDoubleRow;

    }
    public bool IsDoubleRowMatch()
    {
        // Reads the club's own matchType, like isDoubleRowCupMatchMatch, but also accepts
        // DoubleRow.
        return DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.DoubleRow || DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.CupDoubleRow;
    }

    public void syncDoubleRowRoomClubInfos(PRIVORADoubleRowTeamClubInfo[] teamClubs, bool isFreind)
    {
        // friendOrlatelyList is a shared working field. It points at friendList or
        // latelyFriendsList for the merge, and the result is written back to the same one at the
        // end.
        if (isFreind == true)
        {
            friendOrlatelyList = friendList;
        }
        else
        {
            friendOrlatelyList = latelyFriendsList;
        }
        if (teamClubs != null)
        {
            if (friendOrlatelyList != null)
            {
                // ToList gives a new list holding the same club objects, so matched entries below
                // are updated in place.
                List<PRIVORADoubleRowTeamClubInfo> teamClubList = friendOrlatelyList.ToList();
                for (int i = 0; i < teamClubs.Length; i++)
                {
                    PRIVORADoubleRowTeamClubInfo newItem = teamClubs[i];
                    // Incoming clubs are matched by clubId. An unmatched club object is appended
                    // as is.
                    PRIVORADoubleRowTeamClubInfo currentItem = teamClubList.FirstOrDefault(a => a.clubId == newItem.clubId);
                    if (currentItem == null)
                    {
                        teamClubList.Add(newItem);
                    }
                    else
                    {
                        // Every attribute named in privoRaDoubleRowTeamAttribute is copied as an
                        // int, except "id" and any value of -99, which leave the existing field
                        // unchanged.
                        foreach (var attributeName in privoRaDoubleRowTeamAttribute)
                        {
                            if (attributeName.Equals("id"))
                                continue;
                            var value = newItem.getValue<int>(attributeName);
                            if (value == -99)
                                continue;
                            currentItem.setValue(attributeName, value);
                        }
                    }
                }
                // OrderBy is stable, so clubs with the same friendState keep their order after
                // merging.
                friendOrlatelyList = teamClubList.OrderBy(a => a.friendState).ToArray();

            }
            else
            {
                // With no current list, the incoming array, sorted by friendState, becomes the
                // list.
                friendOrlatelyList = teamClubs.OrderBy(a => a.friendState).ToArray();
            }
        }
        // When teamClubs is null, nothing is merged and the chosen list is simply assigned back to
        // itself.
        if (isFreind == true)
        {
            friendList = friendOrlatelyList;

        }
        else
        {
            latelyFriendsList = friendOrlatelyList;

        }







    }

    public void syncDoubleRowRoomClubInfos(int friendType, int friendClubId, int friendState)
    {
        // A friendType of 0 selects friendList. Any other value selects latelyFriendsList.
        if (friendType == 0)
        {
            friendOrlatelyList = friendList;
        }
        else
        {
            friendOrlatelyList = latelyFriendsList;
        }
        if (friendOrlatelyList != null)
        {
            for (int i = 0; i < friendOrlatelyList.Length; i++)
            {
                // Every entry with the matching clubId gets the new state in place. The list is
                // not re-sorted, and a null list or no match changes nothing.
                if (friendOrlatelyList[i].clubId == friendClubId)
                {
                    friendOrlatelyList[i].friendState = friendState;
                }
            }
        }
    }
    public long GetAeraIdAddClubId()
    {
        int area = CMM.current.user.areaId;
        // Area ids above 30000 lose 30000 before use. For example, 30005 becomes 5 and 120 stays
        // 120.
        if (area > 30000)
            area -= 30000;
        // The result is the adjusted area times chatAreaIndex plus the shared club's id, and it is
        // passed to GMEManager.EnterRoom in joinTeamChat.
        return area * chatAreaIndex + DFCGM.current.PRIVORAPlayerClub.id;
    }

    /// <summary>
    /// This property and the three below only pass through their backing fields, with no checks.
    /// </summary>
    public bool allowLocking
    {
        get { return allowLocking_; }
        set { allowLocking_ = value; }
    }

    public bool isExeIEchangeAllArmor
    {
        get { return isExeIEchangeAllArmor_; }
        set { isExeIEchangeAllArmor_ = value; }
    }

    public bool isLineupLoadData
    {
        get { return isLineupLoadData_; }
        set { isLineupLoadData_ = value; }
    }

    public bool isOneKeyExe
    {
        get { return isOneKeyExe_; }
        set { isOneKeyExe_ = value; }
    }


    public void showItemGroupMessage(PRIVORAItemGroup itemGroup)
    {
        string name = "";

        // Only firstGroupItem is used. If it is null, no message is shown.
        if (itemGroup.firstGroupItem != null)
        {
            PRIVORAItemGroupItem item = itemGroup.firstGroupItem;
            if (item.type == PRIVORAClassType.Card)
            {
                // The name comes from the definition that matches the item's type and id. An
                // unlisted type leaves name empty, and the message is still shown.
                name = PRIVORAEntityFactory.create<PRIVORACard>(item.id).name;

            }
            else if (item.type == PRIVORAClassType.PRIVORACoreGameArmor)
            {

                name = PRIVORAEntityFactory.create<PRIVORACoreGameArmor>(item.id).name;
            }
            else if (item.type == PRIVORAClassType.PRIVORACoreGameSkillBook)
            {

                name = PRIVORAEntityFactory.create<PRIVORACoreGameSkillBook>(item.id).name;
            }
            else if (item.type == PRIVORAClassType.PRIVORACoreGameProp)
            {

                name = PRIVORAEntityFactory.create<PRIVORACoreGameProp>(item.id).name;
            }
            else if (item.type == PRIVORAClassType.PRIVORACoreGameCardPositionProperty)
            {

                name = PRIVORAEntityFactory.create<PRIVORACardPositionProperty>(item.id).name;
            }
            else if (item.type == PRIVORAClassType.PRIVORACoreGameMatchCurrency)
            {
                // The currency case shows the item's number instead of a looked-up name.
                name = $"战术币 {item.number}";
            }

            string message = $"恭喜获得 {name} !";

            // showSingletonMessage gets 1.5f as its second argument.
            CMM.current.ui.showSingletonMessage(message, 1.5f);
        }


    }


    public void joinTeamChat(bool isMatch = false)
    {
        if (isMatch)
        {
            PRIVORADoubleRowRoomVoiceState[] voiceStates = DFCGM.current.PRIVORAPlayerClub.voiceStates;
            // With no voice states, neither ExitRoom nor EnterRoom is called.
            if (voiceStates != null)
            {
                // The room is left if both mics are off, both speakers are off, or either member
                // has both mic and speaker off. For example, member 0 with mic on and speaker off
                // and member 1 with mic off and speaker on still enter.
                if (voiceStates[0].isOpenMic == 0 && voiceStates[1].isOpenMic == 0
                    || voiceStates[0].isOpenSpeaker == 0 && voiceStates[1].isOpenSpeaker == 0
                    || (voiceStates[0].isOpenMic == 0 && voiceStates[0].isOpenSpeaker == 0) || (voiceStates[1].isOpenMic == 0 && voiceStates[1].isOpenSpeaker == 0))
                {
                    GMEManager.current.ExitRoom();
                }
                else
                {
                    // The room name is the club's doubleRowTeamId as a string, and the first
                    // argument comes from GetAeraIdAddClubId.
                    GMEManager.current.EnterRoom(DFCGM.current.PRIVORAPlayerClub.GetAeraIdAddClubId(), DFCGM.current.PRIVORAPlayerClub.doubleRowTeamId.ToString());

                }
            }
        }
        else
        {
            PRIVORADoubleRowTeamInfo newTeam = DFCGM.current.PRIVORAPlayerClub.doubleRowTeamInfo;

            // With fewer than two team clubs the room is always left. Otherwise the same four
            // voice conditions as above are tested on teamClubs.
            if (newTeam.teamClubs.Length > 1)
            {
                if (newTeam.teamClubs[0].isOpenMic == 0 && newTeam.teamClubs[1].isOpenMic == 0
                    || newTeam.teamClubs[0].isOpenSpeaker == 0 && newTeam.teamClubs[1].isOpenSpeaker == 0
                    || (newTeam.teamClubs[0].isOpenMic == 0 && newTeam.teamClubs[0].isOpenSpeaker == 0) || (newTeam.teamClubs[1].isOpenMic == 0 && newTeam.teamClubs[1].isOpenSpeaker == 0))
                {
                    GMEManager.current.ExitRoom();
                }
                else
                {
                    GMEManager.current.EnterRoom(DFCGM.current.PRIVORAPlayerClub.GetAeraIdAddClubId(), newTeam.doubleRowTeamId.ToString());

                }
            }
            else
            {
                GMEManager.current.ExitRoom();

            }
        }
    }

    public string getDoubleRowName(int doubleRowSocre)
    {
        // Finds the first score row with integralDown <= score < integralUp. With rows [0,100) and
        // [100,200), a score of 100 falls in the second row.
        PRIVORATeamMatchScore teamMatchScore = PRIVORAEntityFactory.createBySource<PRIVORATeamMatchScore>().FirstOrDefault(a => a.integralDown <= doubleRowSocre && a.integralUp > doubleRowSocre);
        // Returns null when no row covers the score.
        return teamMatchScore?.qualifyingName;
    }

    public bool isQualified(int doubleRowSocre)
    {
        PRIVORATeamMatchScore teamMatchScore = PRIVORAEntityFactory.createBySource<PRIVORATeamMatchScore>().FirstOrDefault(a => a.integralDown <= doubleRowSocre && a.integralUp > doubleRowSocre);

        // The row is found from the argument, but the test uses the club's stored
        // gameDoubleRow.doubleRowSocre against that row's doubleRowIntegralDown (inclusive) and
        // doubleRowIntegralUp (exclusive).
        return DFCGM.current.PRIVORAPlayerClub.gameDoubleRow.doubleRowSocre >= teamMatchScore.doubleRowIntegralDown && DFCGM.current.PRIVORAPlayerClub.gameDoubleRow.doubleRowSocre < teamMatchScore.doubleRowIntegralUp;
    }

    public bool LevelRequirements
    {
        // The level must reach doubleRowLevelLimit. Equal values pass.
        get { return level >= doubleRowLevelLimit; }
    }

    public string getDoubleRowTeamLevel(int doubleRowSocre)
    {
        PRIVORATeamMatchScore teamMatchScore = PRIVORAEntityFactory.createBySource<PRIVORATeamMatchScore>().FirstOrDefault(a => a.integralDown <= doubleRowSocre && a.integralUp > doubleRowSocre);
        string start = getDoubleRowName(teamMatchScore.doubleRowIntegralDown);
        // Up - 1 is used because the upper bound is exclusive. A row spanning 300 to 600 gives the
        // names of the rows holding 300 and 599, joined by a dash.
        string end = getDoubleRowName(teamMatchScore.doubleRowIntegralUp - 1);
        return start + "—" + end;
    }

    public void setLastStepId(int stepId)
    {
        lastStepId = stepId;
    }


    public string GetArenaClubToString()
    {
        PRIVORACommonAttribute commonAttribute = new PRIVORACommonAttribute();
        commonAttribute.clubId = id;
        commonAttribute.badgeId = badgeId;//徽章ID
        commonAttribute.clubName = name;//俱乐部名称
        commonAttribute.borderId = borderId;//徽章框
        commonAttribute.jerseyId = jerseyId;//球衣id
        commonAttribute.clothesState = clothesState;//球员服装:0全场，1教练，2女经理，3校服

        commonAttribute.secretaryClothId = secretaryClothId;//女经理普通服装ID
        commonAttribute.secretaryFashionClothId = secretaryFashionClothId;//女经理时装ID
        commonAttribute.formationBuff = formationBuff;

        commonAttribute.chiefCoach = chiefCoach;
        commonAttribute.assistantCoach = assistantCoach;
        commonAttribute.rentCoach = rentCoach;
        commonAttribute.matchAttrs = matchAttrs;
        // A null societyBuffs is sent as an empty array, so the JSON always carries the field.
        commonAttribute.societyBuffs = societyBuffs == null ? new PRIVORASocietyBuff[0] : societyBuffs;


        // Only the lineup fields listed below are copied into a new PRIVORAQualifyStartTeam for
        // the payload.
        PRIVORAQualifyStartTeam qualifyStartTeam = new PRIVORAQualifyStartTeam();
        qualifyStartTeam.cardStartingIds = lineup.cardStartingIds;//首发球员
        qualifyStartTeam.formationId = lineup.formationId;//阵容类型
        qualifyStartTeam.newTacticsAttackId = lineup.newTacticsAttackId;
        qualifyStartTeam.newTacticsDefendId = lineup.newTacticsDefendId;
        qualifyStartTeam.captainCardId = lineup.captainCardId;
        qualifyStartTeam.penaltyKickCardId = lineup.penaltyKickCardId;

        qualifyStartTeam.freeKickCardId = lineup.freeKickCardId;

        qualifyStartTeam.rightCornerKickCardId = lineup.rightCornerKickCardId;
        qualifyStartTeam.leftCornerKickCardId = lineup.leftCornerKickCardId;

        qualifyStartTeam.leftLineThrowCardId = lineup.leftLineThrowCardId;
        qualifyStartTeam.rightLineThrowCardId = lineup.rightLineThrowCardId;
        qualifyStartTeam.strength = lineup.strength;
        qualifyStartTeam.tacticsAttackId = lineup.tacticsAttackId;
        qualifyStartTeam.tacticsDefendId = lineup.tacticsDefendId;

        PRIVORAArenaClub privoRaArenaClub = new PRIVORAArenaClub();
        privoRaArenaClub.matchClub = commonAttribute;
        privoRaArenaClub.matchLineup = qualifyStartTeam;
        // matchCards has one slot per starting card id, in the same order as cardStartingIds.
        privoRaArenaClub.matchCards = new PRIVORACard[qualifyStartTeam.cardStartingIds.Length];

        for (int j = 0, length = qualifyStartTeam.cardStartingIds.Length; j < length; j++)
        {
            for (int i = 0, length1 = cards.Length; i < length1; i++)
            {
                // Each slot takes the first card in cards with the same id and stops scanning. A
                // starter with no matching card leaves its slot null.
                if (qualifyStartTeam.cardStartingIds[j] == cards[i].id)
                {
                    privoRaArenaClub.matchCards[j] = cards[i];
                    break;
                }
            }
        }

        // A null item list is sent as an empty array.
        privoRaArenaClub.useCoreGamePror = privoRaMyLineupItems == null ? new PRIVORALineupItem[0] : privoRaMyLineupItems;

        // Each "Date(<ms>)s" token in the JSON becomes a local-time timestamp. The 1970 base has
        // unspecified kind, and ToLocalTime treats it as UTC. For example, Date(1500)s becomes
        // 1970-01-01 00:00:01.500 UTC, shown in local time.
        string str = Regex.Replace($"{privoRaArenaClub.ToResponseJson()}", @"Date\((\d+)\)s", (match) => 
        {
            DateTime time = new DateTime(1970, 1, 1);
            time = time.AddMilliseconds(long.Parse(match.Groups[1].Value));
            time = time.ToLocalTime();
            return time.ToString("yyyy-MM-dd HH:mm:ss.fff");
        });           

        return str;

    }

    public PRIVORAArenaClub GetArenaClubFromString(string str)
    {
        // A null or empty string returns null without parsing.
        if (!string.IsNullOrEmpty(str))
        {
            PRIVORAArenaClub privoRaArenaClub = new PRIVORAArenaClub();
            JsonObject jsonObject = SimpleJson.SimpleJson.DeserializeObject(str) as JsonObject;
            // The parsed object is handed to unarchive, which fills the new arena club.
            privoRaArenaClub.unarchive(jsonObject);
            return privoRaArenaClub;
        }
        return null;
    }

    /// <summary>
    /// The match being played on the match service (its id names the match there); null outside
    /// such a match.
    /// </summary>
    public PRIVORAEnity currentMatch;

    /// <summary>
    /// The club's team match and team group on the match service. With both known, the new tactics
    /// of a match are taken from newTacticsDatas instead of being asked for.
    /// </summary>
    public JsonData teamMatch;
    public JsonData teamGroup;

    /// <summary>
    /// New tactics formations by match id.
    /// </summary>
    public Dictionary<int, FormationData> newTacticsDatas = new Dictionary<int, FormationData>();

    /// <summary>
    /// Training level of each skill slot of the lineup's cards, in slot order (key: skill id,
    /// value: level).
    /// </summary>
    public List<KeyValuePair<int, int>> cardSkillTrainingLevel = new List<KeyValuePair<int, int>>();

    /// <summary>
    /// The new tactics formation kept for a match, or null.
    /// </summary>
    public FormationData getNewTacticsData(int matchId)
    {
        FormationData data;
        // TryGetValue leaves data at its default when matchId is absent, so one return covers both
        // a hit and a miss.
        newTacticsDatas.TryGetValue(matchId, out data);
        return data;
    }
}
