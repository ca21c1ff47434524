/*
 * Builds and maintains the player club's lineup of armor, skill book and prop items. It generates
 * random practice armor sets, merges tower armor and owned skill books into the stored item list,
 * and attaches items to the cards of a starting lineup. It also moves, swaps or removes items
 * between cards. Most builders share the privoRaLineupItemlist buffer: they clear it first and
 * copy it out with ToArray, so the buffer holds only the latest result. A card slot is linked to a
 * club item when the slot's id equals the item's id and the item's cardId names the card; the
 * unequip and swap methods update both sides and set isChangeBaller on the global club. The file
 * also counts prop and skill book use against limits, checks random attributes, loads border
 * prefabs and looks up one-on-one ranks.
 */
using System;
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using UniLinq;

public partial class PRIVORAPlayerClubData : PRIVORATeamData,IDFCDataEventListener
{
    public PRIVORALineupItem[] getPctice()
    {

        // The shared buffer is cleared so that only this call's picks are returned; ToArray hands
        // back a separate array, so later calls do not change it.
        privoRaLineupItemlist.Clear();

        // Lineup ids are numbered from 1 in pick order, so a full draw of 3+3+2+2+1 armors gets
        // ids 1 to 11.
        int index = 1;
        PRIVORACoreGameArmor[] armors = PRIVORAEntityFactory.createBySource<PRIVORACoreGameArmor>();

      

        // Sorting by a fresh Guid per element shuffles each quality group, so Take picks a random
        // subset; a group with fewer armors than the count just gives what it has.
        PRIVORACoreGameArmor[] purpleArmors = armors.Where((a) => a.qualityId == (int)PRIVORAQualityType.Kongque_purple).OrderBy(q => (Guid.NewGuid())).Take(3).ToArray();
        PRIVORACoreGameArmor[] goldArmors = armors.Where((a) => a.qualityId == (int)PRIVORAQualityType.Kongque_gold).OrderBy(q => (Guid.NewGuid())).Take(3).ToArray();
        PRIVORACoreGameArmor[] redArmors = armors.Where((a) => a.qualityId == (int)PRIVORAQualityType.Kongque_red).OrderBy(q => (Guid.NewGuid())).Take(2).ToArray();
        PRIVORACoreGameArmor[] godArmors = armors.Where((a) => a.qualityId == (int)PRIVORAQualityType.Kongque_god).OrderBy(q => (Guid.NewGuid())).Take(2).ToArray();
        // Only this quality tier leaves out armors whose itemType is 11.
        PRIVORACoreGameArmor[] chacreArmors = armors.Where((a) => a.qualityId == (int)PRIVORAQualityType.Kongque_chacre && a.itemType != 11).OrderBy(q => (Guid.NewGuid())).Take(1).ToArray();

        // Groups are appended from purple to the chacre tier, and that order sets the ids given
        // below.
        List<PRIVORACoreGameArmor> loaclArmors = new List<PRIVORACoreGameArmor>();

        loaclArmors.AddRange(purpleArmors);
        loaclArmors.AddRange(goldArmors);
        loaclArmors.AddRange(redArmors);
        loaclArmors.AddRange(godArmors);
        loaclArmors.AddRange(chacreArmors);
        for (int i = 0; i < loaclArmors.Count; i++)
        {
            PRIVORALineupItem privoRaLineupItem = new PRIVORALineupItem();

            privoRaLineupItem.id = index;
            privoRaLineupItem.itemId = loaclArmors[i].id;
            privoRaLineupItem.itemType = PRIVORAClassType.PRIVORACoreGameArmor;
            // Each picked armor counts as a single piece.
            privoRaLineupItem.itemNumber = 1;
            privoRaLineupItemlist.Add(privoRaLineupItem);
            index++;
        }
        return privoRaLineupItemlist.ToArray();
    }

    public PRIVORALineupItem[] getRandomTowerArmor()
    {
        // Tower armor is drawn the same way as practice armor, and it writes to the same shared
        // buffer.
        return getPctice();
    }
    /// <summary>
    /// Keeps the armor entries of localItems and appends each tower armor whose id no armor entry
    /// in localItems already uses. Non-armor entries are dropped from the result.
    /// </summary>
    public PRIVORALineupItem[] getTowerArmor(PRIVORALineupItem[] localItems, PRIVORATowerArmorInfo[] towerArmorInfos)
    {
        List<PRIVORALineupItem> localPRIVORALineupItems = localItems.Where((a) => a.itemType == PRIVORAClassType.PRIVORACoreGameArmor).ToList();
        // With no tower data, only the filtered local armor comes back.
        if (towerArmorInfos == null || towerArmorInfos.Length == 0)
            return localPRIVORALineupItems.ToArray();

        List<PRIVORATowerArmorInfo> newArmorInfo = new List<PRIVORATowerArmorInfo>();

        for (int i = 0, icount = towerArmorInfos.Length; i < icount; i++)
        {
            // Newness is checked against the full localItems array, not the filtered list,
            // matching on lineup id and armor type.
            if (isNewArmor(localItems, towerArmorInfos[i].id))
            {
                newArmorInfo.Add(towerArmorInfos[i]);
            }
        }

        for (int i = 0, icount = newArmorInfo.Count; i < icount; i++)
        {
            PRIVORALineupItem privoRaLineupItem = new PRIVORALineupItem();

            privoRaLineupItem.id = newArmorInfo[i].id;
            privoRaLineupItem.itemId = newArmorInfo[i].itemId;
            privoRaLineupItem.itemType = PRIVORAClassType.PRIVORACoreGameArmor;
            // Tower armor added here starts with an itemNumber of 0, unlike the random picks,
            // which start at 1.
            privoRaLineupItem.itemNumber = 0;
            localPRIVORALineupItems.Add(privoRaLineupItem);
        }

        return localPRIVORALineupItems.ToArray();
    }

    /// <summary>
    /// Returns false as soon as an armor entry has the given lineup id; a matching id on a skill
    /// book or prop does not count.
    /// </summary>
    bool isNewArmor(PRIVORALineupItem[] localItems, int armorId)
    {
        bool isNew = true;
        for (int i = 0, icount = localItems.Length; i < icount; i++)
        {
            if (localItems[i].id == armorId && localItems[i].itemType == PRIVORAClassType.PRIVORACoreGameArmor)
            {
                isNew = false;
                break;
            }
        }
        return isNew;
    }

    /// <summary>
    /// Expands every owned skill book with number &gt; 0 into one lineup entry per copy. It carries
    /// the equip state over from the old entries, then appends privoRaLineupItems and stores the
    /// whole list as the club's items.
    /// </summary>
    public void AddTowerSkillBooksItem(PRIVORALineupItem[] localItems, PRIVORALineupItem[] privoRaLineupItems)
    {
        // Skill book ids start at 100. A book with number 3 followed by one with number 2 gets ids
        // 100 to 102, then 103 to 104.
        int index = 100;
        privoRaLineupItemlist.Clear();
        List<PRIVORALineupItem> localPRIVORALineupItems = localItems.Where(a => a.itemType == PRIVORAClassType.PRIVORACoreGameSkillBook).ToList();

        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].type == PRIVORAClassType.PRIVORACoreGameSkillBook && items[i].number > 0)
            {
                for (int j = 0; j < items[i].number; j++)
                {
                    PRIVORALineupItem basePlayer = new PRIVORALineupItem();

                    basePlayer.id = index;
                    basePlayer.itemType = PRIVORAClassType.PRIVORACoreGameSkillBook;
                    basePlayer.itemNumber = 0;
                    basePlayer.itemId = items[i].id;

                    // Each copy takes the cardId and isActive of the first remaining old entry
                    // with the same itemId. That entry is removed below, so the next copy inherits
                    // from the next old entry. Once they run out, FirstOrDefault gives null, the
                    // copy stays unequipped, and Remove(null) leaves the list unchanged.
                    PRIVORALineupItem olditem = localPRIVORALineupItems.FirstOrDefault(a => a.itemId == items[i].id);
                    if (olditem != null)
                    {
                        basePlayer.cardId = olditem.cardId;
                        basePlayer.isActive = olditem.isActive;
                    }
                    localPRIVORALineupItems.Remove(olditem);
                    privoRaLineupItemlist.Add(basePlayer);
                    index++;
                }
            }
        }
        privoRaLineupItemlist.AddRange(privoRaLineupItems);
        // The rebuilt list replaces the stored items before splitItems runs, so splitItems sees
        // the new contents.
        this.privoRaLineupItems = privoRaLineupItemlist.ToArray();
        splitItems();
    }

    /// <summary>
    /// Resets every card's slots and ability, then attaches each item to its card when that card is
    /// in the lineup's starting ids. Items that cannot be attached have their card link cleared.
    /// </summary>
    public void setAllCardsLineupItem(PRIVORALineupItem[] privoRaLineupItems, PRIVORALineup privoRaLineups, PRIVORACard[] privoraCards)
    {
        //重置


        for (int i = 0; i < privoraCards.Length; i++)
        {
            PRIVORACard privoraCard = privoraCards[i];
            // Every card starts from the club's empty slot set, and its ability value is reset to
            // newAbilityValue before items are added again.
            privoraCard.coreGameItems = DFCGM.current.PRIVORAPlayerClub.getNullLineupItem();
            privoraCard.abilityValue = privoraCard.newAbilityValue;
        }


        //设置装备
        for (int j = 0; j < privoRaLineupItems.Length; j++)
        {
            PRIVORALineupItem lineupItem = privoRaLineupItems[j];
            if (lineupItem.id <= 0)
            {
                // An item without an id gets the current maximum id plus one. The maximum is
                // recomputed each time, so ids 3, 0, 5, 0 become 3, 6, 5, 7.
                int id = privoRaLineupItems.Max(a => a.id);
                lineupItem.id = ++id;
            }
            // Skill books never pass this check, so this method always clears their cardId and
            // isActive.
            if (lineupItem.cardId > 0 && lineupItem.itemType != PRIVORAClassType.PRIVORACoreGameSkillBook)
            {
                int i = Array.IndexOf(privoRaLineups.cardStartingIds, lineupItem.cardId);
                if (i != -1)
                {
                    // The card is looked up by the starting id; if the lineup has that id but no
                    // such card is in the array, the item keeps its cardId but is not attached.
                    PRIVORACard privoraCard = privoraCards.FirstOrDefault(a => a.id == privoRaLineups.cardStartingIds[i]);
                    if (privoraCard != null)
                        privoraCard.addLineupItem(lineupItem);
                }
                else
                {
                    // An item bound to a card outside the starting lineup loses its card link and
                    // active flag.
                    lineupItem.cardId = 0;
                    lineupItem.isActive = 0;
                }
            }
            else
            {
                lineupItem.cardId = 0;
                lineupItem.isActive = 0;
            }
        }
    }

    /// <summary>
    /// Builds fresh enemy cards for each starting id, filling their slots from the items bound to
    /// each card. Every card gets three armor slots and one skill book slot, or a single empty slot
    /// when no items are given.
    /// </summary>
    public PRIVORACard[] getCostomEnemy(PRIVORALineupItem[] privoRaLineupItems, PRIVORALineup privoRaLineup)
    {
        List<PRIVORACard> privoraCards = new List<PRIVORACard>();
        List<PRIVORALineupItem> baseItems = new List<PRIVORALineupItem>();
        if (privoRaLineup != null)
        {
            // A single placeholder instance fills every empty slot of every card built in this
            // call.
            PRIVORALineupItem nullItem = new PRIVORALineupItem();
            nullItem.id = 0;
            nullItem.itemId = 0;
            nullItem.itemType = PRIVORAClassType.Undefined;


            for (int i = 0; i < privoRaLineup.cardStartingIds.Length; i++)
            {

                PRIVORACard privoraCard = PRIVORAEntityFactory.create<PRIVORACard>(privoRaLineup.cardStartingIds[i]);
                if (privoRaLineupItems != null)
                {
                    //甲
                    PRIVORALineupItem[] privoRaLineupItem = privoRaLineupItems.Where(a => a.cardId == privoraCard.id).ToArray();
                    for (int j = 0; j < 3; j++)
                    {
                        // Slot j holds the j-th item bound to this card only if that item is
                        // armor. For example, items (armor, skill book) give slots armor, empty,
                        // empty, because the second item is not armor.
                        if (privoRaLineupItem!=null && privoRaLineupItem.Length > j && privoRaLineupItem[j].itemType == PRIVORAClassType.PRIVORACoreGameArmor)
                        {
                            baseItems.Add(privoRaLineupItem[j]);
                        }
                        else
                        {
                            baseItems.Add(nullItem);
                        }
                    }

                    //技能书
                    PRIVORALineupItem skillbook = privoRaLineupItems.FirstOrDefault(a => a.cardId == privoraCard.id && a.itemType == PRIVORAClassType.PRIVORACoreGameSkillBook);
                    if (skillbook != null)
                    {
                        baseItems.Add(skillbook);
                    }
                    else
                    {
                        baseItems.Add(nullItem);
                    }

                }
                else
                {
                    for (int j = 0; j < 1; j++)
                    {
                        nullItem.itemType = PRIVORAClassType.Undefined;
                        baseItems.Add(nullItem);
                    }
                }

                privoraCard.coreGameItems = baseItems.ToArray();
                privoraCards.Add(privoraCard);
                // The buffer is cleared after ToArray has copied it, so it can be reused for the
                // next card.
                baseItems.Clear();
            }
        }
        return privoraCards.ToArray();
    }

    /// <summary>
    /// Same skill book expansion as AddTowerSkillBooksItem, with ids from 100 but no state carried
    /// over. When isCustom is set, owned skill books are left out and only the given items are
    /// stored.
    /// </summary>
    public void setPcticeItem(PRIVORALineupItem[] privoRaLineupItems,bool isCustom=false)
    {
        int index = 100;
        privoRaLineupItemlist.Clear();
        if (!isCustom)
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].type == PRIVORAClassType.PRIVORACoreGameSkillBook && items[i].number > 0)
                {
                    for (int j = 0; j < items[i].number; j++)
                    {
                        PRIVORALineupItem basePlayer = new PRIVORALineupItem();

                        basePlayer.id = index;
                        basePlayer.itemId = items[i].id;
                        basePlayer.itemType = PRIVORAClassType.PRIVORACoreGameSkillBook;
                        basePlayer.itemNumber = 0;
                        privoRaLineupItemlist.Add(basePlayer);
                        index++;
                    }
                }
            }
        }
      
        privoRaLineupItemlist.AddRange(privoRaLineupItems);

        this.privoRaLineupItems = privoRaLineupItemlist.ToArray();
        splitItems();
    }


    /// <summary>
    /// A lineup is valid only with at least 11 starting ids, each of which is the id of a card in
    /// cards. A null lineup is invalid.
    /// </summary>
    public bool checkLineUp(PRIVORALineup lineup, PRIVORACard[] cards)
    {
        if (lineup == null || lineup.cardStartingIds.Length < 11)
        {
            return false;
        }


        for (int i = 0, icount = lineup.cardStartingIds.Length; i < icount; i++)
        {
            if (cards.FirstOrDefault(a => a.id == lineup.cardStartingIds[i]) == null)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Rebuilds useCoreGamePror from the props that are active and have at least one use. It copies
    /// each prop and marks the copy recordActive, so the entries in coreGamePror stay as they are.
    /// </summary>
    public void setUseCoreGamePror()
    {
        privoRaLineupItemlist.Clear();
        if (coreGamePror != null)
        {
            for (int i = 0; i < coreGamePror.Length; i++)
            {
                PRIVORALineupItem ruseCoreGamePror = coreGamePror[i];
                if (ruseCoreGamePror.isActive > 0 && ruseCoreGamePror.itemUseNum > 0)
                {
                    PRIVORALineupItem privoRaLineupItem = new PRIVORALineupItem();
                    privoRaLineupItem.itemId = ruseCoreGamePror.itemId;
                    privoRaLineupItem.itemType = ruseCoreGamePror.itemType;
                    privoRaLineupItem.isActive = (int)PRIVORAItemActiveStep.recordActive;
                    privoRaLineupItem.itemNumber = ruseCoreGamePror.itemNumber;
                    privoRaLineupItem.itemUseNum = ruseCoreGamePror.itemUseNum;
                    privoRaLineupItemlist.Add(privoRaLineupItem);

                }
            }
        }
        // The copies are ordered by qualityId, highest first.
        useCoreGamePror = privoRaLineupItemlist.OrderByDescending(a => a.qualityId).ToArray();

    }

    //检查是否需要更新随机属性
    public bool isUseCoreGameResyktLose(PRIVORARandomAttrs privoRaRandomAttrs)
    {
        // The ten attributes are summed before comparing, so only a positive total counts. For
        // example, energy 2 and shoot -2 give 0, which returns false.
        return privoRaRandomAttrs != null && (
            privoRaRandomAttrs.energy + privoRaRandomAttrs.header + privoRaRandomAttrs.shoot + privoRaRandomAttrs.passBall + privoRaRandomAttrs.dribbling
            + privoRaRandomAttrs.compete + privoRaRandomAttrs.tackle + privoRaRandomAttrs.catchSaves + privoRaRandomAttrs.spot + privoRaRandomAttrs.kickOff) > 0;
    }

    //检查是否需要更新随机属性
    public bool isUseCoreGameResyktLosePos(PRIVORARandomAttrs privoRaRandomAttrs)
    {
        // True only when position prop ids exist and the array is non-empty.
        return privoRaRandomAttrs != null && privoRaRandomAttrs.positionPropIds != null && privoRaRandomAttrs.positionPropIds.Length != 0;
    }

    public string getAttributeName(PRIVORARandomAttrs privoRaRandomAttrs)
    {
        // Returns the first field, in getFieldNames order, whose float value is above zero, or an
        // empty string if there is none.
        string[] names = privoRaRandomAttrs.getFieldNames();
        for (int i = 0; i < names.Length; i++)
        {
            if (privoRaRandomAttrs.getValue<float>(names[i]) > 0)
            {
                return names[i];
            }
        }
        return "";
    }

    public string getAttributeNameChinese(string name)
    {
        // AttributeNames and AttributeFriendlyNames are read as parallel arrays: the name's
        // position in the first array selects the label in the second.
        int index = AttributeNames.ToList().IndexOf(name);
        return AttributeFriendlyNames[index];

    }
    /// <summary>
    /// Lists the props that can still be chosen, followed by all props already in use. New props
    /// are offered only while the used count is below prorNumber.
    /// </summary>
    public PRIVORALineupItem[] getSureUsePror()
    {
        privoRaLineupItemlist.Clear();
        if (isSureUseProp() && coreGamePror != null)
        {
            for (int i = 0; i < coreGamePror.Length; i++)
            {
                PRIVORALineupItem item = coreGamePror[i];
                // Growth point and skill props are never offered here.
                if (item.propType != (int)PRIVORAPropType.growthPoints && item.propType != (int)PRIVORAPropType.skill)
                {
                    // Armor panel props are offered whenever any remain, even when one of that
                    // type is already in use.
                    if (item.propType == (int)PRIVORAPropType.armorPanel)
                    {
                        if (coreGamePror[i].itemNumber > 0)
                            privoRaLineupItemlist.Add(coreGamePror[i]);
                    }
                    else if (useCoreGamePror != null)
                    {
                        // Other prop types are offered only if no prop of the same propType is
                        // already in use, so each such type can be used once.
                        PRIVORALineupItem[] privoRaLineupItem = useCoreGamePror.Where(a => a.propType == item.propType).ToArray();
                        if (privoRaLineupItem == null || privoRaLineupItem.Length == 0)
                        {
                            privoRaLineupItemlist.Add(coreGamePror[i]);
                        }
                    }
                    else
                    {
                        privoRaLineupItemlist.Add(coreGamePror[i]);
                    }
                }
            }
        }
        if (useCoreGamePror != null)
            privoRaLineupItemlist.AddRange(useCoreGamePror);
        return privoRaLineupItemlist.ToArray();
    }
    /// <summary>
    /// Unequips one item. The slot on the owning card is emptied by setting its id to 0, the item's
    /// cardId is cleared, and the club is flagged as changed. The slot keeps its itemId; the id
    /// &gt; 0 checks elsewhere treat id 0 as empty.
    /// </summary>
    public void uninstallArmor(PRIVORALineupItem lineupItem)
    {
        PRIVORACard privoraCard = DFCGM.current.PRIVORAPlayerClub.cards.FirstOrDefault(a => a.id == lineupItem.cardId);
        // If no card matches, or the card has no slots, only the flag and the item's cardId
        // change.
        if (privoraCard?.coreGameItems!=null)
        {
            for (int i = 0; i < privoraCard.coreGameItems.Length; i++)
            {
                if (privoraCard.coreGameItems[i].id > 0 && privoraCard.coreGameItems[i].id== lineupItem.id )
                {
                    privoraCard.coreGameItems[i].id = 0;
                }
            }
        }

        DFCGM.current.PRIVORAPlayerClub.isChangeBaller = true;
        lineupItem.cardId=0;

    }

    /// <summary>
    /// Empties every occupied slot of a card and clears the cardId on each matching club item,
    /// found by slot id.
    /// </summary>
    public void uninstallAllArmor(PRIVORACard privoraCard)
    {
        if (privoraCard.coreGameItems != null)
        {
            for (int i = 0; i < privoraCard.coreGameItems.Length; i++)
            {
                if (privoraCard.coreGameItems[i].id>0)
                {
                    PRIVORALineupItem privoRaLineupItem = DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems.FirstOrDefault(a => a.id == privoraCard.coreGameItems[i].id);
                    privoraCard.coreGameItems[i].id = 0;
                    privoRaLineupItem.cardId = 0;
                }
            }
        }

        DFCGM.current.PRIVORAPlayerClub.isChangeBaller = true;
    }

    /// <summary>
    /// Swaps the item shown in the matching slot by copying the new itemId; the slot id and card
    /// link stay the same.
    /// </summary>
    public void replaceArmor(PRIVORALineupItem lineupItem)
    {
        PRIVORACard privoraCard = DFCGM.current.PRIVORAPlayerClub.cards.FirstOrDefault(a => a.id == lineupItem.cardId);
        if (privoraCard != null && privoraCard.coreGameItems!=null)
        {
            for (int i = 0; i < privoraCard.coreGameItems.Length; i++)
            {
                if (privoraCard.coreGameItems[i].id > 0 && privoraCard.coreGameItems[i].id == lineupItem.id)
                {
                    privoraCard.coreGameItems[i].itemId = lineupItem.itemId;
                }
            }
        }
    }

    /// <summary>
    /// Swaps all equipment between two cards. First every occupied slot and its club item are
    /// re-pointed to the other card, then the two slot arrays are exchanged. Each card therefore
    /// ends up holding items whose cardId names it.
    /// </summary>
    public void changeAllArmor(PRIVORACard privoraCard,PRIVORACard changeCard)
    {
        if (privoraCard.coreGameItems != null)
        {
            for (int i = 0; i < privoraCard.coreGameItems.Length; i++)
            {
                if (privoraCard.coreGameItems[i].id > 0)
                {
                    PRIVORALineupItem privoRaLineupItem = DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems.FirstOrDefault(a => a.id == privoraCard.coreGameItems[i].id);
                    privoraCard.coreGameItems[i].cardId = changeCard.id;
                    privoRaLineupItem.cardId = changeCard.id;

                }
            }
        }
        if (changeCard.coreGameItems != null)
        {
            for (int i = 0; i < changeCard.coreGameItems.Length; i++)
            {
                if (changeCard.coreGameItems[i].id > 0)
                {
                    PRIVORALineupItem privoRaLineupItem = DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems.FirstOrDefault(a => a.id == changeCard.coreGameItems[i].id);
                    changeCard.coreGameItems[i].cardId = privoraCard.id;
                    privoRaLineupItem.cardId = privoraCard.id;

                }
            }
        }

        // The exchange has to come after the re-pointing: the loops above read each card's own
        // array, and these items now belong to the other card.
        PRIVORALineupItem[] baseLineupItems = privoraCard.coreGameItems;
        privoraCard.coreGameItems = changeCard.coreGameItems;
        changeCard.coreGameItems = baseLineupItems;

        DFCGM.current.PRIVORAPlayerClub.isChangeBaller = true;
    }

    public bool isSureUseProp()
    {
        // For example, uses of 2 and 1 give 3; with prorNumber 4 a prop can still be used, with 3
        // it cannot.
        return propUseNumber() < prorNumber;
    }

    public int propUseNumber()
    {
        int number = 0;
        if (useCoreGamePror != null)
        {
            for (int i = 0; i < useCoreGamePror.Length; i++)
            {
                PRIVORALineupItem item = useCoreGamePror[i];
                // The total counts uses, not entries, so one prop used twice adds 2.
                number += item.itemUseNum;
            }
        }
        return number;
    }

    public bool isSureUseSkillBook()
    {
        // Skill books count as used when bound to a card, and the total must stay below
        // skillNumber.
        return skillUseNumber() < skillNumber;
    }

    public int skillUseNumber()
    {
        return DFCGM.current.PRIVORAPlayerClub.coreGameSkillBooks.Where(a => a.cardId > 0).Count();
    }

    public int skillUseAvtiveNumber()
    {
        // Counts active skill books on the global club, separately from the bound count above.
        return DFCGM.current.PRIVORAPlayerClub.coreGameSkillBooks.Where(a => a.isActive > 0).Count();
    }

    /**
* 卸下卡牌装备（回收卡牌）
* @param cardsData
* @param cardIds
* @param changeCard
*/
    public void RemoveCards(PRIVORACard[] cardsData, int[] cardIds, PRIVORACard changeCard = null)
    {
        // The privoraCards dictionary is rebuilt from cardsData keyed by card id; Dictionary.Add
        // throws if two cards share an id.
        PRIVORACard[] baseCards = cardsData;
        privoraCards.Clear();
        for (int i = 0; i < baseCards.Length; i++)
        {
            PRIVORACard card = baseCards[i];
            privoraCards.Add(card.id, card);
        }
        for (int i = 0; i < cardIds.Length; i++)
        {
            int id=cardIds[i];
            // Ids not among the cards are skipped. Each removed card either has its gear stripped
            // or swapped with changeCard, through the global club instance.
            if (privoraCards.ContainsKey(id))
            {
                if (changeCard == null)
                {
                    DFCGM.current.PRIVORAPlayerClub.uninstallAllArmor(privoraCards[id]);
                }
                else
                {
                    DFCGM.current.PRIVORAPlayerClub.changeAllArmor(privoraCards[id], changeCard);
                }
                privoraCards.Remove(id);
            }
        }
        // The club's cards are replaced by the cards left after removal.
        cards = privoraCards.Values.ToArray();
    }

    /// <summary>
    /// Clears the parent, picks a border prefab and instantiates it under the parent, then loads
    /// the badge and rescales the images if asked.
    /// </summary>
    public PRIVORABorderAvter loadBorder(int clubId, int borderId, int badgeId, Transform parent, PRIVORAMatchType currentPRIVORAMatchType = PRIVORAMatchType.None, bool isLiudong = true, float bgsize = 1, float iconsize = 1)
    {
        parent.PRIVORARemoveAllChildren();
        bool isMatch = false;
        if (qualifyRankInfo != null && qualifyRankInfo.qualifyMatch != null && qualifyRankInfo.qualifyMatch.Length > 0)
        {
            for (int i = 0; i < qualifyRankInfo.qualifyMatch.Length; i++)
            {
                if (clubId == qualifyRankInfo.qualifyMatch[i])
                {
                    // A club listed in the qualifying ranking uses its position plus one as the
                    // border, so index 0 gives border 1. This skips the clamp below.
                    borderId = (1 + i);
                    isMatch = true;
                    break;
                }
            }
        }

        if (!isMatch)
        {
            // Other borders are clamped to the range 25 to 1033; for example, 10 becomes 25 and
            // 2000 becomes 1033.
            if (borderId < 25)
            {
                borderId = 25;
            }

            if (borderId > 1033)
            {
                borderId = 1033;
            }
        }


        string sourceName = "Prefabs/PRIVORABorder/" + borderId;

        // Practice and tower matches use fixed prefabs whatever the border id; tower wins if both
        // checks could apply.
        if (currentPRIVORAMatchType==PRIVORAMatchType.Practice)
        {
            sourceName = "Prefabs/PRIVORABorder/Pratice";
        }
        if (currentPRIVORAMatchType == PRIVORAMatchType.Tower)
        {
            sourceName = "Prefabs/PRIVORABorder/Tower";
        }

        GameObject borderobj = GameObject.Instantiate(CMMBaseManager.loadAsset<GameObject>(sourceName));
        // Passing false keeps the prefab's local position, rotation and scale under the new
        // parent.
        borderobj.transform.SetParent(parent, false);

        PRIVORABorderAvter privoRaBorderAvter = borderobj.GetComponent<PRIVORABorderAvter>();
        privoRaBorderAvter.load(badgeId, currentPRIVORAMatchType, isLiudong, true);
        // The images are resized only when either scale differs from 1.
        if (bgsize != 1 || iconsize != 1)
        {
            privoRaBorderAvter.changImg(bgsize, iconsize);
        }

        return privoRaBorderAvter;
    }

    /// <summary>
    /// Returns the zero-based position of the club in the one-on-one ranking, or -1 when it is not
    /// listed or the ranking is missing.
    /// </summary>
    public int GetOneOnOneRank(int clubId)
    {
        int rank = -1;
        if (qualifyRankInfo != null && qualifyRankInfo.oneOnOneMatch != null && qualifyRankInfo.oneOnOneMatch.Length > 0)
        {
            for (int i = 0; i < qualifyRankInfo.oneOnOneMatch.Length; i++)
            {
                if (clubId == qualifyRankInfo.oneOnOneMatch[i])
                {
                    rank = i ;
                    break;
                }
            }
        }
        return rank;
    }

}
