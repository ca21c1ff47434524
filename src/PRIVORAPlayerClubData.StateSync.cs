/*
 * Holds the player club's derived-state helpers. Arrays that arrive from sync are merged into or
 * rebuilt from the existing fields: items, free armours, guide states, red points, activity states
 * and buffs. Read-only queries then work over that state: society ordering, career unlocks, lineup
 * validity, discounts, server time and bag filtering. Several queries keep lazily built caches on
 * the instance (backupSocietys, careerSmall_, redPointDic). A few methods read the global
 * DFCGM.current.PRIVORAPlayerClub instead of this instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UniLinq;
using System;
using DarkTonic.MasterAudio;

public partial class PRIVORAPlayerClubData : PRIVORATeamData, IDFCDataEventListener
{
    /// <summary>
    /// 获取排序俱乐部
    /// </summary>
    /// <returns></returns>
    private PRIVORASociety[] getSortSocieties()
    {
        // Re-sorts only when the cached snapshot no longer matches societys. Changes to player
        // counts or points on the same entries do not trigger a new sort, so the earlier order is
        // returned.
        bool needSort = false;
        // On the first call there is no snapshot, so societys is copied and a sort is forced.
        if (backupSocietys == null)
        {
            backupSocietys = new List<PRIVORASociety>();
            for (int i = 0; i < societys.Length; i++)
            {
                backupSocietys.Add(societys[i]);
            }
            needSort = true;
        }
        else
        {
            bool notSameSocietyAssets = false;
            // Entries are compared position by position with !=. A different length, or any
            // mismatch at any index, counts as a change.
            if (backupSocietys.Count == societys.Length)
            {
                for (int i = 0; i < backupSocietys.Count; i++)
                {
                    if (backupSocietys[i] != societys[i])
                    {
                        notSameSocietyAssets = true;
                        break;
                    }
                }
            }
            else
            {
                notSameSocietyAssets = true;
            }

            if (notSameSocietyAssets)
            {
                backupSocietys.Clear();
                for (int i = 0; i < societys.Length; i++)
                {
                    backupSocietys.Add(societys[i]);
                }
                needSort = true;
            }
        }

        // Societies with free places come first and full ones after. Each group is ordered by
        // leagueClubsPoints, highest first. Example: A (full, 50), B (not full, 10) and C (not
        // full, 30) give C, B, A.
        if (needSort)
        {
            List<PRIVORASociety> notFullSocietys = new List<PRIVORASociety>();
            List<PRIVORASociety> fullSocietys = new List<PRIVORASociety>();
            resultSortedSocietys.Clear();
            for (int i = 0; i < backupSocietys.Count; i++)
            {
                if (backupSocietys[i].curPlayersCount < backupSocietys[i].maxPlayersCount)
                {
                    notFullSocietys.Add(backupSocietys[i]);
                }
                else
                {
                    fullSocietys.Add(backupSocietys[i]);
                }
            }

            PRIVORASociety[] sortedNotFullSocietys = notFullSocietys.OrderByDescending(a => a.leagueClubsPoints).ToArray();
            PRIVORASociety[] sortedFullSocietys = fullSocietys.OrderByDescending(a => a.leagueClubsPoints).ToArray();


            resultSortedSocietys.AddRange(sortedNotFullSocietys);
            resultSortedSocietys.AddRange(sortedFullSocietys);
        }
        // A new array is returned each call, so callers cannot reorder the cached
        // resultSortedSocietys.
        return resultSortedSocietys.ToArray();
    }

    /// <summary>
    /// 设置公会俱乐部
    /// </summary>
    /// <returns></returns>
    public PRIVORASocietyClub[] GetSocietyClub(PRIVORASocietyClub[] clubs)
    {
        // Mutates the passed array in place and returns the same reference. A rank of 0 gives
        // haveRank 0 and any other rank gives haveRank 1.
        if (clubs == null)
            return null;
        int length = clubs.Length;
        for (int i = 0; i < length; i++)
        {
            if (clubs[i].rank == 0)
            {
                clubs[i].haveRank = 0;
            }
            else
            {
                clubs[i].haveRank = 1;
            }
        }
        return clubs;
    }

    /// <summary>
    /// 是否可以领取新人任务奖励
    /// </summary>
    public bool canComplete
    {
        get
        {
            // True while completedCount is still below maxTaskCount. Once they are equal it is
            // false.
            return maxTaskCount > completedCount;
        }
    }

    /// <summary>
    /// 是否完成新手训练
    /// </summary>
    /// <returns></returns>
    public bool getIsPassTraining()
    {
        // Reads the global player club's level, not this instance's. Level 30 or higher counts as
        // passed.
        if (DFCGM.current.PRIVORAPlayerClub.level >= 30)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否有声望系统
    /// </summary>
    /// <returns></returns>
    public bool getResetState()
    {
        // Only a resetState of exactly 1 counts as enabled.
        if (resetState == 1)
            return true;
        return false;
    }


    /// <summary>
    /// 按照SocietyTaskRule里的TaskQuality从低到高排序
    /// </summary>
    /// <returns></returns>
    public PRIVORASocietyTask[] SortSocietyTask()
    {
        // The rule table is loaded on every call. Each task then has its matching rule, looked up
        // by taskId, written onto it before sorting.
        PRIVORASocietyTaskRule[] societyTaskRules = PRIVORAEntityFactory.createBySource<PRIVORASocietyTaskRule>();
        for (int i = 0, length = society.societyTasks.Length; i < length; i++)
        {
            PRIVORASocietyTaskRule societyTaskRule = societyTaskRules.FirstOrDefault(a => a.id == society.societyTasks[i].taskId);
            society.societyTasks[i].societyTaskRule = societyTaskRule;
        }
        // The sort is ascending by the attached rule's taskQuality. The returned array is new, but
        // the tasks inside it are the same objects that were just given their rules.
        return society.societyTasks.OrderBy(a => a.societyTaskRule.taskQuality).ToArray();
    }

    /// <summary>
    /// 是否可以加载助理器装时装
    /// </summary>
    public bool CanLoadAssistantJerseyModel
    {
        get
        {
            // Returns false only when both ids are negative. A zero id still counts as loadable
            // here, although GetWearAssistantJersey needs ids above zero.
            if (secretaryFashionClothId < 0 && secretaryClothId < 0)
                return false;
            return true;
        }
    }


    /// <summary>
    /// 获取要穿戴助理器装或时装
    /// </summary>
    public PRIVORAAssistantJerseyFashion GetWearAssistantJersey
    {
        get
        {
            // The fashion outfit wins only when its id is positive and clothesState is 1.
            // Otherwise the regular outfit is used if its id is positive. Example: fashion 5,
            // state 0 and cloth 3 yield the entry with id 3.
            if (secretaryFashionClothId > 0 && clothesState == 1)
                return PRIVORAEntityFactory.createBySource<PRIVORAAssistantJerseyFashion>().FirstOrDefault(a => a.id == secretaryFashionClothId);
            else if (secretaryClothId > 0)
                return PRIVORAEntityFactory.createBySource<PRIVORAAssistantJerseyFashion>().FirstOrDefault(a => a.id == secretaryClothId);
            return null;
        }
    }
    /// <summary>
    /// [议会 梦境]是否可以加载助理器装时装
    /// </summary>
    public bool CanLoadAssistantJerseyModelById(int secretaryClothId_, int secretaryFashionClothId_)
    {
        // Same check as CanLoadAssistantJerseyModel, but for ids passed in by the caller instead
        // of this club's fields.
        if (secretaryFashionClothId_ < 0 && secretaryClothId_ < 0)
            return false;
        return true;
    }
    /// <summary>
    /// [议会 梦境]获取要穿戴助理器装或时装
    /// 未穿戴则返回null
    /// </summary>
    public PRIVORAAssistantJerseyFashion GetWearAssistantJerseyById(int secretaryClothId_, int secretaryFashionClothId_, int clothesState_)
    {
        // Same priority as GetWearAssistantJersey: fashion when its id is positive and
        // clothesState_ is 1, else a positive regular id, else null.
        if (secretaryFashionClothId_ > 0 && clothesState_ == 1)
            return PRIVORAEntityFactory.createBySource<PRIVORAAssistantJerseyFashion>().FirstOrDefault(a => a.id == secretaryFashionClothId_);
        else if (secretaryClothId_ > 0)
            return PRIVORAEntityFactory.createBySource<PRIVORAAssistantJerseyFashion>().FirstOrDefault(a => a.id == secretaryClothId_);
        return null;
    }
    public bool isCareerOpen(int careerId)
    {
        // career holds the last cleared stage, so every stage up to the next one is open. Example:
        // career 4 opens ids 1 to 5.
        return careerId <= career + 1;
    }

    public int getCurrentOpenCareerBigId()
    {
        // With nothing cleared, the first big chapter is reported.
        if (career == 0)
            return 1;
        // The career stage table is loaded once and kept in careerSmall_ for later calls.
        if (careerSmall_ == null)
            careerSmall_ = PRIVORAEntityFactory.createBySource<PRIVORACareerSmall>();
        // The next stage (career + 1) decides the chapter. When no such stage exists, the cleared
        // stage's chapter is returned instead.
        var curCareerSmall = careerSmall_.FirstOrDefault(a => a.id == career + 1);
        if (curCareerSmall != null)
            return curCareerSmall.careerBigId;
        return careerSmall_.FirstOrDefault(a => a.id == career).careerBigId;
    }

    public bool isEliteCareerOpen(int eliteCareerId)
    {
        // Same unlock rule as isCareerOpen: every elite stage up to one past eliteCareer is open.
        return eliteCareerId <= eliteCareer + 1;
    }

    public int getCurrentOpenEliteCareerBigId()
    {
        // Mirrors getCurrentOpenCareerBigId over the elite stage table, which is cached in
        // eliteCareerSmall_.
        if (eliteCareer == 0)
            return 1;
        if (eliteCareerSmall_ == null)
            eliteCareerSmall_ = PRIVORAEntityFactory.createBySource<PRIVORAEliteCareerSmall>();
        var curEliteCareerSmall = eliteCareerSmall_.FirstOrDefault(a => a.id == eliteCareer + 1);
        if (curEliteCareerSmall != null)
            return curEliteCareerSmall.eliteCareerBigId;
        return eliteCareerSmall_.FirstOrDefault(a => a.id == eliteCareer).eliteCareerBigId;
    }

    public bool checkEnemyCardStartingOK(PRIVORACard[] cards, int[] cardStartingIds)
    {
        bool result = true;
        // Both arrays must hold more than 10 entries, otherwise the result is false. Example:
        // exactly 10 starting ids fail before any lookup.
        if (cards.Length <= 10 || cardStartingIds.Length <= 10)
            return false;
        // Every starting id must match a card id. The first missing one stops the scan with false.
        for (int i = 0; i < cardStartingIds.Length; i++)
        {
            if (cards.FirstOrDefault(a => a.id == cardStartingIds[i]) == null)
            {
                result = false;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// 检测俱乐部球员阵容是否存在问题
    /// </summary>
    /// <returns></returns>
    public bool checkCardStartingOK()
    {
        bool result = true;
        // Checks the global player club's lineup and cards rather than this instance's. An empty
        // starting list passes.
        for (int i = 0; i < DFCGM.current.PRIVORAPlayerClub.lineup.cardStartingIds.Length; i++)
        {
            if (DFCGM.current.PRIVORAPlayerClub.cards.FirstOrDefault(a => a.id == DFCGM.current.PRIVORAPlayerClub.lineup.cardStartingIds[i]) == null)
            {
                result = false;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// 设置服务器时间差
    /// </summary>
    public void SetTimeDifference()
    {
        // Must run after serverCurrentTime has been set. The stored offset is local time minus
        // server time at that moment.
        timeDifference = DateTime.Now - serverCurrentTime;
    }

    /// <summary>
    /// 获取服务器已同步时间
    /// </summary>
    public DateTime serverTime
    {
        get
        {
            // Applies the saved offset to the current local clock. Example: local 12:00:10 against
            // server 12:00:00 stores 10 seconds, so a later local 12:05:10 reads as 12:05:00.
            return DateTime.Now - timeDifference;
        }
    }

    /// <summary>
    /// 判断是否在优惠购买列表里
    /// </summary>
    public bool isFirstDrawListContains
    {
        get
        {
            return firstDrawList.Contains(firstDiscountedDrawID);
        }
    }
    /// <summary>
    /// isDiscountAll 全部折扣
    /// </summary>
    public bool isDiscountendDraw(int id)
    {
        // The global discount flag overrides per-recharge steps. Otherwise a step with a matching
        // rechargeId is required.
        if (isDiscountAll == true)
            return true;
        if (steps != null)
        {
            for (int i = 0, length = steps.Length; i < length; i++)
            {
                if (steps[i].rechargeId == id)
                {
                    return true;
                }
            }
        }

        return false;
    }
    public int DiscountValue(int id)
    {
        // Takes the same priority as isDiscountendDraw. With the global flag, discountAllCount is
        // returned; otherwise the first matching step's costCount is returned.
        if (isDiscountAll == true)
            return discountAllCount;
        if (steps != null)
        {
            for (int i = 0, length = steps.Length; i < length; i++)
            {
                if (steps[i].rechargeId == id)
                {
                    return steps[i].costCount;
                }
            }
        }

        // 100 is returned when neither the global flag nor any step applies.
        return 100;
    }
    public void syncGuideStates()
    {
        // Passing null selects the rebuild path, which refreshes the list from the source table.
        syncGuideStates(null);
    }

    public void syncGuideStates(PRIVORAGuideState[] guides)
    {
        // Incoming states are copied onto existing entries with the same id. Unknown ids are
        // ignored, and nothing happens while guideStates is still null.
        if (guides != null)
        {
            if (guideStates != null)
            {
                for (int i = 0; i < guides.Length; i++)
                {
                    PRIVORAGuideState guide = guides[i];
                    PRIVORAGuideState current = guideStates.FirstOrDefault(a => a.id == guide.id);
                    if (current != null)
                    {
                        current.state = guide.state;
                    }
                }
            }
        }
        else
        {
            if (guideStates == null)
                guideStates = PRIVORAEntityFactory.createBySource<PRIVORAGuideState>();
            if (guideStates != null)
            {
                // A fresh table from the source is reset to state 0, then saved states are copied
                // over by id. Guides missing from the source are dropped, and new guides start at
                // 0.
                PRIVORAGuideState[] defaultStates = PRIVORAEntityFactory.createBySource<PRIVORAGuideState>();
                for (int i = 0; i < defaultStates.Length; i++)
                {
                    defaultStates[i].state = 0;
                }
                for (int i = 0; i < guideStates.Length; i++)
                {
                    PRIVORAGuideState guide = guideStates[i];
                    PRIVORAGuideState target = defaultStates.FirstOrDefault(a => a.id == guide.id);
                    if (target != null)
                    {
                        target.state = guide.state;
                    }
                }
                guideStates = defaultStates;
            }
        }
    }

    /// <summary>
    /// 通过修改俱乐部已有的道具数量更新俱乐部道具
    /// </summary>
    public void syncItems()
    {
        // removeChache is called for both consume-item types before the whole item list is rebuilt
        // through the factory.
        PRIVORAEntityFactory.removeChache<PRIVORAConsumeItem>();
        PRIVORAEntityFactory.removeChache<PRIVORAConsumeItemDebris>();
        syncItems(null);
    }

    public void syncItems(PRIVORAItem[] items)
    {
        if (items != null)
        {
            List<PRIVORAItem> newItems = new List<PRIVORAItem>();
            if (this.items != null)
            {
                // Merge path. An incoming item updates an existing one only when id and type match
                // and the runtime type equals the one found by that type's name.
                List<PRIVORAItem> oldItems = this.items.ToList();
                for (int i = 0; i < items.Length; i++)
                {
                    PRIVORAItem newItem = items[i];
                    string typeName = newItem.type.ToString();
                    PRIVORAItem oldItem = oldItems.FirstOrDefault(a => a.id == newItem.id && a.type == newItem.type);
                    if (oldItem != null && Type.GetType(typeName) == oldItem.GetType())
                    {
                        // A number of -99 leaves the stored count unchanged.
                        if (newItem.number != -99)
                        {
                            oldItem.number = newItem.number;
                        }
                    }
                    else
                    {
                        // Items with no match are built fresh by the factory. They are placed
                        // ahead of all existing items in the final array.
                        PRIVORAItem item = PRIVORAEntityFactory.create(newItem.type, newItem.id) as PRIVORAItem;
                        item.number = newItem.number;
                        newItems.Add(item);
                    }
                }
                // Existing items that are absent from the incoming list are kept unchanged.
                newItems.AddRange(oldItems);
                this.items = newItems.ToArray();
                return;
            }

            // With no current items, every incoming entry is created new, copying only its number.
            for (int i = 0; i < items.Length; i++)
            {
                PRIVORAItem item = PRIVORAEntityFactory.create(items[i].type, items[i].id) as PRIVORAItem;
                item.number = items[i].number;
                newItems.Add(item);
            }
            this.items = newItems.ToArray();
            return;
        }

        if (this.items != null)
        {
            // Rebuild path. Each item is recreated from the factory by type and id, and only
            // number and isLock are carried over.
            List<PRIVORAItem> rebuiltItems = new List<PRIVORAItem>();
            for (int i = 0; i < this.items.Length; i++)
            {
                PRIVORAItem oldItem = this.items[i];
                PRIVORAItem item = PRIVORAEntityFactory.create(oldItem.type, oldItem.id) as PRIVORAItem;
                item.number = oldItem.number;
                item.isLock = oldItem.isLock;
                rebuiltItems.Add(item);
            }
            this.items = rebuiltItems.ToArray();
        }
    }

    public void syncFreeArmor()
    {
        // Null selects the rebuild path of the overload below.
        syncFreeArmor(null);
    }

    /// <summary>
    /// 通过修改俱乐部已有的装备更新俱乐部装备
    /// </summary>
    /// <param name="freeArmorsList"></param>
    public void syncFreeArmor(PRIVORAFreeArmor[] freeArmorsList)
    {
        if (freeArmorsList != null)
        {
            List<PRIVORAFreeArmor> newArmors = new List<PRIVORAFreeArmor>();
            List<PRIVORAFreeArmor> oldArmors = new List<PRIVORAFreeArmor>();
            if (freeArmors != null)
            {
                oldArmors = freeArmors.ToList();
            }
            for (int i = 0; i < freeArmorsList.Length; i++)
            {
                PRIVORAFreeArmor newFreeArmor = freeArmorsList[i];
                string typeName = newFreeArmor.itemType.ToString();
                // Matching uses the instance id plus itemType, while new armours are created from
                // itemId. Matches also need the runtime type found by the itemType name.
                PRIVORAFreeArmor oldArmor = oldArmors.FirstOrDefault(a => a.id == newFreeArmor.id && a.itemType == newFreeArmor.itemType);
                if (oldArmor != null && Type.GetType(typeName) == oldArmor.GetType())
                {
                    // -99 keeps the stored number. A null extra keeps the stored extra.
                    if (newFreeArmor.number != -99)
                    {
                        oldArmor.number = newFreeArmor.number;
                    }
                    if (newFreeArmor.extra != null)
                    {
                        oldArmor.extra = newFreeArmor.extra;
                    }
                }
                else
                {
                    // ShallowCopy is called on the factory result, and id, itemId, number and
                    // extra are set on the returned copy. New armours go ahead of the existing
                    // ones.
                    PRIVORAFreeArmor armor = (PRIVORAEntityFactory.create(newFreeArmor.itemType, newFreeArmor.itemId) as PRIVORAFreeArmor).ShallowCopy();
                    armor.number = newFreeArmor.number;
                    armor.id = newFreeArmor.id;
                    armor.itemId = newFreeArmor.itemId;
                    armor.extra = newFreeArmor.extra;
                    newArmors.Add(armor);
                }
            }
            newArmors.AddRange(oldArmors);
            freeArmors = newArmors.ToArray();
            return;
        }

        if (freeArmors != null)
        {
            // Each armour is recreated from its itemType and itemId. Number, id, itemId and extra
            // are carried over from the old entry.
            List<PRIVORAFreeArmor> rebuiltArmors = new List<PRIVORAFreeArmor>();
            for (int i = 0; i < freeArmors.Length; i++)
            {
                PRIVORAFreeArmor oldArmor = freeArmors[i];
                PRIVORAFreeArmor armor = (PRIVORAEntityFactory.create(oldArmor.itemType, oldArmor.itemId) as PRIVORAFreeArmor).ShallowCopy();
                armor.number = oldArmor.number;
                armor.id = oldArmor.id;
                armor.itemId = oldArmor.itemId;
                armor.extra = oldArmor.extra;
                rebuiltArmors.Add(armor);
            }
            freeArmors = rebuiltArmors.ToArray();
        }
    }

    /// <summary>
    /// 创建红点
    /// </summary>
    /// <param name="type"></param>
    /// <param name="state"></param>
    /// <returns></returns>
    public PRIVORARedPoint[] CreateRedPoint(int type, int state)
    {
        var redPoint = new PRIVORARedPoint();
        redPoint.type = type;
        redPoint.state = state;

        // Wraps one red point in an array so it can be passed straight to syncRedPoints.
        return new PRIVORARedPoint[] { redPoint };
    }

    public void syncRedPoints()
    {
        // Re-applies the red points held in the redpoints field.
        syncRedPoints(redpoints);
    }

    public void syncRedPoints(PRIVORARedPoint[] redPoints)
    {
        // A null array changes nothing. The dictionary is created lazily on the first non-null
        // call.
        if (redPoints == null)
            return;

        if (redPointDic == null)
            redPointDic = new Dictionary<PRIVORARedPointType, PRIVORARedPoint>();

        for (int i = 0, length = redPoints.Length; i < length; i++)
        {
            PRIVORARedPoint redPoint = redPoints[i];
            PRIVORARedPointType type = (PRIVORARedPointType)redPoint.type;
            // NEW_CLUB_ITEM entries build up: incoming items are added to the stored entry and its
            // state is overwritten. Any other type is replaced by the incoming object.
            if (redPointDic.ContainsKey(type))
            {
                if (type == PRIVORARedPointType.NEW_CLUB_ITEM)
                {
                    redPointDic[type].AddItems(redPoint.item);
                    redPointDic[type].state = redPoint.state;
                }
                else
                {
                    redPointDic[type] = redPoint;
                }
            }
            else
            {
                if (type == PRIVORARedPointType.NEW_CLUB_ITEM)
                {
                    // A first NEW_CLUB_ITEM entry has InitItems called before it is stored.
                    redPoint.InitItems();
                }
                redPointDic.Add(type, redPoint);
            }
        }
    }

    /// <summary>
    /// 获取红点消息
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool GetRedPointState(PRIVORARedPointType type)
    {
        if (redPointDic == null)
            return false;
        // Only a state of exactly 1 reports a red point. Missing types report none.
        return redPointDic.ContainsKey(type) && redPointDic[type].state == 1;
    }

    /// <summary>
    /// 获取指定物品的红点消息
    /// </summary>
    /// <param name="type"></param>
    /// <param name="item"></param>
    /// <returns></returns>
    public bool GetItemRedPointState(PRIVORARedPointType type, PRIVORAItem item)
    {
        if (redPointDic == null)
            return false;

        // Also requires the entry to list the given item. A null item always gives false.
        if (item != null && redPointDic.ContainsKey(type) && redPointDic[type].state == 1 && redPointDic[type].isConstains(item))
            return true;

        return false;
    }

    /// <summary>
    /// 去掉指定物品红点
    /// </summary>
    public void RemoveItemRedPoint(PRIVORARedPointType type, PRIVORAItem item)
    {
        if (redPointDic == null)
            return;

        // Only the item is removed; the entry's overall state is not changed here.
        if (item != null && redPointDic.ContainsKey(type))
            redPointDic[type].RemoveItems(item);
    }

    /// <summary>
    /// 去掉红点状态
    /// </summary>
    /// <param name="type"></param>
    public void ChangeRedPointState(PRIVORARedPointType type)
    {
        if (redPointDic == null)
            return;

        // NEW_CLUB_ITEM also has its item list cleared. The entry stays in the dictionary with
        // state 0.
        if (redPointDic.ContainsKey(type))
        {
            if (type == PRIVORARedPointType.NEW_CLUB_ITEM)
            {
                redPointDic[type].ClearItems();
            }

            //整体状态设置成：没红点
            redPointDic[type].state = 0;
        }

    }
    public void syncActivityStates()
    {
        // Re-applies the states held in the activeStates field.
        syncActiveStates(activeStates);
    }

    /// <summary>
    /// 活动状态
    /// </summary>
    /// <param name="activeStates"></param>
    public void syncActiveStates(PRIVORAActivityActiveState[] activeStates)
    {
        // A null array changes nothing. Repeated types keep the last value in the array.
        if (activeStates == null)
            return;

        if (activeStateDic == null)
            activeStateDic = new Dictionary<PRIVORAActiveType, int>();

        for (int i = 0, length = activeStates.Length; i < length; i++)
        {
            PRIVORAActivityActiveState activeState = activeStates[i];
            PRIVORAActiveType type = (PRIVORAActiveType)activeState.type;
            if (activeStateDic.ContainsKey(type))
            {
                activeStateDic[type] = activeState.state;
            }
            else
            {
                activeStateDic.Add(type, activeState.state);
            }
        }
    }

    /// <summary>
    /// 获取活动状态 1:开启
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool GetActiveState(PRIVORAActiveType type)
    {
        // Reports open only for a stored value of exactly 1.
        return activeStateDic != null && activeStateDic.ContainsKey(type) && activeStateDic[type] == 1;
    }
    public int GetActiveId(PRIVORAActiveType type)
    {
        // Returns the same stored value that GetActiveState compares with 1, or 0 when the type is
        // absent.
        if (activeStateDic != null && activeStateDic.ContainsKey(type))
        {
            return activeStateDic[type];
        }
        return 0;
    }

    public void syncLineup()
    {
    }

    public void copyOriginalCardIds()
    {
        // Adds the original, now and replaced id lists to allChangeCardIds in that order. Ids
        // already present are skipped, so each id appears once, and any existing entries are kept.
        for(int i = 0;i < originalCardIds.Count;i++)
        {
            if(!allChangeCardIds.Contains(originalCardIds[i]))
            {
                allChangeCardIds.Add(originalCardIds[i]);
            }
        }
        for(int i = 0;i < nowCardIds.Count;i++)
        {
            if(!allChangeCardIds.Contains(nowCardIds[i]))
            {
                allChangeCardIds.Add(nowCardIds[i]);
            }
        }
        for(int i = 0;i < replacedCardIds.Count;i++)
        {
            if(!allChangeCardIds.Contains(replacedCardIds[i]))
            {
                allChangeCardIds.Add(replacedCardIds[i]);
            }
        }
    }

    /// <summary>
    /// 加载同步下来的Buff
    /// </summary>
    public void LoadBuffData()
    {
        // Null or empty buff lists are ignored.
        if (buffList == null || buffList.Length == 0)
        {
            return;
        }

        for (int i = 0, length = buffList.Length; i < length; i++)
        {

            PRIVORABuffListInfo buffInfo = buffList[i];
            // Buffs are judged against the stored serverCurrentTime snapshot, not the serverTime
            // property. A buff ending exactly at that time is skipped.
            if (buffInfo.endTime <= serverCurrentTime)
            {
                continue;
            }

            PRIVORABuffType buffType = buffInfo.type;
            switch (buffType)
            {
                case PRIVORABuffType.Formation:
                    break;
                // With several active guild buffs, the last one in the list sets
                // guildSecretaryClothId.
                case PRIVORABuffType.Guild:
                    // 助理器装Buff
                    guildSecretaryClothId = buffInfo.id;
                    syncLineup();
                    break;
            }
            
        }
    }

    public PRIVORAItem[] getSortedItems(PRIVORABagItemType bagItemType)
    {
        List<PRIVORAItem> tempItems = new List<PRIVORAItem>();
        if (items != null)
        {
            // Walks items from last to first, so the result lists matches in reverse storage
            // order. Items with a number of 0 are left out.
            for (int i = items.Length - 1; i >= 0; i--)
            {
                PRIVORAItem item = items[i];
                if( item.number == 0)
                    continue;
                
                PRIVORAClassType classType = item.type;    
                
                // The item-bag type selects whole items. Every other bag type selects fragments,
                // debris and soul stones.
                if(bagItemType == PRIVORABagItemType.PRIVORAItemBagItem)
                {
                    if(classType == PRIVORAClassType.PRIVORAArmor || 
                       classType == PRIVORAClassType.PRIVORAConsumeItem  ||
                       classType == PRIVORAClassType.PRIVORADesignScroll ||
                       classType == PRIVORAClassType.PRIVORACoreGameArmor ||
                       classType == PRIVORAClassType.PRIVORACoreGameProp ||
                       classType == PRIVORAClassType.PRIVORACoreGameSkillBook
                       )
                    {
                        tempItems.Add(item);
                    }
                }
                else
                {
                    if(classType == PRIVORAClassType.PRIVORAArmorDebris ||
                       classType == PRIVORAClassType.PRIVORAConsumeItemDebris ||
                       classType == PRIVORAClassType.PRIVORADesignScrollDebris ||
                       classType == PRIVORAClassType.PRIVORACardSoulStone ||
                       classType == PRIVORAClassType.PRIVORAFetterLevelUpDebris
                       )
                    {
                        tempItems.Add(item);
                    }
                }
            }
        }
        return tempItems.ToArray();
    }

    /// <summary>
    /// 获取新手球探卡
    /// </summary>
    /// <returns></returns>
    public PRIVORAItem getScoutTicketItem()
    {
        // When no ticket is found, a blank PRIVORAItem is returned rather than null.
        PRIVORAItem scoutTicket = new PRIVORAItem();
        if (items != null)
        {
            // The walk runs from the end backwards and overwrites on each match, so the match with
            // the lowest index is the one returned.
            for (int i = items.Length - 1; i >= 0; i--)
            {
                PRIVORAItem item = items[i];
                if (item.type == PRIVORAClassType.PRIVORAConsumeItem && item.id == 701)
                {
                    scoutTicket = item;
                }
            }
        }
        return scoutTicket;
    }
}
