/*
 * Copies a response held in these fields into GM.current.playerClub and raises refresh flags for
 * pushed message ids. Every int field of SyncToMemoryObject starts at -99 and name starts as an
 * empty string, so syncToMemory writes only values that differ from those markers. Arrays and
 * objects are written only when non-null, and the rest of the club is left alone. Cards are merged
 * by id: existing ones are updated in place, while unknown ones are appended and then passed to
 * resetCardFetter. The wrappers below set their route in the constructor, and their overrides call
 * the base first before copying any of their own fields that are not -99.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;

public class SyncToMemoryObject : CCAsyncNetEntity
{
    [CCAsyncResponse] public string name = "";
    [CCAsyncResponse] public int level = -99;
    [CCAsyncResponse] public int money = -99;
    [CCAsyncResponse] public int energy = -99;
    [CCAsyncResponse] public int curMaxEnergy = -99;
    [CCAsyncResponse] public int createState = -99;
    [CCAsyncResponse] public int cupYoung = -99;
    [CCAsyncResponse] public int diamond = -99;
    [CCAsyncResponse] public int expedition = -99;
    [CCAsyncResponse] public int badgeId = -99;
    [CCAsyncResponse] public int honorNumbers = -99;
    [CCAsyncResponse] public int popularityNumbers = -99;
    [CCAsyncResponse] public int cupNumbers = -99;
    [CCAsyncResponse] public int leagueNumbers = -99;
    [CCAsyncResponse] public int societyCount = -99;
    [CCAsyncResponse] public int societySum = -99;
    [CCAsyncResponse] public int goldenAwardsNumber = -99;
    [CCAsyncResponse] public int career = -99;
    [CCAsyncResponse] public int eliteCareer = -99;
    [CCAsyncResponse] public int tower = -99;
    [CCAsyncResponse] public int specialTotal = -99;
    [CCAsyncResponse] public int rank = -99;
    [CCAsyncResponse] public int secretaryClothId = -99;
    [CCAsyncResponse] public int secretaryFashionClothId = -99;
    [CCAsyncResponse] public int qualifyRank = -99;
    [CCAsyncResponse] public int qualifyRankMax = -99;
    [CCAsyncResponse] public int bgImageId = -99;//区分俱乐部界面的管理层头像背景

    [CCAsyncResponse] public Item[] items;
    [CCAsyncResponse] public FreeArmor[] freeArmors;
    [CCAsyncResponse] public Card[] cards;
    [CCAsyncResponse] public MatchCareer matchCareer;
    [CCAsyncResponse] public MatchTopspeed[] matchTopspeed;
    [CCAsyncResponse] public MatchTrain[] matchTrain;
    [CCAsyncResponse] public MatchWarmUp[] matchWarmUp;
    [CCAsyncResponse] public string[] pushMessageIds;
    [CCAsyncResponse] public int[] cloths;
    [CCAsyncResponse] public int[] secretaryCloths;
    [CCAsyncResponse] public SecretaryFashionCloth[] secretaryFashionCloths;
    [CCAsyncResponse] public int[] badges;
    [CCAsyncResponse] public TotalCards[] totalCards;

    /// <summary>
    /// Scratch list of cards not yet in the club, created on first use. It is filled during the
    /// card merge and cleared once resetCardFetter has run.
    /// </summary>
    [CCIgnore] private List<Card> newCards;
    /// <summary>
    /// Each name is read with getValue on this object and written with setValue on the player club,
    /// so every entry must name an int member on both. qualifyRank, qualifyRankMax and the
    /// secretary ids are not listed and are handled separately below.
    /// </summary>
    static string[] props_ = new string[] { "vipLevel", "exp", "level", "money", "energy", "curMaxEnergy", "createState", "diamond", "expedition", "badgeId", "honorNumbers", "popularityNumbers", "cupNumbers", "societyCount", "societySum", "career", "eliteCareer",
    "cupYoung", "tower", "specialTotal", "rank", "bgImageId", "leagueNumbers", "goldenAwardsNumber"};
    [CCAsyncResponse] public int vipLevel = -99;
    [CCAsyncResponse] public int exp = -99;
    /// <summary>
    /// Works from whatever the fields hold when called. Each block is guarded so that -99, null or
    /// an empty name leaves the matching club value unchanged.
    /// </summary>
    public virtual void syncToMemory()
    {
        for (int i=0; i<props_.Length; ++i)
        {
            string prop = props_[i];
            int value = getValue<int>(prop);
            // -99 is the initial marker, so an untouched field is skipped. For example, money at
            // -99 and level at 12 update only level.
            if (value == -99)
                continue;
            GM.current.playerClub.setValue(prop, value);
        }
        if(qualifyRank != -99)
        {
            GM.current.playerClub.qualifyRank = qualifyRank;
        }
        if (qualifyRankMax != - 99)
        {
            GM.current.playerClub.qualifyRankMax = qualifyRankMax;
        }
        if (cloths != null)
        {
            GM.current.playerClub.cloths = cloths;
        }
        // -1 is skipped as well as -99 for both secretary ids. A real id is stored first, and
        // syncLineup is called after it.
        if(secretaryClothId != -99 && secretaryClothId != -1)
        {
            GM.current.playerClub.secretaryClothId = secretaryClothId;
            GM.current.playerClub.syncLineup();
        }
        if (secretaryCloths != null)
        {
            GM.current.playerClub.secretaryCloths = secretaryCloths;
        }
        if(secretaryFashionClothId != -99 && secretaryFashionClothId != -1)
        {
            GM.current.playerClub.secretaryFashionClothId = secretaryFashionClothId;
            GM.current.playerClub.syncLineup();
        }
        if (secretaryFashionCloths != null)
        {
            GM.current.playerClub.secretaryFashionCloths = secretaryFashionCloths;
        }
        if (badges != null)
        {
            GM.current.playerClub.badges = badges;
        }
        // An empty name counts as absent, the same as the initial value.
        if (name != "")
        {
            Debug.Log("name:" + name);
            GM.current.playerClub.name = name;
        }
        if (matchCareer != null)
        {
            GM.current.playerClub.matchCareer = matchCareer;
        }
        if (matchTopspeed!=null)
        {
            GM.current.playerClub.matchTopspeed = matchTopspeed;
        }
        if (items != null)
        {
            GM.current.playerClub.syncItems(items);
            // The ticket item is read after syncItems has replaced the items, and a count of 0 or
            // below is stored as 0.
            GM.current.playerClub.scoutTicket = (GM.current.playerClub.getScoutTicketItem().number > 0) ? GM.current.playerClub.getScoutTicketItem().number : 0;
        }
        if (freeArmors != null)
        {
            GM.current.playerClub.syncFreeArmor(freeArmors);
        }

        // Set when any response card has an id not yet in the club; it gates the resetCardFetter
        // call after the merge.
        bool notNewCardsEmpty = false;
        if (cards != null)
        {
            if (newCards == null)
                newCards = new List<Card>();
            else
                newCards.Clear();
			
			// Works on a copied list so new cards can be appended, but the Card objects are
			// shared, so updates through found change the club's cards directly. For example, club
			// ids 1,2 and response ids 2,5 update card 2 in place, append 5 and end as 1,2,5.
			List<Card> newC = GM.current.playerClub.cards.ToList();

            for (int i = 0; i < cards.Length; i++)
            {
                var newItem = cards[i];
                var found = newC.FirstOrDefault(a => a.id == newItem.id);
                // 新的卡牌要增加卡牌并计算卡位
                if (found == null)
                {
                    notNewCardsEmpty = true;
                    // New cards get calArmor before being stored and are also collected in
                    // newCards for the fetter reset below.
                    newItem.calArmor();
                    newCards.Add(newItem);
					
					newC.Add(newItem);
                }
                else
                {
                    // Every int response member except id is copied by name unless it is -99, and
                    // calArmor reruns after each copied value.
                    foreach (string name in newItem.getSerializMemberNames<CCAsyncResponseAttribute, int>(true))
                    {
                        if (name == "id")
                            continue;//因为用id作键值，不存在int.MinValue
                        int newValue = newItem.getValue<int>(name);
                        if (newValue == -99)
                            continue;
                        found.setValue(name, newValue);
                        found.calArmor();
                    }
                    // Each freeArmorExtra slot is replaced only when the response carries it; a
                    // null keeps the stored one.
                    if (newItem.freeArmorExtra1 != null)
                    {
                        found.freeArmorExtra1 = newItem.freeArmorExtra1;
                    }
                    if (newItem.freeArmorExtra2 != null)
                    {
                        found.freeArmorExtra2 = newItem.freeArmorExtra2;
                    }
                    if (newItem.freeArmorExtra3 != null)
                    {
                        found.freeArmorExtra3 = newItem.freeArmorExtra3;
                    }
                    if (newItem.freeArmorExtra4 != null)
                    {
                        found.freeArmorExtra4 = newItem.freeArmorExtra4;
                    }
                    if (newItem.freeArmorExtra5 != null)
                    {
                        found.freeArmorExtra5 = newItem.freeArmorExtra5;
                    }
                    if (newItem.freeArmorExtra6 != null)
                    {
                        found.freeArmorExtra6 = newItem.freeArmorExtra6;
                    }
                    if (newItem.state != -99)
                    {
                        found.state = newItem.state;
                    }

                    // Fetter data merges only when the response has entries. If the stored array
                    // is null, empty or shorter, it is replaced by six fresh entries and its old
                    // contents are dropped. Response index j then overwrites stored index j.
                    if (newItem.cardFetterServerAttributes  != null && newItem.cardFetterServerAttributes .Length != 0)
                    {
                        if(found.cardFetterServerAttributes  == null || found.cardFetterServerAttributes .Length == 0 || found.cardFetterServerAttributes .Length < newItem.cardFetterServerAttributes.Length)
                        {
                            found.cardFetterServerAttributes = new CardFetterServerAttribute[6];
                            for(int j = 0; j < found.cardFetterServerAttributes.Length; j++)
                            {
                                if (found.cardFetterServerAttributes[j] == null)
                                    found.cardFetterServerAttributes[j] = new CardFetterServerAttribute();
                            }
                        }

                        for(int j = 0; j < newItem.cardFetterServerAttributes.Length; j++)
                        {
                            var fetterId = newItem.cardFetterServerAttributes[j].getValue<int>("fetterId");
                            found.cardFetterServerAttributes[j].setValue("fetterId", fetterId);
                            
                            for(int z = 0; z < CardBase.AttributeNames.Length; z++)
                            {
                                // The attribute is read as a float and cast to int, so 2.7 is
                                // stored as 2.
                                var addValue = (int)newItem.cardFetterServerAttributes[j].getValue<float>(CardBase.AttributeNames[z]);
                                found.cardFetterServerAttributes[j].setValue(CardBase.AttributeNames[z], (int)addValue);
                            }
                        }

                    }
                }
            }
            // Assigning the merged array back is what makes the appended cards part of the club.
            GM.current.playerClub.cards = newC.ToArray();
        }
        if (totalCards != null)
        {
            // Replacing totalCards also clears allCardsRedPoint and reruns syncLineup.
            GM.current.playerClub.totalCards = totalCards;
            GM.current.playerClub.allCardsRedPoint = false;
            GM.current.playerClub.syncLineup();
        }

        // Runs after cards and totalCards are both stored and passes only the cards that were new
        // in this response.
        if (cards != null && notNewCardsEmpty)
        {
            notNewCardsEmpty = false;
            GM.current.playerClub.resetCardFetter(newCards.ToArray(), RefreshFetterType.AddCards);
            newCards.Clear();
        }

        //处理推送信息
        if (pushMessageIds != null && pushMessageIds.Length > 0)
        {
            // Each recognised push id sets its CCGlobalVariable flags to true. Unknown ids are
            // ignored, and no flag is cleared here.
            for (int i = 0; i < pushMessageIds.Length; ++i)
            {
                if (pushMessageIds[i] == "game.playerHandler.getEnergy")
                {
                }
                else if (pushMessageIds[i] == "game.mailHandler.getSysMail")
                {
                    CCGlobalVariable.isRefreshEamilRed_ = true;
                }
                else if (pushMessageIds[i] == "game.taskDailyHandler.getTaskDailyList")
                {
                    CCGlobalVariable.isRefreshDailyTask_ = true;
                    CCGlobalVariable.isRefreshDailyTaskRed_ = true;
                }
                else if (pushMessageIds[i] == "game.taskMainHandler.getTaskMainList")
                {
                    CCGlobalVariable.isRefreshMainTask_ = true;
                    CCGlobalVariable.isRefreshMainTaskRed_ = true;
                }
                else if (pushMessageIds[i] == "game.arenaHandler.getMatchLog")
                {
                    CCGlobalVariable.isRefreshMatchLogRed_ = true;
                }
                else if (pushMessageIds[i] == "game.shopHandler.getShopMystic")
                {
                    CCGlobalVariable.getShopMystic_ = true;
                }
                else if (pushMessageIds[i] == "game.shopHandler.getShopRich")
                {
                    CCGlobalVariable.getShopRich_ = true;
                }
                else if (pushMessageIds[i] == "game.playerHandler.getBorderInfo")
                {
                    CCGlobalVariable.getBorder_ = true;
                }
                else if (pushMessageIds[i] == "game.societyHandler.getClubSociety")
                {
                    CCGlobalVariable.joinSociety_ = true;
                }
                else if (pushMessageIds[i] == "game.chatHandler.getPaoMaInfo")
                {
                    CCGlobalVariable.paoMaInfo_ = true;
                }
            }
        }
    }
}
public class TopspeedWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int topspeed;
    [CCAsyncResponse]
    public int week;
    /// <summary>
    /// Hides the inherited matchTopspeed: base.syncToMemory reads the inherited field, while the
    /// override below reads this one.
    /// </summary>
    [CCAsyncResponse]
    public MatchTopspeed[] matchTopspeed;

    //匹配速度赛场次排序改造
    [CCAsyncResponse]
    public int isOpenTopSpeed = -99;
    [CCAsyncResponse]
    public int closeTopSpeedTime = -99;
    [CCAsyncResponse]
    public int isTwelve = -99;
    [CCAsyncResponse]
    public int maxTopSpeedCount = -99;
    [CCAsyncResponse]
    public int topspeedOpenTimes = -99;

    [CCAsyncRequest]
    public int matchType;

    public TopspeedWrapper()
    {
        route = "game.matchHandler.getMatchInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        // Assigned without a null check, so a null value here sets the club's list to null, unlike
        // the guarded copy in the base.
        GM.current.playerClub.matchTopspeed = matchTopspeed;

        //匹配速度赛场次排序改造
        if(isOpenTopSpeed != -99)
        {
            // Each of these top-speed fields is copied only when it differs from -99.
            GM.current.playerClub.isOpenTopSpeed = isOpenTopSpeed;
        }
        if(closeTopSpeedTime != -99)
        {
            GM.current.playerClub.closeTopSpeedTime = closeTopSpeedTime;
        }
        if(maxTopSpeedCount != -99)
        {
            GM.current.playerClub.maxTopSpeedCount = maxTopSpeedCount;
        }
        if(topspeedOpenTimes != -99)
        {
            GM.current.playerClub.topspeedOpenTimes = topspeedOpenTimes;
        }
    }
}
/// <summary>
/// Repeats TopspeedWrapper's four -99-guarded top-speed fields under a different route, without its
/// matchTopspeed handling.
/// </summary>
public class StartTopSpeedWrapper: SyncToMemoryObject
{
    //匹配速度赛场次排序改造
    [CCAsyncResponse]
    public int isOpenTopSpeed = -99;
    [CCAsyncResponse]
    public int closeTopSpeedTime = -99;
    [CCAsyncResponse]
    public int maxTopSpeedCount = -99;
    [CCAsyncResponse]
    public int topspeedOpenTimes = -99;

    public StartTopSpeedWrapper()
    {
        route = "game.matchHandler.startTopSpeed";
    }
    
    public override void syncToMemory()
    {
        base.syncToMemory();
        
        //匹配速度赛场次排序改造
        if(isOpenTopSpeed != -99)
        {
            GM.current.playerClub.isOpenTopSpeed = isOpenTopSpeed;
        }
        if(closeTopSpeedTime != -99)
        {
            GM.current.playerClub.closeTopSpeedTime = closeTopSpeedTime;
        }
        if(maxTopSpeedCount != -99)
        {
            GM.current.playerClub.maxTopSpeedCount = maxTopSpeedCount;
        }
        if(topspeedOpenTimes != -99)
        {
            GM.current.playerClub.topspeedOpenTimes = topspeedOpenTimes;
        }
    }
}
public class SweepTopSpeedMatchWrapper: SyncToMemoryObject
{
    [CCAsyncRequest]
    public int matchSmallId;
    [CCAsyncRequest]
    public int sweepCount;

    /// <summary>
    /// syncToMemory below copies only topspeedOpenTimes beyond the base fields, so sweepGroupArr
    /// stays on this wrapper.
    /// </summary>
    [CCAsyncResponse]
    public ItemGroup sweepGroupArr;
    
    //匹配速度赛场次排序改造
    [CCAsyncResponse]
    public int topspeedOpenTimes = -99;

    public SweepTopSpeedMatchWrapper()
    {
        route = "game.matchHandler.sweepTopSpeedMatch";
    }
    
    public override void syncToMemory()
    {
        base.syncToMemory();
        
        //匹配速度赛场次排序改造
        if(topspeedOpenTimes != -99)
        {
            GM.current.playerClub.topspeedOpenTimes = topspeedOpenTimes;
        }
    }
}
public class WearArmorWrapper : SyncToMemoryObject
{

    /// <summary>
    /// cardId and armorIndex are request fields. The override only calls the base, so any cards in
    /// the response go through the shared merge.
    /// </summary>
    [CCAsyncRequest]
    public int cardId;
    [CCAsyncRequest]
    public string armorIndex;

    public WearArmorWrapper()
    {
        route = "game.cardHandler.cardWearArmor";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
public class YoungCupMatchWrapper : SyncToMemoryObject
{
    public YoungCupMatchWrapper()
    {
        route = "game.matchHandler.challengeMatch";
    }

    /// <summary>
    /// The request value is held only in encoded form here. careerSmallId decodes it with
    /// decryptInt on each read and encodes it with encryptInt on each write, and matchType_ works
    /// the same way.
    /// </summary>
    long careerSmallId_;
    [CCAsyncRequest]
    [CCEncrypt]
    public int careerSmallId
    {
        get { return decryptInt(careerSmallId_); }
        set { careerSmallId_ = encryptInt(value); }
    }

    long matchType_;
    [CCAsyncRequest]
    [CCEncrypt]
    public int matchType
    {
        get { return decryptInt(matchType_); }
        set { matchType_ = encryptInt(value); }
    }


    [CCAsyncResponse]
    public int outputItemsCount;

}
/// <summary>
/// Adds no members and behaves as MatchSettlementWrapper under its own type name.
/// </summary>
public class YoungCupMatchOutputWrapper : MatchSettlementWrapper
{
}
