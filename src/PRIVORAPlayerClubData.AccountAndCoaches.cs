/*
 * Holds the client's club account state as a partial class on top of PRIVORATeamData: many fields
 * filled from the server and marked PRIVORAAsyncResponse, plus helpers that read or edit the coach
 * array. Edits to coaches go through coachs, which AddCoach and DelectCoach rebuild as new arrays.
 * chiefCoach, assistantCoach and rentCoachCommunity cache the entries that hold each role;
 * InitMyCoaches fills these caches from coachs, and UpdateCoachIdentity keeps them in step when
 * roles change. getUseTime and isCoachSameClubOrCountry scan a coach array for the three roles and
 * then compare country and team ids between paired roles. Other helpers page a sorted society
 * list, resolve id lists against allCards, and compare energy against match costs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

/// <summary>
/// 客户端的主控制台数据
/// </summary>
public partial class PRIVORAPlayerClubData : PRIVORATeamData, IDFCDataEventListener
{
    /// <summary>
    /// 月卡信息
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime monthOfCardEndTime = PRIVORAObj.default_time;

    /// <summary>
    /// 结束转自动时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime endPayToFreeTime = PRIVORAObj.default_time;

    /// <summary>
    /// 记录最终体力时间（暂时使用）
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime energyTime = PRIVORAObj.default_time;

    /// <summary>
    /// 免广告类型
    /// </summary>
    public int lineupBuffTicket = -99;
    [PRIVORAAsyncResponse]
    public int addDaimond = -99;
    [PRIVORAAsyncResponse]
    public int addMoney = -99;

    /// <summary>
    /// 排位赛可用时间
    /// </summary>
    public DateTime qualifyTime = PRIVORAObj.default_time;

    /// <summary>
    /// 距排位赛可用时间
    /// </summary>
    public int qualifySeconds = -99;

    /// <summary>
    /// 排位赛冷却时间
    /// </summary>
    public DateTime qualifyCoutdown = PRIVORAObj.default_time;

    /// <summary>
    /// 世界排名
    /// </summary>
    [PRIVORAAsyncResponse]
    public int worldRank = -99;

    /// <summary>
    /// 赛季剩余时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public int surplusTime = -99;

    /// <summary>
    /// 满体力
    /// </summary>
    public int fullEnergy = 100;

    /// <summary>
    /// 冠名球队
    /// </summary>
    [PRIVORAAsyncResponse]
    public int captionClubId = -99;

    public PRIVORAPageState pageState = PRIVORAPageState.league;

    public int cupNumberOld = -99;

    [PRIVORAAsyncResponse]
    public int societyId = -99;
    [PRIVORAAsyncResponse]
    public int societyPrivilegeId = -99;
    [PRIVORAAsyncResponse]
    public int freeExitLevel = -99;

    public int isShowLeagueUp = -99;

    [CCAsyncResponse]
    public int debugCodeId = -99;

    /// <summary>
    /// Lower bound for robot club ids: isRobot treats any clubId at or above this value as a robot,
    /// so 100000000 counts as a robot and 99999999 does not.
    /// </summary>
    private int robotIdStart = 100000000;
    public bool isGM()
    {
        return true;
    }
    #region 排位赛
    /// <summary>
    /// 体力不足
    /// </summary>
    public bool qualifyEnergyNotEnough
    {
        get
        {
            // True only when the qualify match cost is strictly greater than current energy; an
            // equal amount counts as enough, e.g. a cost of 5 with energy 5 gives false.
            return qualifyMatchUseEnergy > energy;
        }
    }

    /// <summary>
    /// 体力不足
    /// </summary>
    public bool teamEnergyNotEnough
    {
        get
        {
            // Same strict comparison as the qualify check, but against the team match cost; a cost
            // of 6 with energy 5 gives true.
            return teamMatchUseEnergy > energy;
        }
    }
    #endregion

    //获取第一次充值补偿发放道具类型（sql方式保存）
    public string[] getiFirstLargess()
    {
        // paymentFirstLargess is treated as a bracketed comma list; input shorter than 2
        // characters gives an empty array. Example: "[3,5]" is trimmed to "3,5" and split into
        // {"3","5"}, while "[]" is trimmed to an empty string and stays an empty array.
        string str = paymentFirstLargess;
        string[] firstLargess = new string[0];
        if (str.Length >= 2)
        {
            //去除前后[]方法
            str = str.Substring(1, paymentFirstLargess.Length - 2);
            // Splitting an empty string on ',' would give one empty element instead of none, so
            // the empty body is skipped.
            if (!str.Equals(""))
                firstLargess = str.Split(',');
        }

        return firstLargess;
    }

    /// <summary>
    /// clothId holds no storage of its own: it reads and writes jerseyId, so both names always show
    /// the same value.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int clothId
    {
        get
        {
            return jerseyId;
        }
        set
        {
            jerseyId = value;
        }
    }

    //判断更新数据状态
    public bool UpLoadData()
    {
        //返回数据正常值
        const int iUpLoadState = 1;
        // Only an upLoadState of exactly 1 counts as a normal upload; every other value returns
        // false.
        return upLoadState == iUpLoadState;
    }
    /// <summary>
    /// 是否是在uploadstate上传服务器的数据
    /// </summary>
    public bool toServer()
    {
        // Server upload applies only when the match type is none of the four listed local modes
        // and roomId is above zero. roomId's initial value of -99 therefore fails this check until
        // a room is assigned.
        return (matchType != PRIVORAGameMatchType.FetterGuide && matchType != PRIVORAGameMatchType.Practice && matchType != PRIVORAGameMatchType.Novice && matchType != PRIVORAGameMatchType.Tower && roomId > 0);
    }
    public bool isRobot(int clubId)
    {
        return clubId >= robotIdStart;
    }

    /// <summary>
    /// Keeps only the IsNormalCoach entries of coachs and orders them by quality, highest first. A
    /// null coachs gives an empty array, not null.
    /// </summary>
    public PRIVORACoach[] GetNormalCoachs()       //获取普通教练
    {
        List<PRIVORACoach> myCoachList = new List<PRIVORACoach>();
        if (coachs != null)
        {
            //分开显示球队和教练
            int coachCount = coachs.Length;
            for (int i = 0; i < coachCount; i++)
                if (coachs[i].IsNormalCoach)
                    myCoachList.Add(coachs[i]);
        }
        return myCoachList.OrderByDescending(coach => coach.quality).ToArray();
    }
    /// <summary>
    /// Returns exactly what GetNormalCoachs returns, with no extra lineup filter.
    /// </summary>
    public PRIVORACoach[] GetLineUpNormalCoachs()       //获取普通教练
    {
        return GetNormalCoachs();
    }
    /// <summary>
    /// Rebuilds coachs without any entry whose id equals deleteId, so all duplicates of that id go.
    /// An unknown id leaves the contents as they were but still swaps in a new array. Role caches
    /// such as chiefCoach are not touched here, so a caller that deletes a coach holding a role
    /// must clear that role as well, as UpdateRentCoach does for the rent slot.
    /// </summary>
    public void DelectCoach(int deleteId)          //删除一个教练
    {
        if (coachs != null)
        {
            List<PRIVORACoach> coachList = new List<PRIVORACoach>();

            int coachLength = coachs.Length;
            for (int i = 0; i < coachLength; i++)
            {
                if (coachs[i].id != deleteId)          //如果不相等则添加进去
                    coachList.Add(coachs[i]);
            }

            coachs = coachList.ToArray();
        }
    }
    /// <summary>
    /// Appends newCoach at the end of a fresh array that copies the old entries. No check for a
    /// repeated id is made, and a null coachs becomes a one-element array.
    /// </summary>
    public void AddCoach(PRIVORACoach newCoach)         //添加一个新教练
    {
        List<PRIVORACoach> coachList = new List<PRIVORACoach>();
        if (coachs != null)
        {
            List<PRIVORACoach> oldCoaches = coachs.ToList<PRIVORACoach>();           //先把原有的加入进去
            coachList.AddRange(oldCoaches);
        }

        coachList.Add(newCoach);
        coachs = coachList.ToArray();
    }
    /// <summary>
    /// For each incoming coach, finds the local coach with the same id and copies over its
    /// identity, then moves the role caches to match. Incoming ids with no local match are ignored,
    /// and a null argument or a null coachs does nothing.
    /// </summary>
    public void UpdateCoachIdentity(PRIVORACoach[] changeCoachs)        //改变教练身份
    {
        if (changeCoachs == null || coachs == null)                     //如果数组为空则不需要改变
            return;

        int changeCoachsLength = changeCoachs.Length;
        for (int i = 0; i < changeCoachsLength; i++)
        {
            int myCoachsLength = coachs.Length;
            for (int k = 0; k < myCoachsLength; k++)
            {
                if (changeCoachs[i].id == coachs[k].id)     //如果有相对于的教练
                {
                    coachs[k].identity = changeCoachs[i].identity;              //赋予新的状态

                    // The old role is cleared before the new one is set. Without this, a chief
                    // demoted to assistant would stay cached as chief while also being cached as
                    // assistant.
                    if (isChiefCoach(changeCoachs[i].id))
                        SetChiefCoach(null);
                    else if (isAssistantCoach(changeCoachs[i].id))
                        SetAssistantCoach(null);

                    // The cache receives the incoming changeCoachs object, not the local coachs[k]
                    // entry whose identity was just updated.
                    if (changeCoachs[i].IsChiefCoach)               //变更为主教练
                        SetChiefCoach(changeCoachs[i]);

                    else if (changeCoachs[i].IsAssistantCoach)      //变更为副教练
                        SetAssistantCoach(changeCoachs[i]);
                    // Stops at the first local match, so if an id appears twice in coachs only its
                    // first entry gets the new identity.
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Linear search that returns the first coach whose id matches, or null when nothing matches or
    /// coachs is null.
    /// </summary>
    public PRIVORACoach GetCoachById(int coachId)   //根据Id寻找教练
    {
        if (coachs != null)
        {
            int coachsLength = coachs.Length;
            for (int i = 0; i < coachsLength; i++)
                if (coachId == coachs[i].id)
                    return coachs[i];
        }
        return null;
    }
    /// <summary>
    /// Scans coachs and caches the chief, assistant and rent entries by their identity flags; if
    /// several share a role, the last one wins. Nothing is reset first, so a role with no holder in
    /// coachs keeps whatever was cached before.
    /// </summary>
    public void InitMyCoaches()         //初始化本地的教练
    {
        if (coachs != null)
        {
            //先获取新数据
            int coachsLength = coachs.Length;
            for (int i = 0; i < coachsLength; i++)
            {
                if (coachs[i].IsChiefCoach)
                    chiefCoach = coachs[i];
                if (coachs[i].IsAssistantCoach)
                    assistantCoach = coachs[i];
                if (coachs[i].IsRentCoach)
                    rentCoachCommunity = coachs[i];
            }
        }
    }
    /// <summary>
    /// Calling with no argument clears the chief cache; UpdateCoachIdentity relies on this to drop
    /// a coach's old role.
    /// </summary>
    public void SetChiefCoach(PRIVORACoach chiefCoach_ = null)          //设置主教练
    {
        chiefCoach = chiefCoach_;
    }
    /// <summary>
    /// Checks the cached chief, not the identity field in coachs, so it is accurate only after
    /// InitMyCoaches or UpdateCoachIdentity has set the cache.
    /// </summary>
    public bool isChiefCoach(int id)            //判断是不是主教练
    {
        return chiefCoach != null && chiefCoach.id == id;
    }
    public void SetAssistantCoach(PRIVORACoach assistantCoach_ = null)	//设置副教练
    {
        assistantCoach = assistantCoach_;
    }
    public bool isAssistantCoach(int id)        //判断是不是副教练
    {
        return assistantCoach != null && assistantCoach.id == id;
    }
    /// <summary>
    /// Copies the account's own rent coach (rentCoachCommunity) into rentCoach, the slot that
    /// haveCoachLength counts. After UpdateRentCoach has cleared the own rent coach, this copies
    /// null.
    /// </summary>
    public void SetRentCoach()                  //设置租赁教练
    {
        rentCoach = rentCoachCommunity;
    }
    public void SetRentCoachCommunity(PRIVORACoach rentCoach_ = null)	//设置自己的租赁教练
    {
        rentCoachCommunity = rentCoach_;
    }
    /// <summary>
    /// Like isChiefCoach, this reads the cache (rentCoachCommunity), not the identities in coachs.
    /// </summary>
    public bool isRentCoach(int id)            //判断是不是租赁教练
    {
        return rentCoachCommunity != null && rentCoachCommunity.id == id;
    }
    /// <summary>
    /// Clears the own rent coach cache and removes that coach id from coachs; a null argument does
    /// nothing. rentCoach keeps its old value until SetRentCoach is called.
    /// </summary>
    public void UpdateRentCoach(PRIVORARemoveLeaseCoach removeLeaseCoach)     //更新租赁教练
    {
        if (removeLeaseCoach != null)
        {
            SetRentCoachCommunity(null);
            DelectCoach(removeLeaseCoach.coachId);
        }
    }
    /// <summary>
    /// Collects the non-null chief, assistant and rent coaches of teamData, in that order, into a
    /// new array of 0 to 3 elements. The shared tempCoachList is cleared at the start of each call,
    /// and the returned array is built from it by ToArray.
    /// </summary>
    public PRIVORACoach[] getCoaches(PRIVORATeamData teamData)
    {
        tempCoachList.Clear();
        if (teamData.chiefCoach != null)
            tempCoachList.Add(teamData.chiefCoach);
        if (teamData.assistantCoach != null)
            tempCoachList.Add(teamData.assistantCoach);
        if (teamData.rentCoach != null)
            tempCoachList.Add(teamData.rentCoach);
        return tempCoachList.ToArray();
    }
    List<PRIVORACoach> tempCoachList = new List<PRIVORACoach>();
    /// <summary>
    /// Builds a card skill from coach.skillId and returns its coachResId. A null coach, a skillId
    /// of zero or below, or a null skill returns 0.
    /// </summary>
    public int getCoachHeadIcon(PRIVORACoach coach)
    {
        int templateId = 0;
        if (coach != null && coach.skillId > 0)
        {
            PRIVORACardSkill bufferSkill = PRIVORAEntityFactory.create<PRIVORACardSkill>(coach.skillId);
            if (bufferSkill != null)
            {
                templateId = bufferSkill.coachResId;
            }
        }
        return templateId;
    }
    /// <summary>
    /// Takes the last chief, assistant and rent coach found in allCoachs by identity, skipping
    /// Undefined ones, and hands them to the four-argument overload. A null coach returns 0 without
    /// reading allCoachs; otherwise allCoachs must not be null.
    /// </summary>
    public int getUseTime(PRIVORACoach coach, PRIVORACoach[] allCoachs)
    {
        int useTime = 0;
        if (coach != null)
        {
            /** 搜索到三种教练*/
            PRIVORACoach chief = null;
            PRIVORACoach assistant = null;
            PRIVORACoach rent = null;
            for (int i = 0; i < allCoachs.Length; i++)
            {
                PRIVORACoach itemCoach = allCoachs[i];
                if (itemCoach.identity != (int)PRIVORACoachIdentity.Undefined)
                {
                    if (itemCoach.identity == (int)PRIVORACoachIdentity.ChiefCoach)
                        chief = itemCoach;
                    if (itemCoach.identity == (int)PRIVORACoachIdentity.AssistantCoach)
                        assistant = itemCoach;
                    if (itemCoach.identity == (int)PRIVORACoachIdentity.RentCoach)
                        rent = itemCoach;
                }
            }
            useTime = getUseTime(coach, chief, assistant, rent);
        }
        return useTime;
    }
    /// <summary>
    /// The base is 2 for a chief and 1 for an assistant or rent coach. One is added for each
    /// partner that shares countryId and one for each that shares teamId. A chief pairs with both
    /// the assistant and the rent coach; the other two pair only with the chief. Example: a chief
    /// whose assistant shares country and team, and whose rent coach shares only country, gets
    /// 2+2+1 = 5. Any other identity returns 0.
    /// </summary>
    public int getUseTime(PRIVORACoach coach, PRIVORACoach chief, PRIVORACoach assistant, PRIVORACoach rent)
    {
        int time = 0;
        if (coach != null)
        {
            if (coach.identity == (int)PRIVORACoachIdentity.ChiefCoach)
            {
                time = 2;
                //赋予副教练
                if (assistant != null)
                {
                    if (assistant.countryId == coach.countryId) //赋予同国家球队词条Buff
                        time++;
                    if (assistant.teamId == coach.teamId)       //赋予相同球队词条Buff
                        time++;
                }
                if (rent != null)
                {
                    //赋予租赁教练
                    if (rent.countryId == coach.countryId) //赋予同国家球队词条Buff
                        time++;
                    if (rent.teamId == coach.teamId)       //赋予相同球队词条Buff
                        time++;
                }
            }
            else if (coach.identity == (int)PRIVORACoachIdentity.AssistantCoach)
            {
                time = 1;
                //赋予主教练
                if (chief != null)
                {
                    if (chief.countryId == coach.countryId) //赋予同国家球队词条Buff
                        time++;
                    if (chief.teamId == coach.teamId)       //赋予相同球队词条Buff
                        time++;
                }
            }
            else if (coach.identity == (int)PRIVORACoachIdentity.RentCoach)
            {
                time = 1;
                //赋予主教练
                if (chief != null)
                {
                    if (chief.countryId == coach.countryId) //赋予同国家球队词条Buff
                        time++;
                    if (chief.teamId == coach.teamId)       //赋予相同球队词条Buff
                        time++;
                }
            }
        }
        return time;
    }
    /// <summary>
    /// 是否生效 
    /// </summary>
    /// <param name="coach"></param>
    /// <returns></returns>
    public bool isCoachSameClubOrCountry(PRIVORACoach coach, PRIVORACoach[] allCoachs)
    {
        bool sameClubOrCountry = false;
        if (coach != null)
        {
            /** 搜索到三种教练*/
            PRIVORACoach chief = null;
            PRIVORACoach assistant = null;
            PRIVORACoach rent = null;
            for (int i = 0; i < allCoachs.Length; i++)
            {
                PRIVORACoach itemCoach = allCoachs[i];
                if (itemCoach.identity != (int)PRIVORACoachIdentity.Undefined)
                {
                    if (itemCoach.identity == (int)PRIVORACoachIdentity.ChiefCoach)
                        chief = itemCoach;
                    if (itemCoach.identity == (int)PRIVORACoachIdentity.AssistantCoach)
                        assistant = itemCoach;
                    if (itemCoach.identity == (int)PRIVORACoachIdentity.RentCoach)
                        rent = itemCoach;
                }
            }
            if (coach.identity == (int)PRIVORACoachIdentity.ChiefCoach)
            {
                if (assistant != null)
                {
                    if (assistant.countryId == coach.countryId)
                        sameClubOrCountry = true;
                    if (assistant.teamId == coach.teamId)
                        sameClubOrCountry = true;
                }
                if (rent != null)
                {
                    if (rent.countryId == coach.countryId)
                        sameClubOrCountry = true;
                    if (rent.teamId == coach.teamId)
                        sameClubOrCountry = true;
                }
            }
            else if (coach.identity == (int)PRIVORACoachIdentity.AssistantCoach)
            {
                if (chief != null)
                {
                    if (chief.countryId == coach.countryId)
                        sameClubOrCountry = true;
                    if (chief.teamId == coach.teamId)
                        sameClubOrCountry = true;
                }
            }
            else if (coach.identity == (int)PRIVORACoachIdentity.RentCoach)
            {
                if (chief != null)
                {
                    if (chief.countryId == coach.countryId)
                        sameClubOrCountry = true;
                    if (chief.teamId == coach.teamId)
                        sameClubOrCountry = true;
                }
            }
        }
        return sameClubOrCountry;
    }
    /// <summary>
    /// Number of coaches owned, or 0 when coachs is null.
    /// </summary>
    public int CoachLength
    {
        get
        {
            if (coachs == null)
                return 0;
            return coachs.Length;
        }
    }
    /// <summary>
    /// 可以上场数
    /// </summary>
    public int haveCoachLength
    {
        get
        {
            // Counts filled lineup slots, 0 to 3: the lineup chief and assistant getters plus
            // rentCoach. haveTotalCoachLength gives the fixed maximum of 3.
            int myCoachsLength = 0;
            if (getLineupChiefCoach != null)
                myCoachsLength++;
            if (getLineupAssistantCoach != null)
                myCoachsLength++;
            if (rentCoach != null)
                myCoachsLength++;
            return myCoachsLength;
        }
    }
    public int haveTotalCoachLength
    {
        get
        {
            return 3;
        }
    }
    /// <summary>
    /// True if any entry has a buffId above zero. A null or empty array gives false, and the loop
    /// expects no null entries.
    /// </summary>
    public bool haveSocietyBuff(PRIVORASocietyBuff[] societyBuffs_)
    {
        if ((societyBuffs_ == null) || societyBuffs_.Length < 1)
            return false;
        else
        {
            int lenght = societyBuffs_.Length;
            for (int i = 0; i < lenght; i++)
            {
                if (societyBuffs_[i].buffId > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
    /// <summary>
    /// Replaces starCards with starCardsCommunity only when isSame finds a cardId that differs at
    /// some index.
    /// </summary>
    public void SetStarCards()
    {
        if (!isSame)
            starCards = starCardsCommunity;
    }

    /// <summary>
    /// 是否可以请求数据
    /// </summary>
    public bool canAskStarCards
    {
        get
        {
            // Compares only the day-of-month numbers of serverTime and lastRequsetStarCardsTime; a
            // request is allowed whenever the two numbers differ.
            return serverTime.Day != lastRequsetStarCardsTime.Day;
        }
    }

    /// <summary>
    /// Walks starCardsCommunity index by index against starCards and reports a difference at the
    /// first cardId mismatch. If either array is null, the two are reported as the same. starCards
    /// needs at least as many entries as starCardsCommunity.
    /// </summary>
    private bool isSame
    {
        get
        {
            if (starCardsCommunity != null && starCards != null)
            {
                for (int i = 0; i < starCardsCommunity.Length; i++)
                {
                    if (starCards[i].cardId != starCardsCommunity[i].cardId)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    public DateTime lastRequsetStarCardsTime = PRIVORAObj.default_time;
    /// <summary>
    /// 可获取的球员
    /// </summary>
    public PRIVORACard[] cardsListForStar
    {
        // For each star entry in order, adds a ShallowCopy of every allCards entry with a matching
        // id. An id not found in allCards adds nothing, and an id repeated in starCards adds its
        // card once per repeat. A null starCards gives an empty array.
        get
        {
            List<PRIVORACard> cards = new List<PRIVORACard>();
            if (starCards != null)
            {
                int starCardCount = starCards.Length;
                for (int i = 0; i < starCardCount; i++)
                {
                    int allCardCount = allCards.Length;
                    for (int j = 0; j < allCardCount; j++)
                    {
                        if (starCards[i].cardId == allCards[j].id)
                        {
                            cards.Add(allCards[j].ShallowCopy());
                        }
                    }
                }
            }
            return cards.ToArray();
        }
    }

    /// <summary>
    /// 可获取的球员
    /// </summary>
    public PRIVORACard[] cardsListForBanned
    {
        // Same lookup as cardsListForStar, but driven by the plain ids in bannedCardIds and kept
        // in that array's order.
        get
        {
            List<PRIVORACard> cards = new List<PRIVORACard>();
            if (bannedCardIds != null)
            {
                int bannedCardCount = bannedCardIds.Length;
                for (int i = 0; i < bannedCardCount; i++)
                {
                    int allCardCount = allCards.Length;
                    for (int j = 0; j < allCardCount; j++)
                    {
                        if (bannedCardIds[i] == allCards[j].id)   //如果球员id相同则添加进去
                        {
                            cards.Add(allCards[j].ShallowCopy());
                        }
                    }
                }
            }
            return cards.ToArray();
        }
    }

    [PRIVORAAsyncResponse]
    public int societyHelpCount = -99;
    [PRIVORAAsyncResponse]
    public int societyAskCount = -99;
    [PRIVORAAsyncResponse]
    public int societyHelpMaxCount = -99;
    [PRIVORAAsyncResponse]
    public int societyAskMaxCount = -99;
    /// <summary>
    /// 主界面信息提示（表格显示）
    /// </summary>
    [PRIVORAAsyncResponse]
    public int changeBaseMatchMoney = -99;

    /// <summary>
    /// 俱乐部最大替补球员数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int maxBenchCardCount = -99;
    #region SocietysOfPage

    private List<PRIVORASociety> resultSortedSocietys = new List<PRIVORASociety>();
    /// <summary>
    /// Returns one zero-based page of 20 entries from getSortSocieties: page 0 covers indexes 0–19
    /// and page 2 covers 40–59. The last page may hold fewer than 20 entries, and a negative page
    /// or one past the end returns an empty array.
    /// </summary>
    public PRIVORASociety[] societysOfPage(int page)
    {
        int societiesPerPage = 20;
        //球队社团排名首页
        int firstSocietys = societiesPerPage * page;
        // The upper bound is exclusive, so index 20 falls on page 1, not page 0.
        int lastSocietys = societiesPerPage * (page + 1);


        PRIVORASociety[] cocieties = getSortSocieties();
        int sortedSocietyCount = cocieties.Length;
        List<PRIVORASociety> currentSocieties = new List<PRIVORASociety>();
        // Walks the whole sorted list even for early pages, copying only the indexes inside the
        // window.
        for (int i = 0; i < sortedSocietyCount; i++)
        {
            //选取相应存储的排名
            if (i >= firstSocietys && i < lastSocietys)
                currentSocieties.Add(cocieties[i]);
        }

        return currentSocieties.ToArray();
    }
    #endregion
    [PRIVORAAsyncResponse]
    public int createSocietyDiamond = -99;
    [PRIVORAAsyncResponse]
    public DateTime nextRefreshTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public int maxRefreshCount = -99;
    [PRIVORAAsyncResponse]
    public int refreshCount = -99;


    [PRIVORAAsyncResponse]
    public DateTime nextSendTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public int isOpneBindPhone = -99;
    [PRIVORAAsyncResponse]
    public int isBindPhone = -99;
    [PRIVORAAsyncResponse]
    public string smscode = string.Empty;
    [PRIVORAAsyncResponse]
    public string phoneNumber = string.Empty;
    [PRIVORAAsyncResponse]
    public int bindCount = -99;

    [PRIVORAAsyncResponse]
    public int isOpneBindIdentity = -99;

    /// <summary>
    /// 运和交友相关
    /// </summary>
    [PRIVORAAsyncResponse]
    public int yunvaUserId = -99;
    public int yunvaFriendUserId = -99;
    public int challengeFriendBadgeId = -99;
    public int challengeFriendClubId = -99;

    public bool isShowYoungCupFx = true;


    [PRIVORAIgnore]
    public int showTeamId = -99;
    [PRIVORAAsyncResponse]
    public int matchTeamId = -99;
    [PRIVORAAsyncResponse]
    public int resetState = -99;
    [PRIVORAAsyncResponse]
    public DateTime nextFreeDiamondDrawTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public int guideDrawCardCount = -99;
    [PRIVORAAsyncResponse]
    public int guideDrawCardTotalCount = -99;


    public int lastStepId { get; private set; } = -99;

    [PRIVORAAsyncResponse]
    public DateTime reAwardPayToFreeTime = PRIVORAObj.default_time;
    /// <summary>
    /// 服务器时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime serverCurrentTime = PRIVORAObj.default_time;
    private TimeSpan timeDifference = TimeSpan.Zero;

    [PRIVORAAsyncResponse]
    public DateTime qualifyMatchBeginDate = PRIVORAObj.default_time;

    [PRIVORAAsyncResponse]
    public int[] firstDrawList = new int[] { };
    [PRIVORAIgnore]
    public bool HaveGuide = true;
    /// <summary>
    /// 用来纪录第一次选择抽卡卡片的Id
    /// </summary>
    public int selectCardId = -99;
    /// <summary>
    /// 用来记录第一次抽卡的折扣ID
    /// </summary>
    public int firstDiscountedDrawID = 17;
    /// <summary>
    /// 折扣结算时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime discountEndTime = PRIVORAObj.default_time;

    [PRIVORAAsyncResponse]
    public DateTime nextArenaMatchTime = PRIVORAObj.default_time;

    public bool lastBattleWin = true;

    public List<int> originalCardIds = new List<int>();

    public List<int> nowCardIds = new List<int>();

    public List<int> replacedCardIds = new List<int>();

    public List<int> allChangeCardIds = new List<int>();
    /// <summary>
    /// 神秘商店金币刷新次数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int refreshCurrencyShop = -99;
    /// <summary>
    /// 手动刷新货币类型
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAClassType refreshCostType = PRIVORAClassType.Undefined;
    /// <summary>
    /// 主界面信息
    /// </summary>
    [PRIVORAAsyncResponse]
    public int societyMoney = -99;
    public float shopBtnValue = 1f;

    public List<PRIVORASuggestionInfo> suggestionInfos = new List<PRIVORASuggestionInfo>();
    public List<PRIVORASuggestionId> suggestIdList = new List<PRIVORASuggestionId>();
    public bool toRequestSuggestion = true;

    /// <summary>
    /// 用于pk赛获得数据
    /// </summary>
    [PRIVORAAsyncResponse]
    public int leagueMatchLevel = -99;

    /// <summary>
    /// 记录竞技场挑战次数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int leagueMatchCount = -99;

    /// <summary>
    /// 记录竞技场手动刷新宝石数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int refreshCurrencyArena = -99;

    /// <summary>
    /// 记录竞技场重置挑战次数时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime resetChallengeTime = PRIVORAObj.default_time;
    /// <summary>
    /// 每场比赛倒计时
    /// </summary>
    public float firstHalfMatchRealTime = 60f;
    public float secondHalfMatchRealTime = 60f;


    #region 天梯赛
    /// <summary>
    /// 头顶提示信息
    /// </summary>
    [PRIVORAAsyncResponse]
    public int myTacticianCurRound = -99;

    /// <summary>
    /// 上一次排位赛的状态
    /// </summary>
    public string lastQualifyName = "N";

    /// <summary>
    /// 我的房间形态 1：待进入房间、2：已进入房间
    /// </summary>
    [PRIVORAAsyncResponse]
    public int waitRoomId = -99;

    /// <summary>
    /// 等待进入房间倒计时
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime waitJoinRoomEndTime = PRIVORAObj.default_time;

    /// <summary>
    /// 进入比赛阶段
    /// </summary>
    [PRIVORAAsyncResponse]
    public int waitJoinState = -99;

    /// <summary>
    /// 进入竞技场比赛时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime waitMatchBeginTime = PRIVORAObj.default_time;

    public bool showNoticeBoard = true;
    public bool isFirstClickHotsPot = true;

    /// <summary>
    /// 连胜
    /// </summary>
    [PRIVORAAsyncResponse]
    public int continueWin = -99;

    /// <summary>
    /// 连败
    /// </summary>
    [PRIVORAAsyncResponse]
    public int continueLost = -99;
    #endregion

    public int testOtherTeamBuff = -999;

    List<PRIVORAMatchItemInfo> matchItemList = new List<PRIVORAMatchItemInfo>();

    #region 杯赛
    /// <summary>
    /// 服务器当前杯赛Id
    /// </summary>
    [PRIVORAAsyncResponse]
    public int cupMatchId = -99;

    /// <summary>
    /// 可购买次数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int preCupMatchBuyTimes = -99;

    /// <summary>
    /// 每日杯赛场数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int preCupMatchTimes = -99;

    /// <summary>
    /// 杯赛倒计时
    /// </summary>
    public DateTime cupRaceTime = PRIVORAObj.default_time;
    public int cupRaceSeconds = -99;
    #endregion

    /// <summary>
    /// 匹配时的matchid
    /// </summary>
    public int matchId = -99;

    /// <summary>
    /// pk对应的竞技场等级
    /// </summary>
    public int pkMatchLevel = -99;

    public DateTime lastRequestTime = PRIVORAObj.default_time;

    Dictionary<string, int> worldRankNumDic = new Dictionary<string, int>();

    List<PRIVORACard> tempGetCardsByIds = new List<PRIVORACard>();

    public List<PRIVORABrrrageInfo> barrage = new List<PRIVORABrrrageInfo>();
    public DateTime barrageTime = PRIVORAObj.default_time;
    public int barrageSeconds = -99;

    public List<PRIVORABrrrageInfo> currencyBarrage = new List<PRIVORABrrrageInfo>();
    public string pvpState = "";
    public string pvp_waitstate = "";
    /// <summary>
    /// 宝宝球衣ID
    /// </summary>
    public string babyJerseyId = "";

    //球员加速次数
    [PRIVORAAsyncResponse]
    public int maxTopSpeedCount = -99;

    /// <summary>
    /// 球员加速券
    /// </summary>
    [PRIVORAAsyncResponse]
    public int topspeedOpenTimes = -99;


    /// <summary>
    /// 禁言开始时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime prohibitTalkStartTime = PRIVORAObj.default_time;
    /// <summary>
    /// 禁言结束时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime prohibitTalkEndTime = PRIVORAObj.default_time;

    /// <summary>
    /// 用于记录上次连接服务器的交易id, (只有在居中副本模式使用)
    /// </summary>
    [PRIVORAIgnore]
    public string lastOurTransId = "";

    /// <summary>
    /// 用于记录上次PVE请求主队ID请求服务器的交易id(用于观看对局时使用)
    /// </summary>
    [PRIVORAIgnore]
    public int lastBigMatchId = -1;

    /// <summary>
    /// 异步活动结束时间
    /// </summary>
    [PRIVORAIgnore]
    public PRIVORAAsyncActivityEndTime asyncActivityEndTime = new PRIVORAAsyncActivityEndTime();

    /// <summary>
    /// 顶级玩家活动起止时间
    /// </summary>
    public string levelRankRewordStartTime = "";         //顶级玩家起始时间
    public string levelRankRewordEndTime = "";           //顶级玩家结束时间

    /// <summary>
    /// 联赛报名状态
    /// </summary>
    public int isLeagueSign = -99;

    #region Item
    private List<PRIVORALineupItem> listArmors = new List<PRIVORALineupItem>();
    private List<PRIVORALineupItem> listSkillBooks = new List<PRIVORALineupItem>();
    private List<PRIVORALineupItem> listprors = new List<PRIVORALineupItem>();
    List<PRIVORALineupItem> privoRaLineupItemSkilllist = new List<PRIVORALineupItem>();
    Dictionary<int, PRIVORALineupItem> dic = new Dictionary<int, PRIVORALineupItem>();
    List<PRIVORABuyCardItem> privoraBuyCardItemGuideTips = new List<PRIVORABuyCardItem>();
    int privoraBuyCardItemGuideTipsLastIndex = -1;
    #endregion

    List<PRIVORALineupItem> privoRaLineupItemlist = new List<PRIVORALineupItem>();
    #region Card
    /// <summary>记录要使用的道具的卡片</summary>
    List<int> myFirstCards = new List<int>();
    Dictionary<int, PRIVORACard> privoraCards = new Dictionary<int, PRIVORACard>();
    #endregion
    #region GameScene

    [PRIVORAIgnore]
    private Dictionary<int, PRIVORACard> tempCardDic = new Dictionary<int, PRIVORACard>();
    #endregion

    #region 接口
    List<System.Action> listenerList_ = new List<System.Action>();
    Dictionary<string, System.Action> listenerDic_ = new Dictionary<string, System.Action>();
    #endregion

    [PRIVORAAsyncResponse]
    public int roomId = -99;

    /// <summary>
    /// 我在此房间竞猜金额
    /// </summary>
    [PRIVORAAsyncResponse]
    public int myMatchCurrency = -99;

    /// <summary>
    /// 竞猜结算时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime roundEndTime = PRIVORAObj.default_time;

    /// <summary>
    /// 是否可以领取赛季奖励：1-可以，0-不可以
    /// </summary>
    [PRIVORAAsyncResponse]
    public int isHaveSeasonReward = -99;

    [PRIVORAAsyncResponse]
    public int assignMatchWaitTime = -99;

    /// <summary>
    /// 城市联赛分快速匹配等待时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public int assignCityMatchWaitTime = -99;

    /// <summary>
    /// 城市联赛1v1对战等待时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public int assignOneOnOneWaitTime = -99;

    /// <summary>
    /// 当前1V1对战得时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public int curOneOnOneTime = -99;

    private bool allowLocking_ = true;

    /// <summary>
    /// 是否可以领取赛季奖励：1-可以，0-不可以
    /// </summary>
    [PRIVORAAsyncResponse]
    public int isDoubleRowHaveSeasonReward = -99;

    /// <summary>
    /// 双回合玩家等级上限：1级~25级之间随机
    /// </summary>
    [PRIVORAAsyncResponse]
    public int doubleRowLevelLimit = -99;

    public bool isChatMatchOpen = true;
    [PRIVORAAsyncResponse]
    public int useMaxNum = -99;	//梭哈最大范围
}
