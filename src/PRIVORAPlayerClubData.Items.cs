/*
 * Helpers on the player club's state: building reward labels and reward strings, searching the
 * item inventory, sorting mail and enchantable items, reading match, room and cup activity data,
 * keeping the chat and exchange barrage lists, and looking up world ranks. Some methods reuse
 * shared buffers (matchItemList, tempGetCardsByIds), so each call clears the array built by the
 * call before it. getCacheSortMails only returns what the last getSortedMails call stored, and
 * GetWorldRankNum only finds ranks after SetWorldRankNumDic has filled the dictionary. Several
 * helpers read the club through DFCGM.current.PRIVORAPlayerClub rather than through this instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UniLinq;
using UnityEngine;

public partial class PRIVORAPlayerClubData : PRIVORATeamData, IDFCDataEventListener
{
    #region 奖励
    /// <summary>
    /// 得到奖励的名字
    /// </summary>
    /// <param name="item">Reward item.</param>
    public string GetGroupItemName(PRIVORAItemGroupItem item)
    {
        // Returns an empty string when item is null, when its number is zero or less, or when its
        // type falls in none of the branches below.
        var str = "";
        var dict = PRIVORAEntityFactory.createBySource<PRIVORAItemType>();
        if (item != null && item.number > 0)
        {
            var classtype = item.type;
            var destId = item.id;
            var number = item.number;
            // The display name comes from the PRIVORAItemType row whose id is the numeric class type.
            // Only the currency and card branches use it.
            var itemType = dict.FirstOrDefault(a => a.id == (int)classtype);
            // Currency-like types put the type-table name and the count into one highlighted
            // placeholder, so an entry named N with number 50 yields N + "x50" in orange.
            if (classtype == PRIVORAClassType.Money|| classtype == PRIVORAClassType.Diamond || classtype == PRIVORAClassType.TacticsMoney
                || classtype == PRIVORAClassType.QualifyScore || classtype == PRIVORAClassType.DoubleScore || classtype == PRIVORAClassType.ClubExp
                || classtype == PRIVORAClassType.Energy || classtype == PRIVORAClassType.PopularityNumbers || classtype == PRIVORAClassType.LeagueCount
                 || classtype == PRIVORAClassType.SocietyCount || classtype == PRIVORAClassType.ExpeditionMoney || classtype == PRIVORAClassType.GoldenAwardsCount
                 || classtype == PRIVORAClassType.VIPExp || classtype == PRIVORAClassType.SocietySum || classtype == PRIVORAClassType.SocietyLeaguePoints
                 || classtype == PRIVORAClassType.SocietyReputationPoints || classtype == PRIVORAClassType.SocietyMoney)
            {
                str = string.Format(DFCI.DFClocalize("<color=#ff7200>{0}</color>"), itemType.name + "x" + number);
            }
            else if (classtype == PRIVORAClassType.PRIVORAArmor || classtype == PRIVORAClassType.PRIVORAConsumeItem
                || classtype == PRIVORAClassType.PRIVORADesignScroll || classtype == PRIVORAClassType.FreeArmorMaterial
                || classtype == PRIVORAClassType.PRIVORACoreGameArmor || classtype == PRIVORAClassType.PRIVORACoreGameProp
                || classtype == PRIVORAClassType.PRIVORACoreGameSkillBook)
            {
                // Equipment and consumables take their name from the entity built from the class
                // type and id, not from the type table.
                var judgeArmor = PRIVORAEntityFactory.create(classtype, destId) as PRIVORAItem;
                str = string.Format(DFCI.DFClocalize("<color=#ff7200>{0}x{1}</color>"), judgeArmor.name, number);
            }
            else if (classtype == PRIVORAClassType.PRIVORAArmorDebris || classtype == PRIVORAClassType.PRIVORAConsumeItemDebris
                || classtype == PRIVORAClassType.PRIVORADesignScrollDebris || classtype == PRIVORAClassType.PRIVORACardSoulStone
                || classtype == PRIVORAClassType.PRIVORAFreeArmorDebris)
            {
                var judgeArmorFrag = PRIVORAEntityFactory.create(classtype, destId) as PRIVORAItem;
                // Soul stone id 99999 is labelled without the fragment suffix; every other debris
                // type appends 碎片 before the count.
                if (classtype == PRIVORAClassType.PRIVORACardSoulStone && destId == 99999)
                {
                    str = string.Format(DFCI.DFClocalize("<color=#ff7200>{0}x{1}</color>"), judgeArmorFrag.name, number);
                }
                else
                {
                    str = string.Format(DFCI.DFClocalize("<color=#ff7200>{0}碎片x{1}</color>"), judgeArmorFrag.name, number);
                }
            }
            else if (classtype == PRIVORAClassType.Card)
            {
                //增加实力
                var card = PRIVORAEntityFactory.createBySource<PRIVORACard>().FirstOrDefault(a => a.id == destId);
                // The card label puts the ability tier name, the type-table name and the card name
                // together; the count is not shown.
                var fIfaAbility = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, false);
                var fIfaAbilityName = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbilityName((DFCFIFAAbilityEnum)fIfaAbility);
                str = string.Format(DFCI.DFClocalize("<color=#ff7200>{0}</color>{1}<color=#ff7200>{2}</color>,俱乐部实力大增"), fIfaAbilityName, itemType.name, card.name);
            }
            else if (classtype == PRIVORAClassType.PRIVORAFetterLevelUpDebris)
            {
                var fetterDebris = PRIVORAEntityFactory.create(classtype, destId) as PRIVORAItem;
                // Fetter id 9999 gets a fixed universal label and does not use the entity name,
                // although the entity is still created above.
                if (destId == 9999)
                {
                    str = string.Format(DFCI.DFClocalize("万能默契卡<color=#ff7200>x{0}</color>"), number);
                }
                else
                {
                    str = string.Format(DFCI.DFClocalize("<color=#ff7200>{0}默契卡x{1}</color>"), fetterDebris.name, number);
                }
            }
        }
        return str;
    }
    #endregion

    public PRIVORAItem getLineupBuffTicketItem()
    {
        var retItem = new PRIVORAItem();
        if (items != null)
        {
            // Runs backwards without breaking, so the match with the lowest index wins. When
            // nothing matches, a fresh PRIVORAItem is returned, never null.
            for (int i = items.Length - 1; i >= 0; i--)
            {
                PRIVORAItem _item = items[i];
                // The returned object is the inventory entry itself, not a copy, because
                // PRIVORAItem is a reference type.
                if (_item.type == PRIVORAClassType.PRIVORAConsumeItem && _item.id == 702)
                {
                    retItem = _item;
                }
            }
        }
        return retItem;
    }

    public PRIVORAItem getSpecificItem(PRIVORAClassType classType, int itemId)
    {
        var retItem = new PRIVORAItem();
        if (items != null)
        {
            // Runs forwards without breaking, so the match with the highest index wins. When
            // nothing matches, a fresh PRIVORAItem is returned, never null.
            for (int i = 0, tempNumber = items.Length; i < tempNumber; i++)
            {
                PRIVORAItem _item = items[i];
                if (_item.type == classType && _item.id == itemId)
                {
                    retItem = _item;
                }
            }
        }
        return retItem;
    }

    public PRIVORAItem[] getSortedEnchant()
    {
        var enchantItems = new List<PRIVORAItem>();
        if (items != null)
        {
            for (int i = 0, itemsLength = items.Length; i < itemsLength; i++)
            {
                PRIVORAItem item = items[i];
                // Items with a zero count are left out whatever their type.
                if (item.number != 0)
                {
                    // Consumables with goodsType 13 are added but do not get sortEnchantmentNumber
                    // set here, so they sort by whatever value they already hold.
                    if (item.type == PRIVORAClassType.PRIVORAConsumeItem && ((PRIVORAConsumeItem)item).goodsType == 13)
                    {
                        enchantItems.Add(item);
                    }

                    PRIVORAClassType type = item.type;

                    switch (type)
                    {
                        case PRIVORAClassType.PRIVORAArmor:
                            // Each enchantable type copies its own enchantmentNumber into the
                            // shared sortEnchantmentNumber field so that a single OrderBy key can
                            // sort the mixed list.
                            item.sortEnchantmentNumber = ((PRIVORAArmor)item).enchantmentNumber;
                            enchantItems.Add(item);
                            break;
                        case PRIVORAClassType.PRIVORAArmorDebris:
                            item.sortEnchantmentNumber = ((PRIVORAArmorDebris)item).enchantmentNumber;
                            enchantItems.Add(item);
                            break;
                        case PRIVORAClassType.PRIVORADesignScroll:
                            item.sortEnchantmentNumber = ((PRIVORADesignScroll)item).enchantmentNumber;
                            enchantItems.Add(item);
                            break;
                        case PRIVORAClassType.PRIVORADesignScrollDebris:
                            item.sortEnchantmentNumber = ((PRIVORADesignScrollDebris)item).enchantmentNumber;
                            enchantItems.Add(item);
                            break;

                    }
                }
            }
        }
        // OrderBy is ascending and stable, so items with equal enchantment numbers keep their
        // inventory order.
        return enchantItems.OrderBy(a => a.sortEnchantmentNumber).ToArray();
    }

    //判断是否存在
    public bool exist(PRIVORAClassType type, int id)
    {
        // Only entries with a positive count count as existing, so an item held at zero returns
        // false.
        return DFCGM.current.PRIVORAPlayerClub.items.Count(a => (a.type == type && a.id == id && a.number > 0)) > 0;
    }

    //剿匪卷轴数量
    public int mopupItemCount()
    {
        // Takes the first consumable with id 1; if none is found the count is 0 instead of a null
        // dereference.
        PRIVORAItem item = DFCGM.current.PRIVORAPlayerClub.items.FirstOrDefault(a => a.type == PRIVORAClassType.PRIVORAConsumeItem && a.id == 1);
        if (item == null)
        {
            return 0;
        }
        return item.number;
    }

    //突破道具
    public int getUpGrageItem()
    {
        // Same lookup as mopupItemCount, but for consumable id 700001.
        PRIVORAItem item = DFCGM.current.PRIVORAPlayerClub.items.FirstOrDefault(a => a.type == PRIVORAClassType.PRIVORAConsumeItem && a.id == 700001);
        if (item == null)
        {
            return 0;
        }
        return item.number;
    }

    //将单个物品和数量转换成奖励字符串
    public string addPRIVORAItemGroupItem(PRIVORAItem privoRaItem, int number)
    {
        // Builds one reward entry as id_type_number; with the type as its integer value, e.g. id
        // 12, type value 3, number 5 gives "12_3_5;".
        return string.Format("{0}_{1}_{2};", privoRaItem.id, (int)privoRaItem.type, number);
    }

    //将物品，添加到字符串中
    public string addPRIVORAItemGroupItems(PRIVORAItem[] privoRaItems)
    {
        string _str = "";
        for (int i = 0; i < privoRaItems.Length; i++)
        {
            PRIVORAItem _Item = privoRaItems[i];
            // Joins the entries with no separator beyond each trailing semicolon; an empty array
            // gives "", and a null array throws at privoRaItems.Length.
            _str += string.Format("{0}_{1}_{2};", _Item.id, (int)_Item.type, _Item.number);
        }
        return _str;
    }

    //图鉴中所有的红点
    [PRIVORAIgnore]
    public bool allCardsRedPoint
    {
        get
        {
            // Once true, the flag stays true until the setter clears it; while it is false, every
            // read rescans totalCards and stops at the first NotGet entry.
            if (!allCardsRedPoint_)
            {
                for (int i = 0, itemCount = this.totalCards.Length; i < itemCount; i++)
                {
                    if (this.totalCards[i].state == PRIVORATotalAllCardsGetDiamond.NotGet)
                    {
                        allCardsRedPoint_ = true;
                        break;
                    }
                }
            }
            return allCardsRedPoint_;
        }
        set
        {
            allCardsRedPoint_ = value;
        }
    }

    //计算所有卡牌的装备属性
    public void calAllCardsArmors()
    {
        // Recomputes armor stats on every card in place; each card's calArmor does the work.
        for (int i = 0, itemCount = this.cards.Length; i < itemCount; i++)
        {
            cards[i].calArmor();
        }
    }

    //获取下一等级信息
    public PRIVORASocietyShopLevel GetNextLevelInfo()
    {
        if (societyShopLevelInfo != null)
        {
            // The next level is level + 1, except at the maximum, where the current maximum level
            // is looked up again; e.g. level 3 of 5 reads row 4, level 5 of 5 reads row 5.
            var nextLevel = this.societyShopLevelInfo.level + 1;
            //如果当前等级已经最大了，就显示当前等级
            if (this.societyShopLevelInfo.level == this.societyShopLevelInfo.maxLevel)
            {
                nextLevel = societyShopLevelInfo.maxLevel;
            }
            // Returns null when the shop-level table has no row with that id.
            return PRIVORAEntityFactory.createBySource<PRIVORASocietyShopLevel>().FirstOrDefault(a => a.id == nextLevel);
        }
        return null;
    }

    //获取最大等级信息
    public PRIVORASocietyShopLevel GetMaxLevelInfo()
    {
        if (societyShopLevelInfo == null)
        {
            return null;
        }
        return PRIVORAEntityFactory.createBySource<PRIVORASocietyShopLevel>().FirstOrDefault(a => a.id == societyShopLevelInfo.maxLevel);
    }

    //判断是否达到了最大等级
    public bool isMaxLevel
    {
        get
        {
            if (societyShopLevelInfo == null)
            {
                return false;
            }
            // Returns false instead of throwing when no shop level info is loaded.
            return societyShopLevelInfo.level == societyShopLevelInfo.maxLevel;
        }
    }

    //排过序的信件
    public PRIVORAMail[] getCacheSortMails()
    {
        // Returns whatever the last getSortedMails call stored, which is null or stale until that
        // method has run.
        return cacheMails;
    }

    //邮箱排序
    public PRIVORAMail[] getSortedMails()
    {
        var sortedMailList = new List<PRIVORAMail>();
        var privoRaMailList = new List<PRIVORAMail>();
        if (mails != null)
        {
            // Copies the mails in reverse order before sorting; Array.Sort is not stable, so this
            // starting order can affect how mails that the comparer treats as equal end up
            // ordered.
            for (int i = mails.Length - 1; i >= 0; i--)
            {
                PRIVORAMail mail = mails[i];
                privoRaMailList.Add(mail);
            }
        }
        var mailArr = privoRaMailList.ToArray();
        System.Array.Sort(mailArr, new PRIVORAMailOrderComparer());
        sortedMailList.AddRange(mailArr);
        // The cached array and the returned array are separate arrays holding the same mail
        // objects.
        cacheMails = sortedMailList.ToArray();

        return sortedMailList.ToArray();
    }

    //判断GM是否有回复
    public bool haveNewGmChat(PRIVORASuggestData privoRaSuggestData)
    {

        foreach (PRIVORASuggestionInfo item in this.suggestionInfos)
        {
            // With no suggestion data given, any suggestion with a non-empty GM reply counts as
            // new.
            if (privoRaSuggestData == null)
            {
                if (item.replyGm != string.Empty)
                {
                    return true;
                }
                continue;
            }
            // With data given, the scan stops at the first suggestion whose id differs, so only
            // the leading run of entries for that suggestion is checked.
            if (item.suggestionId != privoRaSuggestData.suggestId)
            {
                break;
            }
            // Only messages with an Id above the last seen chatId count, so replies that were
            // already read are ignored.
            if (item.Id > privoRaSuggestData.chatId)
            {
                if (item.replyGm != string.Empty)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //是否拥有图鉴
    public bool ConstainsPokedex(int id)
    {
        // Linear search over notifyPokedex; throws if notifyPokedex is null.
        for (int i = 0, length = notifyPokedex.Length; i < length; i++)
        {
            if (notifyPokedex[i] == id)
            {
                return true;
            }
        }
        return false;
    }

    //删除图集
    public void DeletePokedex(int id)
    {
        var lis_ = notifyPokedex.ToList();
        // Removes only the first matching id; the break also keeps the loop bound valid after
        // RemoveAt shortens the list.
        for (int i = 0, length = lis_.Count; i < length; i++)
        {
            if (lis_[i] == id)
            {
                lis_.RemoveAt(i);
                break;
            }
        }
        notifyPokedex = lis_.ToArray();
    }

    //返回指定数字大写的形式
    public string getCapitalizationNum(int num_)
    {
        // Index 0 is empty so that a zero units digit adds nothing, e.g. 20 gives 二十 and not 二十零.
        string[] numStrArr = { "", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
        // Only 1 to 99 are converted; 0, negatives and 100 or more return "".
        if (num_ < 100 && num_ > 0)
        {
            // Trace for 25: ten_ is 2 and last_ is 5, so the result is 二 + 十 + 五; for 14, ten_ is
            // 1, so the leading digit is dropped, giving 十四.
            int ten_ = num_ / 10;
            int last_ = num_ % 10;
            //如果是10以内的数字
            if (ten_ == 0)
            {
                return numStrArr[last_];
            }
            //如果是10位的数字
            else if (ten_ == 1)
            {
                return "十" + numStrArr[last_];
            }
            else
            {
                //包括十位和十个位
                return numStrArr[ten_] + "十" + numStrArr[last_];
            }
        }
        return "";
    }

    //是否正在匹配
    public bool haveWaitMatch
    {
        get
        {
            // waitRoomId is reset to -99, so a positive room id together with a real match type
            // means a queue is pending.
            return (waitMatchType != PRIVORAGameMatchType.None && waitRoomId > 0);
        }
    }

    //等待匹配时间
    public bool haveWaitTime
    {
        get
        {
            // Remaining time is truncated to whole seconds, so anything under one second, e.g. 0.8
            // s, counts as no wait time left.
            return ((int)(this.waitJoinRoomEndTime - this.serverTime).TotalSeconds) > 0;
        }
    }

    public void SetCurrentMatchType()
    {
        //都是还有等待队列时强制设当前为等待队列，没有时设为空
        if (waitMatchType != PRIVORAGameMatchType.None)
        {
            // Each field is copied only when its waiting value is set, so a missing wait room id
            // leaves the current roomId unchanged.
            matchType = waitMatchType;
        }
        if (waitRoomId > 0)
        {
            roomId = waitRoomId;
        }
        // The waiting fields are always reset afterwards to None and -99, which haveWaitMatch
        // reads as no pending match.
        waitMatchType = PRIVORAGameMatchType.None;
        waitRoomId = -99;
        waitJoinState = -99;
    }


    /// <summary>
    /// 重置赛事类型信息
    /// </summary>
    public void ResetRoomData()
    {
        // Uses the same sentinels as SetCurrentMatchType: None for the type and -99 for no room.
        matchType = PRIVORAGameMatchType.None;
        roomId = -99;
    }

    public void ResetRoomID()
    {
        Debug.Log("ResetRoomID");
        this.roomId = -99;
    }

    //判断商店是不是达到最大级别
    public bool IsMaxCardShopLevel()
    {
        // Exact equality only; a current level above the maximum would not count as maximum.
        return curCardShopLevel == maxCardShopLevel;
    }

    //是否是热点赛制
    public bool getIsMatchHotspot()
    {
        // Any one of these flags makes the match a hotspot; doubleSettlement must exceed 1 and
        // speedRace must exceed 0, while the others must equal 1.
        return noLimitedFire == 1 || doubleSettlement > 1 || speedRace > 0 || richMatch == 1 || societyBattle == 1 || getClubBattle;
    }

    //资格赛商店花费
    public int qualifyShopCost(int level)
    {
        if (upgradeShopInfos != null)
        {
            for (int i = 0, upgradeShopInfosLength = this.upgradeShopInfos.Length; i < upgradeShopInfosLength; i++)
            {
                // The level is matched against the entry id, and money is cast to int; an unknown
                // level or missing table gives 0.
                if (level == this.upgradeShopInfos[i].id)
                {
                    return (int)this.upgradeShopInfos[i].money;
                }
            }
        }
        return 0;
    }

    public int qualifyRichShopCost(int level)
    {
        if (upgradeShopRichMatchInfos != null)
        {
            // Same lookup as qualifyShopCost, but in the rich-match upgrade table.
            for (int i = 0, tempNumber = upgradeShopRichMatchInfos.Length; i < tempNumber; i++)
            {
                if (level == upgradeShopRichMatchInfos[i].id)
                {
                    return (int)upgradeShopRichMatchInfos[i].money;
                }
            }
        }
        return 0;

    }

    //活动项目信息
    public PRIVORAMatchItemInfo GetMatchItemInfo(int type)
    {
        if (matchItems != null)
        {
            //匹配赛事信息
            for (int i = 0, length = matchItems.Length; i < length; i++)
            {
                // Returns the first activity of that type, or null.
                if (type == matchItems[i].type)
                {
                    return matchItems[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 获取杯赛活动(同一活动不同结束时间)的时间信息
    /// </summary>
    /// <param name="matchId">活动Id，<=0则获取为合并类型的杯赛活动</param>
    /// <returns></returns>
    public PRIVORAMatchItemInfo GetCupMatchTimeInfo(int matchId)
    {
        List<PRIVORAMatchItemInfo> cupMatchItems = new List<PRIVORAMatchItemInfo>();
        if (matchItems != null)
        {
            //获取所有杯赛
            for (int i = 0; i < matchItems.Length; i++)
            {
                // Type 9 entries are the cup activities; their order in matchItems decides which
                // one counts as first.
                if (matchItems[i].type == 9)
                {
                    cupMatchItems.Add(matchItems[i]);
                }
            }
            //获取合并类型杯赛
            if (matchId <= 0)
            {
                // A matchId of 0 or less asks for the merged cup, which is taken to be the first
                // cup entry.
                if (cupMatchItems.Count > 0)
                {
                    return cupMatchItems[0];
                }
                return null;
            }
            //获取指定类型杯赛
            for (int i = 0; i < cupMatchItems.Count; i++)
            {
                if (cupMatchItems[i].matchId == matchId)
                {
                    return cupMatchItems[i];
                }
            }
            //获取任一类型杯赛
            if (cupMatchItems.Count > 0)
            {
                return cupMatchItems[0];
            }
        }
        return null;
    }

    //活动项信息列表
    public PRIVORAMatchItemInfo[] GetMatchItemInfos(int matchType)
    {
        // matchItemList is a shared buffer cleared on each call; callers get a new array, so
        // earlier results stay intact.
        matchItemList.Clear();
        if (matchItems != null)
        {
            //匹配赛事信息
            for (int i = 0, length = matchItems.Length; i < length; i++)
            {
                // Type 7 entries are left out of the list; getDoubleActive reads that entry on its
                // own.
                if (matchType == matchItems[i].matchType && matchItems[i].type != 7)
                {
                    matchItemList.Add(matchItems[i]);
                }
            }
        }
        return matchItemList.ToArray();
    }

    //判断是否可以双倍
    public bool getDoubleActive()
    {
        if (matchItems != null)
        {
            PRIVORAMatchItemInfo privoRaMatchItemInfo = matchItems.FirstOrDefault(a => a.type == 7);
            if (privoRaMatchItemInfo != null)
            {
                // Double rewards are active only when the type 7 entry exists and its state is 1.
                if (privoRaMatchItemInfo.state == 1)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public PRIVORAMatchItemInfo GetFirstMatchItemInfo(int matchType)
    {
        // The local items holds match activities, not the inventory field of the same name; the
        // result is the first non-type-7 activity for the match type, or null.
        var items = GetMatchItemInfos(matchType);
        PRIVORAMatchItemInfo retItem = null;
        if (items != null && items.Length > 0)
        {
            retItem = items[0];
        }
        return retItem;
    }

    public bool ShowLoadingRank()
    {
        // True when either the qualify rank list or the society list has at least one entry.
        return (LoadingQualifyRankList != null && LoadingQualifyRankList.Length > 0) || (LoadingSocietyList != null && LoadingSocietyList.Length > 0);
    }

    public int GetBorderId(int BorderId, int clubId, int clubAreaId = -99)
    {
        int newBorderId = BorderId;
        // Raises any border id below 25 to 25, e.g. 10 becomes 25 and 30 stays 30.
        if (BorderId < 25)
        {
            newBorderId = 25;
        }

        return newBorderId;
    }

    public void SetWorldRankNumDic(PRIVORARankWorldListInfo[] list)
    {
        if (worldRankNumDic.Count > 0)
        {
            worldRankNumDic.Clear();
        }

        if (list != null && list.Length > 0)
        {
            for (int i = 0, length = list.Length; i < length; i++)
            {
                // Keys take the form clubId_areaId, e.g. club 7 in area 2 gives "7_2", which
                // GetWorldRankNum rebuilds the same way.
                worldRankNumDic.Add(list[i].clubId + "_" + list[i].areaId, list[i].rank);
            }
        }
        // The flag is set even when the list is null or empty, marking that the ranks were
        // fetched.
        haveGetWorldRankNumDic = true;
    }

    public int GetWorldRankNum(int clubId = -99, int clubAreaId = -99)
    {
        // Either argument left at -99, or a key that is not stored, returns -1.
        if (clubId != -99 && clubAreaId != -99)
        {
            string key = clubId + "_" + clubAreaId;
            if (worldRankNumDic.ContainsKey(key))
            {
                return worldRankNumDic[key];
            }
        }
        return -1;
    }

    //克隆卡牌
    public PRIVORACard[] CloneCards(PRIVORACard[] cards_)
    {
        PRIVORACard[] retArr = null;
        if (cards_ != null)
        {
            // A null input returns null; otherwise each card is copied with ShallowCopy, so fields
            // that hold references are shared with the source cards.
            retArr = new PRIVORACard[cards_.Length];
            for (var i = 0; i < cards_.Length; i++)
            {
                retArr[i] = cards_[i].ShallowCopy();
            }
        }
        return retArr;
    }

    //根据Id获取卡牌
    public PRIVORACard[] getCards(int[] cardIds)
    {
        // tempGetCardsByIds is a shared buffer; the result follows the order of cardIds, skips ids
        // missing from allCards, and repeats cards whose ids repeat.
        tempGetCardsByIds.Clear();
        for (int i = 0; i < cardIds.Length; i++)
        {
            for (int j = 0; j < allCards.Length; j++)
            {
                if (allCards[j].id == cardIds[i])
                {
                    tempGetCardsByIds.Add(allCards[j]);
                    break;
                }
            }
        }
        return tempGetCardsByIds.ToArray();
    }

    //增加弹幕信息
    public void addNewBarrge(string info)
    {
        // The first four characters are dropped before parsing; input shorter than four characters
        // makes Substring throw.
        string str_ = info.Substring(4);
        if (string.IsNullOrEmpty(str_)) return;
        string[] infos = str_.Split('*');
        // At least six star-separated fields are needed; field 0 is skipped, and fields 2, 3 and 5
        // must be integers or Convert.ToInt32 throws.
        if (infos.Length > 5)
        {
            PRIVORABrrrageInfo _brrrageInfo = new PRIVORABrrrageInfo();
            _brrrageInfo.name = infos[1];
            _brrrageInfo.clubId = Convert.ToInt32(infos[2]);
            _brrrageInfo.clubAreaId = Convert.ToInt32(infos[3]);
            _brrrageInfo.chatInfo = infos[4];
            _brrrageInfo.matchId = Convert.ToInt32(infos[5]);
            // Holds at most 30 entries: when the list is full, the oldest is removed before the
            // new one is appended.
            if (barrage.Count == 30)
            {
                barrage.Remove(barrage[0]);
            }
            barrage.Add(_brrrageInfo);
        }
    }

    //添加交易所信息
    public void addCurrencyBarrge(string info)
    {
        string str_ = info.Substring(4);
        if (string.IsNullOrEmpty(str_)) return;
        // The whole remaining text becomes the chat line, and the list is capped at 30 the same
        // way as barrage.
        if (str_.Length > 0)
        {
            PRIVORABrrrageInfo _brrrageInfo = new PRIVORABrrrageInfo();
            _brrrageInfo.chatInfo = str_;
            if (currencyBarrage.Count == 30)
            {
                currencyBarrage.Remove(currencyBarrage[0]);
            }
            currencyBarrage.Add(_brrrageInfo);
        }
    }

    //判断是否有特殊卡牌
    public bool GetCardsLenght(PRIVORAItemGroup itemGroup)
    {
        for (int j = 0, tempNumber = itemGroup.groupItems.Length; j < tempNumber; j++)
        {
            PRIVORAItemGroupItem item = itemGroup.groupItems[j];
            if (item != null)
            {
                // A card is built from every entry's id before its type is checked, so non-card
                // entries are also looked up as cards.
                var card = PRIVORAEntityFactory.create<PRIVORACard>(item.id);
                var fifaAbility = (DFCFIFAAbilityEnum)DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, false);
                // Returns true at the first card or card-to-soul-stone entry whose ability tier is
                // Legend, DiamondCard or GodCard.
                if (fifaAbility == DFCFIFAAbilityEnum.Legend || fifaAbility == DFCFIFAAbilityEnum.DiamondCard || fifaAbility == DFCFIFAAbilityEnum.GodCard)
                {
                    if (itemGroup.groupItems[j].type == PRIVORAClassType.Card || itemGroup.groupItems[j].type == PRIVORAClassType.CardToCardSoulStone)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    //剩余加速次数
    public int lastTopSpeedCount
    {
        get
        {
            // Remaining count is max minus used, e.g. 5 and 2 give 3; if the maximum is 0 or less,
            // or the used count is negative, the maximum is returned unchanged.
            if (maxTopSpeedCount > 0 && topspeedOpenTimes >= 0)
            {
                return maxTopSpeedCount - topspeedOpenTimes;
            }
            return maxTopSpeedCount;
        }
    }


    public void setCardRed()
    {
    }

    public int getAreaId()
    {
        // Reads the stored user data from disk on each call; returns -1 when none is saved.
        var s_user = CMDiskDataFactory.createFromDisk<CMUserDiskData>("CMUserDiskData");
        if (s_user != null)
        {
            return s_user.newAreaId;
        }
        return -1;
    }

    /// <summary>
    /// 是否开启活动
    /// </summary>
    /// <returns></returns>
    [IFix.Core.IDTag(1)]
    public bool IsMatchLevel()
    {
        // The activity unlocks at club level 20.
        if (IsMatchLevel(20))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否开启活动
    /// </summary>
    /// <returns></returns>
    [IFix.Core.IDTag(0)]
    public bool IsMatchLevel(int le)
    {
        // The comparison is inclusive, so a club at exactly level le counts as open.
        if (this.level >= le)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 禁言时间
    /// </summary>
    /// <value>The prohibit talk string.</value>
    public string prohibitTalkStr
    {
        get
        {

            StringBuilder sb = new StringBuilder();
            sb.Remove(0, sb.Length);
            // Month and day are not zero-padded, while hour, minute and second are padded to two
            // digits.
            sb.Append(prohibitTalkEndTime.Year).Append("-").Append(prohibitTalkEndTime.Month).Append("-").Append(prohibitTalkEndTime.Day);
            sb.Append(" ").Append(prohibitTalkEndTime.Hour.ToString().PadLeft(2, '0')).Append(":").Append(prohibitTalkEndTime.Minute.ToString().PadLeft(2, '0')).Append(":").Append(prohibitTalkEndTime.Second.ToString().PadLeft(2, '0'));
            return sb.ToString();
        }

    }
}
