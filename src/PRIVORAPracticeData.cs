/*
 * Practice opponent row from the config table. name and title pick the English column when the
 * system language is English, cardArmor is parsed lazily into lineup items, and dFCNPCTeamPractice
 * builds the opponent lineup from lineupId. getAllcard combines these into the starting cards with
 * item slots. Three subclasses add no members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class PRIVORAPracticeData : PRIVORAAsyncNetEntity
{
    string name_;
    [PRIVORATableCol] public string enName;

    private string title_;
    [PRIVORATableCol] public string enTitle;
    [PRIVORATableCol] public int resId;
    [PRIVORATableCol] public PracticeLevel level;
    [PRIVORATableCol] public int lineupId;
    [PRIVORATableCol] public int cardLimits;
    [PRIVORATableCol] public string cardArmor;
    [PRIVORATableCol] public Vector3 posOnEarth;

    /// <summary>
    /// Returns enName under English, otherwise the value stored by the setter; the setter never
    /// changes enName.
    /// </summary>
    [PRIVORATableCol]
    public string name
    {
        get
        {
            if (CMM.current.useSystemLanguage == SystemLanguage.English)
            {
                return enName;
            }
            return name_;
        }
        set
        {
            name_ = value;
        }
    }

    [PRIVORATableCol]
    public string title
    {
        get
        {
            if (CMM.current.useSystemLanguage == SystemLanguage.English)
            {
                return enTitle;
            }
            return title_;
        }
        set
        {
            title_ = value;
        }
    }

    PRIVORALineupItem[] cardArmor_;

    DFCNPCTeamPractice teamPractice_;
    /// <summary>
    /// Entries are split by '/' and fields by ',' as cardId, itemType, itemId, with a trailing '/'
    /// ignored; e.g. "5,2,9/" gives one item with cardId 5, type 2, itemId 9 and id 1. The result
    /// is cached, but an empty or "0" string leaves it null and is checked again on each read.
    /// </summary>
    [PRIVORAIgnore] public PRIVORALineupItem[] cardArmors
    {
        get
        {
            if (cardArmor_ == null && cardArmor != "" && cardArmor != "0")
            {
                var arr = cardArmor.Split('/');
                int index = arr.Length;
                if (arr[index - 1] == "")
                    index = arr.Length - 1;
                cardArmor_ = new PRIVORALineupItem[index];
                for (int i = 0; i < index; i++)
                {
                    var tempArr = arr[i].Split(',');

                    cardArmor_[i] = new PRIVORALineupItem();
                    cardArmor_[i].id = 1;
                    cardArmor_[i].cardId = int.Parse(tempArr[0]);
                    cardArmor_[i].itemId = int.Parse(tempArr[2]);
                    cardArmor_[i].itemType = (PRIVORAClassType)int.Parse(tempArr[1]);
                }
            }

            return cardArmor_;
        }
    }

    /// <summary>
    /// Each read calls the factory again with lineupId and overwrites teamPractice_, and getAllcard
    /// reads it several times per call.
    /// </summary>
    [PRIVORAIgnore] public DFCNPCTeamPractice dFCNPCTeamPractice
    {
        get
        {
            teamPractice_ = PRIVORAEntityFactory.create<DFCNPCTeamPractice>(lineupId);
            return teamPractice_;
        }
    }
    private List<PRIVORALineupItem> privoRaLineupItem = new List<PRIVORALineupItem>();
    private List<PRIVORACard> allCard = new List<PRIVORACard>();


    /// <summary>
    /// The shared lists are cleared first, so every call builds a new result; a null team gives an
    /// empty array.
    /// </summary>
    public PRIVORACard[] getAllcard()
    {
        privoRaLineupItem.Clear();
        allCard.Clear();
        if (dFCNPCTeamPractice != null)
        {
            // One placeholder item object is shared by every empty slot of every card.
            var itemEquity = new PRIVORALineupItem();
            itemEquity.id = 0;
            itemEquity.itemId = 0;
            itemEquity.itemType = PRIVORAClassType.Undefined;

            for (int i = 0; i < dFCNPCTeamPractice.cardStartingIds.Length; i++)
            {
                PRIVORACard card = PRIVORAEntityFactory.create<PRIVORACard>(dFCNPCTeamPractice.cardStartingIds[i]).ShallowCopy();
                if (cardArmors != null)
                {
                    PRIVORALineupItem[] armorList = cardArmors.Where(a => a.cardId == card.id).ToArray();
                    // With armor data each card gets exactly four items: three armor slots, each
                    // filled only if that card's entry at the same position is armor, then one
                    // skill book slot. E.g. entries [armor, skill book] give armor, placeholder,
                    // placeholder, skill book.
                    for (int j = 0; j < 3; j++)
                    {
                        if (armorList != null && armorList.Length > j && armorList[j].itemType == PRIVORAClassType.PRIVORACoreGameArmor)
                        {
                            privoRaLineupItem.Add(armorList[j]);
                        }
                        else
                        {
                            privoRaLineupItem.Add(itemEquity);
                        }
                    }

                    var item = cardArmors.FirstOrDefault(a => a.cardId == card.id && a.itemType == PRIVORAClassType.PRIVORACoreGameSkillBook);
                    if (item != null)
                    {
                        privoRaLineupItem.Add(item);
                    }
                    else
                    {
                        privoRaLineupItem.Add(itemEquity);
                    }
                }
                else
                {
                    // Without armor data each card gets a single placeholder item.
                    for (int j = 0; j < 1; j++)
                    {
                        itemEquity.itemType = PRIVORAClassType.Undefined;
                        privoRaLineupItem.Add(itemEquity);
                    }
                }
                // The items are copied to an array before the list is cleared, so the next card
                // starts with no items.
                card.coreGameItems = privoRaLineupItem.ToArray();

                allCard.Add(card);
                privoRaLineupItem.Clear();
            }
        }
        return allCard.ToArray();
    }
}


[Serializable]
public class PRIVORAPracticeData1 : PRIVORAPracticeData
{

}

[Serializable]
public class PRIVORAPracticeData2 : PRIVORAPracticeData
{

}

[Serializable]
public class PRIVORAPracticeData3 : PRIVORAPracticeData
{

}
