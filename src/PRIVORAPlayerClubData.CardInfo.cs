/*
 * Keeps card-related state for the player's club. refreshBallerInfo decides whether a card should
 * show a hint, either because it has enough soul stones to gain a star or because an armor slot
 * could be filled. syncCardsInfo, syncPRIVORARankClubInfos and syncCoreGameItems merge server
 * arrays into the cached arrays. syncCoreGameItems then calls splitItems, which rebuilds the
 * armor, skill-book and prop arrays. GetCoreGameSkillBooks and setLineupItemSkillAvtive both read
 * and change the same coreGameSkillBooks entries. The class also holds two listener registries and
 * a list of buy-card guide tips, from which checkGuideTips picks one to show.
 */
using SimpleJson;
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

/// <summary>
/// 玩家的基本信息
/// </summary>
public partial class PRIVORAPlayerClubData : PRIVORATeamData, IDFCDataEventListener
{
    /// <summary>
    /// 球卡获得（核心球卡，训练，引导）刷新球员信息（留在主界面的红点提示）
    /// </summary>
    /// <returns></returns>
    [IFix.Core.IDTag(1)]
    public bool refreshBallerInfo(PRIVORACard card)
    {
        // Returns true at the first reason found. A card below 5 stars with enough soul stones for
        // its next star returns right away. Otherwise each armor slot is checked: the card must
        // meet the slot's limitLevel and the slot must be empty. An owned armor counts only from 1
        // star up. An unowned armor counts if it is a leaf of its compose tree that is held, or a
        // tree that can be composed fully. Composed trees are also ignored below 1 star.
        bool hasInfo = false;
        bool showHint = false;
        if (card.star < 5)
        {
            // A missing soul-stone item counts as zero stones, so only a star requirement of zero
            // can pass.
            var soulStoneCardItem = DFCGM.current.PRIVORAPlayerClub.items.FirstOrDefault(a => a.type == PRIVORAClassType.PRIVORACardSoulStone && a.id == card.id);
            int soulStoneCount = soulStoneCardItem == null ? 0 : soulStoneCardItem.number;
            var ability = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card);//获得球员当前等阶
            // The upgrade rule is looked up by both the card's current tier and its current star
            // count, so the same star level can cost a different number of stones in each tier.
            var evolution = PRIVORAEntityFactory.createBySource<PRIVORACardStarEvolution>().Where(a => a.FIFAAbilityLevel == ability).FirstOrDefault(a => a.starLevel == card.star);//获得球员升星的条件
            int needSoulStoneCount = evolution.soulStoneCount;
            if (soulStoneCount >= needSoulStoneCount)
            {
                showHint = true;
                return showHint;
            }
        }
        // With no armor array there is nothing more to check; the soul-stone result (false here)
        // stands.
        if (card.armors == null)
            return showHint;
        // Reads slots 0 to 5, so armors is expected to hold at least six entries. isWearing
        // receives the slot as a 1-based position (i + 1).
        for (int i = 0; i < 6; i++)
        {
            hasInfo = exist(PRIVORAClassType.PRIVORAArmor, card.armors[i].id);
            if (card.level >= card.armors[i].limitLevel && !card.isWearing(card.armors[i], i + 1))
            {
                if (hasInfo)
                {
                    if (card.star > 0)//入星之前不需要显示装备红点
                    {
                        showHint = true;
                        return showHint;
                    }
                }
                else
                {
                    // The armor is not owned, so the compose tree decides. A tree with no children
                    // is a leaf item and needs at least one owned copy; otherwise every part must
                    // be composable.
                    PRIVORAItemComTree comTree = card.armors[i].getComTree();
                    if (comTree.children == null)
                    {
                        if (comTree.getOwnItemNumber() > 0)
                        {
                            showHint = true;
                            return showHint;
                        }
                    }
                    else
                    {
                        if (comTree.canBeComposedAll())
                        {
                            showHint = true;
                            if (card.star < 1)//入星之前不需要显示装备红点
                            {
                                showHint = false;
                            }
                            return showHint;
                        }
                    }
                }
            }
        }
        return showHint;
    }
    /// <summary>
    /// 添加事件监听
    /// </summary>
    /// <param name="action"></param>
    public void addEventListener(Action action)
    {
        // Listeners are kept in order and duplicates are allowed; each copy is called once per
        // invokeEventListeners.
        listenerList_.Add(action);
    }

    /// <summary>
    /// 移除事件监听
    /// </summary>
    /// <param name="action"></param>
    public void removeEventListener(Action action)
    {
        listenerList_.Remove(action);
    }
    /// <summary>
    /// 清除事件监听
    /// </summary>
    public void clearEventListeners()
    {
        listenerList_.Clear();
    }
    /// <summary>
    /// 调起所有事件监听
    /// </summary>
    public void invokeEventListeners()
    {
        // Walks the list backwards, so RemoveAt on a null entry does not shift indices that are
        // still to be visited. Null entries are removed instead of called.
        for (var i = listenerList_.Count - 1; i >= 0; i--)
        {
            var action = listenerList_[i];
            if (action != null)
                action();
            else
                listenerList_.RemoveAt(i);
        }
    }

    /// <summary>
    /// 添加推送事件监听
    /// </summary>
    /// <param name="action"></param>
    public void addPushEventListener(string key, Action action)
    {
        // Only one action is kept per key; registering again under the same key replaces the
        // earlier action.
        if (listenerDic_.ContainsKey(key))
        {
            listenerDic_.Remove(key);
        }
        listenerDic_.Add(key, action);
    }
    /// <summary>
    /// 移除推送事件监听
    /// </summary>
    public void removePushEventListener(string key)
    {
        if (listenerDic_.ContainsKey(key))
        {
            listenerDic_.Remove(key);
        }
    }
    /// <summary>
    /// 清除推送事件监听
    /// </summary>
    public void clearPushEventListeners()
    {
        listenerDic_.Clear();
    }
    /// <summary>
    /// 调起推送事件监听
    /// </summary>
    public void invokePushEventListeners(string key)
    {
        // An unknown key or a null action does nothing. An exception thrown by the action is
        // logged and swallowed, so the caller is never interrupted.
        if (listenerDic_.ContainsKey(key))
        {
            try
            {
                if (listenerDic_[key] != null)
                    listenerDic_[key]();
            }
            catch (Exception e)
            {
                Debug.Log("invokePushEventListeners:" + e);
            }
        }
    }

    /// <summary>
    /// 获得卡位的名称
    /// </summary>
    /// <param name="cardPos"></param>
    /// <returns></returns>
    public string getCardPosChName(PRIVORACardPostion cardPos)
    {
        // Each position maps to a localized term. none and any value not listed fall through to an
        // empty string.
        if (cardPos == PRIVORACardPostion.GK)
        {
            return DFCI.TechnicalTermlocalize("门将");
        }
        else if (cardPos == PRIVORACardPostion.LB)
        {
            return DFCI.TechnicalTermlocalize("左后卫");
        }
        else if (cardPos == PRIVORACardPostion.CB)
        {
            return DFCI.TechnicalTermlocalize("中后卫");
        }
        else if (cardPos == PRIVORACardPostion.RB)
        {
            return DFCI.TechnicalTermlocalize("右后卫");
        }
        else if (cardPos == PRIVORACardPostion.CDM)
        {
            return DFCI.TechnicalTermlocalize("后腰");
        }
        else if (cardPos == PRIVORACardPostion.CM)
        {
            return DFCI.TechnicalTermlocalize("中前卫");
        }
        else if (cardPos == PRIVORACardPostion.LM)
        {
            return DFCI.TechnicalTermlocalize("左前卫");
        }
        else if (cardPos == PRIVORACardPostion.RM)
        {
            return DFCI.TechnicalTermlocalize("右前卫");
        }
        else if (cardPos == PRIVORACardPostion.CAM)
        {
            return DFCI.TechnicalTermlocalize("前腰");
        }
        else if (cardPos == PRIVORACardPostion.LW)
        {
            return DFCI.TechnicalTermlocalize("左边锋");
        }
        else if (cardPos == PRIVORACardPostion.ST)
        {
            return DFCI.TechnicalTermlocalize("前锋");
        }
        else if (cardPos == PRIVORACardPostion.RW)
        {
            return DFCI.TechnicalTermlocalize("右边锋");
        }
        return "";
    }

    #region 卡牌等阶
    /// <summary>
    /// 卡牌等阶
    /// </summary>
    /// <param name="card"></param>
    /// <returns></returns>
    [IFix.Core.IDTag(0)]
    public int getCardFIFAAbility(PRIVORACard card, bool isImage = false)
    {
        // Maps the raw FIFAAbility value to a tier from 1 to 7, using the six rising thresholds of
        // config row 1. A value below level1 gives 1 and a value at or above level6 gives 7. For
        // example, with level1 = 60 and level2 = 70, a value of 65 gives tier 2.
        int ability = 1;
        var list = PRIVORAEntityFactory.create<PRIVORACardFIFAAbility>(1);
        if (card.FIFAAbility < list.level1)
            ability = 1;
        else if (card.FIFAAbility >= list.level1 && card.FIFAAbility < list.level2)
            ability = 2;
        else if (card.FIFAAbility >= list.level2 && card.FIFAAbility < list.level3)
            ability = 3;
        else if (card.FIFAAbility >= list.level3 && card.FIFAAbility < list.level4)
            ability = 4;
        else if (card.FIFAAbility >= list.level4 && card.FIFAAbility < list.level5)
            ability = 5;
        else if (card.FIFAAbility >= list.level5 && card.FIFAAbility < list.level6)
            ability = 6;
        else if (card.FIFAAbility >= list.level6)
            ability = 7;
        return ability;
    }

    /// <summary>
    /// 卡牌等阶
    /// </summary>
    /// <param name="FIFAAbility"></param>
    /// <returns></returns>
    [IFix.Core.IDTag(1)]
    public int getCardFIFAAbility(int FIFAAbility)
    {
        // Same banding as the card overload, taking the ability value directly; the two must stay
        // in step so a card and its raw value map to the same tier.
        int ability = 1;
        var list = PRIVORAEntityFactory.create<PRIVORACardFIFAAbility>(1);
        if (FIFAAbility < list.level1)
            ability = 1;
        else if (FIFAAbility >= list.level1 && FIFAAbility < list.level2)
            ability = 2;
        else if (FIFAAbility >= list.level2 && FIFAAbility < list.level3)
            ability = 3;
        else if (FIFAAbility >= list.level3 && FIFAAbility < list.level4)
            ability = 4;
        else if (FIFAAbility >= list.level4 && FIFAAbility < list.level5)
            ability = 5;
        else if (FIFAAbility >= list.level5 && FIFAAbility < list.level6)
            ability = 6;
        else if (FIFAAbility >= list.level6)
            ability = 7;
        return ability;
    }

    /// <summary>
    /// 获得等阶名称
    /// </summary>
    /// <param name="FIFAAbility"></param>
    /// <returns></returns>
    public string getCardFIFAAbilityName(DFCFIFAAbilityEnum FIFAAbility)
    {
        // Returns fixed text for each tier enum value and an empty string for anything unlisted.
        switch (FIFAAbility)
        {
            case DFCFIFAAbilityEnum.Amateur:
                return "预备级";
            case DFCFIFAAbilityEnum.Normal:
                return "职业级";
            case DFCFIFAAbilityEnum.Star:
                return "明星级";
            case DFCFIFAAbilityEnum.Master:
                return "大师级";
            case DFCFIFAAbilityEnum.Legend:
                return "传说级";
            case DFCFIFAAbilityEnum.DiamondCard:
                return "世界级";
            case DFCFIFAAbilityEnum.GodCard:
                return "神级";
        }
        return "";
    }
    #endregion
    /// <summary>
    /// 返回上次在线时间
    /// </summary>
    /// <returns></returns>
    public string GetOffLineTime(DateTime offLineTime)
    {
        // Both times must differ from the fixed sentinel DateTime; if either equals it, the result
        // is an empty string.
        if (serverCurrentTime != new DateTime(2010, 1, 1, 1, 1, 1) && offLineTime != new DateTime(2010, 1, 1, 1, 1, 1))
        {
            TimeSpan offLineSpan = new TimeSpan(offLineTime.Ticks);
            TimeSpan serverSpan = new TimeSpan(serverCurrentTime.Ticks);
            string offTime = null;
            // Duration makes the gap absolute, so it does not matter which of the two times is
            // later.
            var subTime = offLineSpan.Subtract(serverSpan).Duration();
            // When Days is 0, Hours is the whole gap in hours. 1h59m still reads as "刚刚", while
            // 5h30m gives "5小时".
            if (subTime.Days < 1)
            {
                if (subTime.Hours <= 1)
                {
                    offTime = "刚刚";
                }
                else if (subTime.Hours > 1)
                {
                    offTime = subTime.Hours.ToString() + "小时";
                }
            }
            else if (subTime.Days >= 1 && subTime.Days <= 7)
            {
                offTime = subTime.Days.ToString() + "天";
            }
            else if (subTime.Days > 7)
            {
                offTime = "1周以上";
            }
            return offTime;
        }
        return "";
    }

    /// <summary>
    /// 等级转化为段位字母
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public string LeagueRank(int level)
    {
        // Levels 2 to 6 map to D up to S. Every other value, including 0, 1, negatives and values
        // above 6, maps to E.
        switch (level)
        {
            case 6:
                return "S";
            case 5:
                return "A";
            case 4:
                return "B";
            case 3:
                return "C";
            case 2:
                return "D";
            default:
                return "E";
        }
    }
    /// <summary>
    /// 绊住是否开启
    /// </summary>
    public bool fetterOpen
    {
        get
        {
            // During the fetter-guide match type the guide state replaces the score check. Both
            // branches still require fetterOpenSign == 1.
            if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.FetterGuide)
            {
                return FetterGuideState && fetterOpenSign == 1;
            }
            // A threshold of 0 or less never opens the feature, however high the qualify score is.
            return gameQualify != null && gameQualify.qualifySocre >= fetterOpenQualifyScore && fetterOpenQualifyScore > 0 && fetterOpenSign == 1;
        }
    }

    /// <summary>
    /// 绊住是否开启(仅判断是否满足条件开启)
    /// </summary>
    public bool qualifyFetterOpen
    {
        get
        {
            // Same test as the non-guide branch of fetterOpen, with the guide match type ignored.
            return gameQualify != null && gameQualify.qualifySocre >= fetterOpenQualifyScore && fetterOpenQualifyScore > 0 && fetterOpenSign == 1;
        }
    }
    /// <summary>
    /// 当前等阶名字
    /// </summary>
    public string fetterOpenName
    {
        get
        {
            // Finds the band whose half-open range [integralDown, integralUp) contains the opening
            // threshold and returns that band's name.
            return PRIVORAEntityFactory.createBySource<PRIVORAQualifyScore>().FirstOrDefault(a => a.integralDown <= fetterOpenQualifyScore && a.integralUp > fetterOpenQualifyScore).qualifyingName;
        }
    }
    /// <summary>
    /// 新手引导是否开启
    /// </summary>
    public bool softGuideLevel
    {
        // True while the qualify score is still below a positive guide threshold; with no qualify
        // data, or a threshold of 0 or less, it is false.
        get { return gameQualify != null && gameQualify.qualifySocre < softGuideQualifyScore && softGuideQualifyScore > 0; }
    }
    /// <summary>
    /// 是否赋予了可开始初始化奖励时间
    /// </summary>
    public bool startGameTime { get; set; }
    /// <summary>
    /// 道具格（铠甲）数量
    /// </summary>
    public int prorNumber
    {
        // Read from the club-level config row for the current level each time it is accessed.
        get { return PRIVORAEntityFactory.create<PRIVORAClubLevel>(level).itemNumber; }
    }
    /// <summary>
    /// 技能格数量
    /// </summary>
    public int skillNumber
    {
        get { return PRIVORAEntityFactory.create<PRIVORAClubLevel>(level).skillNumber; }
    }

    /// <summary>
    /// 更新俱乐部中已有的球员卡信息
    /// </summary>
    /// <param name="synCards"></param>
    public void syncCardsInfo(PRIVORASyncCard[] synCards, PRIVORAGameMatchType matchType)
    {
        // Without a current card array nothing is synced, and privoraCards and myFirstCards keep
        // their earlier contents.
        if (this.cards == null)
            return;
        // privoraCards is rebuilt from cards on every sync, so it always starts as a keyed copy of the
        // current array.
        this.privoraCards.Clear();
        // myFirstCards is rebuilt from empty on each sync, because it only lists the starting
        // cards removed by this call.
        this.myFirstCards.Clear();
        for (var i = 0; i < this.cards.Length; i++)
        {
            var privoraCard = this.cards[i];
            // Dictionary.Add throws on a repeated key, so card ids in cards must be unique.
            this.privoraCards.Add(privoraCard.id, privoraCard);
        }

        // Starting cards (firstCard == 1) are left out of the count comparison on both sides. They
        // are handled separately further down.
        var cardIds = this.cards.Where(a => a.firstCard != 1).Select(a => a.id).ToArray();

        var synCardsNew = synCards.Where(a => a.firstCard != 1).ToArray();

        int synCardsNewLength = synCardsNew.Length;

        // Only the counts of non-starting cards are compared. With equal counts in a double-row
        // match, only lockClubId is refreshed. With equal counts in any other match, the first
        // three branches leave the dictionary as it is.
        if (synCardsNewLength == cardIds.Length && IsDoubleRowMatch())
        {//修改
            if (synCardsNewLength == 0)
                return;
            for (int i = 0; i < synCardsNewLength; i++)
            {
                if (privoraCards.ContainsKey(synCardsNew[i].id))
                {
                    privoraCards[synCardsNew[i].id].lockClubId = synCardsNew[i].lockClubId;
                }
            }
        }
        else if (synCardsNewLength > cardIds.Length)
        {//增加
            // Each id new to the club becomes a card built from config, with an empty lineup, the
            // server's lock, the price from QualifyAddCard when one exists, and newAbilityValue as
            // its ability value.
            var cardAdds = PRIVORAEntityFactory.createBySource<QualifyAddCard>();
            for (int i = 0; i < synCardsNewLength; i++)
            {
                if (System.Array.IndexOf(cardIds, synCardsNew[i].id) == -1)
                {
                    var privoraCard = PRIVORAEntityFactory.create<PRIVORACard>(synCardsNew[i].id);
                    privoraCard.coreGameItems = getNullLineupItem();
                    privoraCard.lockClubId = synCardsNew[i].lockClubId;
                    var cardAdd = cardAdds.FirstOrDefault(a => a.cardId == synCardsNew[i].id);
                    if (cardAdd != null)
                    {
                        privoraCard.cardPrice = cardAdd.cardPrice;
                    }
                    privoraCard.abilityValue = privoraCard.newAbilityValue;
                    this.privoraCards.Add(privoraCard.id, privoraCard);
                }
            }
        }
        else if (synCardsNewLength < cardIds.Length)
        {//移除
            // Any owned non-starting card whose id is absent from the sync is dropped. An empty
            // sync drops all of them.
            int[] synCardIds = synCardsNew.Select(a => a.id).ToArray();
            for (int i = 0; i < cardIds.Length; i++)
            {
                if (synCardIds.Length == 0 || System.Array.IndexOf(synCardIds, cardIds[i]) == -1)
                    this.privoraCards.Remove(cardIds[i]);
            }
        }
        // Runs only when the sync itself contains starting cards. Owned starting cards missing
        // from the sync are then gathered first and removed afterwards, because removing from a
        // Dictionary while enumerating it would throw.
        if (synCardsNewLength != synCards.Length)
        {//特殊处理首发卡需要解锁
            foreach (var privoraCard in this.privoraCards)
            {
                int privoraCardkey = privoraCard.Key;
                if (this.privoraCards[privoraCardkey] != null)
                    if (this.privoraCards[privoraCardkey].firstCard == 1)
                    {
                        bool isExist = false;
                        for (int j = 0; j < synCards.Length; j++)
                        {
                            if (privoraCardkey == synCards[j].id)
                            {
                                isExist = true;
                                break;
                            }
                        }
                        if (!isExist)
                        {
                            this.myFirstCards.Add(privoraCardkey);
                        }
                    }
            }
            for (int i = 0; i < this.myFirstCards.Count; i++)
            {
                if (this.privoraCards.ContainsKey(this.myFirstCards[i]))
                    this.privoraCards.Remove(this.myFirstCards[i]);
            }
        }
        // The card array is rebuilt from the dictionary, so it follows dictionary order and not
        // the order of the sync.
        this.cards = this.privoraCards.Values.ToArray();
    }

    /// <summary>
    /// 更新竞技联赛锦标赛list排行榜数据
    /// </summary>
    /// <param name="rankClubInfos"></param>
    public void syncPRIVORARankClubInfos(PRIVORARankClubInfo[] rankClubInfos)
    {
        // A null update changes nothing. With no cached list, the update is stored as it is,
        // sorted by rank.
        if (rankClubInfos != null)
            if (privoRaRankClubInfos != null)
            {    //特殊处理追加
                List<PRIVORARankClubInfo> rankClubInfoList = privoRaRankClubInfos.ToList();
                for (int i = 0; i < rankClubInfos.Length; i++)
                {
                    var newItem = rankClubInfos[i];
                    // Entries are matched by clubId. Unmatched entries are appended; matched
                    // entries are updated field by field.
                    var oldItem = rankClubInfoList.FirstOrDefault(a => a.clubId == newItem.clubId);
                    if (oldItem == null)
                    {
                        rankClubInfoList.Add(newItem);
                    }
                    else
                    {
                        string[] rankClubInfostr = rankClubInfoAttributes;
                        for (int j = 0; j < rankClubInfostr.Length; j++)
                        {
                            // Every attribute name in rankClubInfoAttributes except "id" is copied
                            // over. A value of -99 in the update leaves the old value in place, so
                            // partial updates can be sent.
                            if (rankClubInfostr[j] != "id")
                            {
                                int newValue = newItem.getValue<int>(rankClubInfostr[j]);
                                if (newValue != -99)
                                {
                                    oldItem.setValue(rankClubInfostr[j], newValue);
                                }
                            }
                        }
                    }
                }
                privoRaRankClubInfos = rankClubInfoList.OrderBy(a => a.rank).ToArray();
            }
            else
                privoRaRankClubInfos = rankClubInfos.OrderBy(a => a.rank).ToArray();
    }

    /// <summary>
    /// 更新核心道具到数据里
    /// </summary>
    public void syncCoreGameItems(PRIVORALineupItem[] lineupItems)
    {
        if (lineupItems != null)
        {
            // privoRaLineupItemlist is shared scratch storage and is cleared before each merge.
            privoRaLineupItemlist.Clear();
            //特殊处理追加
            if (privoRaLineupItems != null)
            {
                PRIVORALineupItem[] oldGameItems = privoRaLineupItems;
                for (int i = 0; i < lineupItems.Length; i++)
                {
                    var newItem = lineupItems[i];
                    // Items are matched by id and updated in place, so any existing references to
                    // the old items see the new values.
                    var oldItem = oldGameItems.FirstOrDefault(a => a.id == newItem.id);//在旧列表里找到当前修改的道具
                    if (oldItem != null)
                    {
                        oldItem.cardId = newItem.cardId;
                        oldItem.itemId = newItem.itemId;
                        oldItem.itemType = newItem.itemType;
                        oldItem.isActive = newItem.isActive;
                        oldItem.itemNumber = newItem.itemNumber;
                        oldItem.itemUseNum = newItem.itemUseNum;
                    }
                    else
                    {
                        privoRaLineupItemlist.Add(newItem);
                    }
                }

                // The new unmatched items come first and all old items follow them, so newly
                // received items lead the merged array.
                privoRaLineupItemlist.AddRange(oldGameItems);
                privoRaLineupItems = privoRaLineupItemlist.ToArray();
            }
            else
            {
                for (int i = 0; i < lineupItems.Length; i++)
                {
                    privoRaLineupItemlist.Add(lineupItems[i]);
                }
                privoRaLineupItems = privoRaLineupItemlist.ToArray();
            }
            // The grouped arrays are rebuilt after every merge so they match privoRaLineupItems.
            splitItems();
        }
    }

    /// <summary>
    /// 分装核心道具到数据类型里
    /// </summary>
    public void splitItems()
    {
        // The three lists are reused. Items of any other itemType are left out of every grouped
        // array.
        listArmors.Clear();
        listSkillBooks.Clear();
        listprors.Clear();
        if (privoRaLineupItems != null)
        {
            for (int i = 0; i < privoRaLineupItems.Length; i++)
            {
                var item = privoRaLineupItems[i];
                if (item.itemType == PRIVORAClassType.PRIVORACoreGameArmor)
                {
                    listArmors.Add(item);
                }
                else if (item.itemType == PRIVORAClassType.PRIVORACoreGameSkillBook)
                {
                    listSkillBooks.Add(item);
                }
                else if (item.itemType == PRIVORAClassType.PRIVORACoreGameProp)
                {
                    listprors.Add(item);
                }
            }
        }
        // Armors are sorted by card id, with the highest quality first within each card. Skill
        // books put active ones first, then sort by quality. Props are sorted by quality alone.
        coreGameArmors = listArmors.OrderBy(a => a.cardId).ThenByDescending(a => a.qualityId).ToArray();
        coreGameSkillBooks = listSkillBooks.OrderByDescending(a => a.isActive).ThenByDescending(a => a.qualityId).ToArray();
        coreGamePror = listprors.OrderByDescending(a => a.qualityId).ToArray();
        // Called only after all three arrays have been reassigned.
        setUseCoreGamePror();
    }

    /// <summary>
    /// 转化coreGameSkillBooks到可用道具（相同的技能书减少显示数量）
    /// </summary>
    /// <returns></returns>
    public PRIVORALineupItem[] GetCoreGameSkillBooks()
    {
        privoRaLineupItemSkilllist.Clear();
        dic.Clear();
        if (coreGameSkillBooks != null)
        {
            // Inactive books are selected before itemNumber is reset, but the reset changes the
            // same objects, so the filter is unaffected.
            var emptyLineupItems = coreGameSkillBooks.Where(a => a.isActive != 1).ToArray();

            foreach (var items in coreGameSkillBooks)
            {
                // Every book's itemNumber is reset to 1 first, so repeated calls count from
                // scratch instead of adding up.
                items.itemNumber = 1;
            }
            for (int i = 0; i < emptyLineupItems.Length; i++)
            {
                // Inactive books are merged by itemId: the first one seen represents the group and
                // its itemNumber counts the copies. Three inactive books with itemId 7 become one
                // entry with itemNumber 3.
                if (dic.ContainsKey(emptyLineupItems[i].itemId))
                {
                    dic[emptyLineupItems[i].itemId].itemNumber++;
                }
                else
                {
                    dic.Add(emptyLineupItems[i].itemId, emptyLineupItems[i]);
                }
            }
            privoRaLineupItemSkilllist.AddRange(dic.Values.ToArray());
            // Active books are not merged; each is listed on its own after the merged inactive
            // entries.
            var activeLineupItems = coreGameSkillBooks.Where(a => a.isActive == 1).ToArray();
            privoRaLineupItemSkilllist.AddRange(activeLineupItems);
        }
        return privoRaLineupItemSkilllist.ToArray();
    }


    /// <summary>
    /// Adds a tip at most once per item. It needs a lower-tier owned card that shares a position
    /// with the offered card, and cardItem.hasPos() must be true. An empty allCards or a null card
    /// adds nothing.
    /// </summary>
    public void checkAndAddGuideTips(PRIVORABuyCardItem cardItem, PRIVORACard[] allCards)
    {
        if (privoraBuyCardItemGuideTips.Contains(cardItem))
        {
            return;
        }
        PRIVORACard card = cardItem.getCard();
        if (card != null)
        {
            int level = getCardFIFAAbility(card);
            if (allCards.Length > 0)
            {
                for (int i = 0; i < allCards.Length; i++)
                {
                    PRIVORACard allcard = allCards[i];
                    if (getCardFIFAAbility(allcard) < level && cardItem.hasPos())
                    {
                        // Each of the offered card's positions is compared with each of the owned
                        // card's. Second and third positions only match when they are set to
                        // something other than none.
                        if (allcard.footballerPosition1 == card.footballerPosition1 ||
                            (allcard.footballerPosition2 != PRIVORACardPostion.none && allcard.footballerPosition2 == card.footballerPosition1) ||
                            (allcard.footballerPosition3 != PRIVORACardPostion.none && allcard.footballerPosition3 == card.footballerPosition1) ||
                            (card.footballerPosition2 != PRIVORACardPostion.none && allcard.footballerPosition1 == card.footballerPosition2) ||
                            (card.footballerPosition2 != PRIVORACardPostion.none && allcard.footballerPosition2 != PRIVORACardPostion.none && allcard.footballerPosition2 == card.footballerPosition2) ||
                            (card.footballerPosition2 != PRIVORACardPostion.none && allcard.footballerPosition3 != PRIVORACardPostion.none && allcard.footballerPosition3 == card.footballerPosition2) ||
                            (card.footballerPosition3 != PRIVORACardPostion.none && allcard.footballerPosition1 == card.footballerPosition3) ||
                            (card.footballerPosition3 != PRIVORACardPostion.none && allcard.footballerPosition2 != PRIVORACardPostion.none && allcard.footballerPosition2 == card.footballerPosition3) ||
                            (card.footballerPosition3 != PRIVORACardPostion.none && allcard.footballerPosition3 != PRIVORACardPostion.none && allcard.footballerPosition3 == card.footballerPosition3))
                        {
                            addGuideTip(cardItem);
                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only called after the Contains check in checkAndAddGuideTips, so the same item is not added
    /// twice.
    /// </summary>
    private void addGuideTip(PRIVORABuyCardItem cardItem)
    {
        privoraBuyCardItemGuideTips.Add(cardItem);
    }

    public void rmoveGuideTip(PRIVORABuyCardItem cardItem)
    {
        if (privoraBuyCardItemGuideTips.Contains(cardItem))
        {
            privoraBuyCardItemGuideTips.Remove(cardItem);
        }
    }

    public void clearGuideTips()
    {
        privoraBuyCardItemGuideTips.Clear();
    }

    public void checkGuideTips()
    {
        if (privoraBuyCardItemGuideTips.Count > 0)
        {
            // Picks a random tip. If it matches the one shown last time and there is more than one
            // tip, the pick moves on to the next index, wrapping to 0. For example, with 3 tips
            // and a last index of 2, a roll of 2 shows tip 0.
            int index = UnityEngine.Random.Range(0, privoraBuyCardItemGuideTips.Count);
            if (privoraBuyCardItemGuideTipsLastIndex == index && privoraBuyCardItemGuideTips.Count > 1)
            {
                privoraBuyCardItemGuideTipsLastIndex += 1;
                if (privoraBuyCardItemGuideTipsLastIndex >= privoraBuyCardItemGuideTips.Count)
                {
                    privoraBuyCardItemGuideTipsLastIndex = 0;
                }
                index = privoraBuyCardItemGuideTipsLastIndex;
            }
            else
            {
                privoraBuyCardItemGuideTipsLastIndex = index;
            }
            var item = privoraBuyCardItemGuideTips[index];
            if (item != null)
            {
                // The board is parented to the item's transform and placed 140 units above it.
                var privoraGuideTipBoard = CMM.current.ui.show<PRIVORAGuideTipBoard>("Prefabs/UI/Guide/", item.transform);
                privoraGuideTipBoard.transform.localPosition = new Vector3(0f, 140f, 0f);
                privoraGuideTipBoard.loadData(item.getCard(), PRIVORAGuideTipBgType.Top);
            }
        }
    }

    /// <summary>
    /// 设置技能书激活状态
    /// </summary>
    /// <param name="privoraLineupItemId"></param>
    /// <param name="cardId"></param>
    public void setLineupItemSkillAvtive(int privoraLineupItemId, int cardId)
    {
        // Works on the current club's coreGameSkillBooks rather than on this instance. The id is
        // expected to be present there, since the result is used without a null check.
        var item = DFCGM.current.PRIVORAPlayerClub.coreGameSkillBooks.FirstOrDefault(a => a.id == privoraLineupItemId);
        item.isActive = 1;
        item.cardId = cardId;
        // The active book counts as one copy, which matches how GetCoreGameSkillBooks lists active
        // books one by one.
        item.itemNumber = 1;
    }

    public PRIVORALineupItem[] GetSureUsePrors()
    {
        return getSureUsePror();
    }

}
