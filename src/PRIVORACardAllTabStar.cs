/*
 * Supplies the Star tab's lists and counts for the all-cards view, switching on the club's
 * cardAllChannel. Cards must have displayLevelLimit 1 and the Star ability enum. Armor, props and
 * skill books must have isShow 1 and qualityId 3, and coach skills must have qualityId 3. getCards
 * and allCardsLength share the lazily loaded allCards array. Only allCardsLength, in the
 * ToggleCard channel, updates selectedCards, which currentCardsLength then compares with the
 * player's owned cards.
 */
using System.Linq;

public class PRIVORACardAllTabStar : PRIVORATabButton ,DFCICardAllData
{
    //全部卡牌缓存
    private PRIVORACard[] allCards;
    //筛选出的卡牌
    private PRIVORACard[] selectedCards;


    public PRIVORACard[] getCards()
    {
        // Loads every card once per instance; later calls filter the cached array.
        if (allCards == null)
        {
            allCards = PRIVORAEntityFactory.createBySource<PRIVORACard>();
        }

        // Sorted by FIFAAbility, highest first; selectedCards is left unchanged here.
        return allCards.Where(
         a => a.displayLevelLimit == 1 && a.FIFAAbilityEnumValue == DFCFIFAAbilityEnum.Star
     ).OrderByDescending(a => a.FIFAAbility).ToArray();
    }

    /// <summary>
    /// 核心玩法模块
    /// </summary>
    /// <returns></returns>
    public PRIVORAItem[] getItems()
    {
        PRIVORAItem[] itemsArr = null;
        PRIVORACardAllChannel daChannel = DFCGM.current.PRIVORAPlayerClub.cardAllChannel;

        // ToggleCard and ToggleCoachSkill match no case, so the method returns null for them.
        switch (daChannel)
        {
            case PRIVORACardAllChannel.ToggleArmor:
                itemsArr = PRIVORAEntityFactory.createBySource<PRIVORACoreGameArmor>().Where(a => a.isShow == 1 && a.qualityId == 3).ToArray();
                break;
            case PRIVORACardAllChannel.ToggleProp:
                itemsArr = PRIVORAEntityFactory.createBySource<PRIVORACoreGameProp>().Where(a => a.isShow == 1 && a.qualityId == 3).ToArray();
                break;
            case PRIVORACardAllChannel.ToggleSkillBook:
                itemsArr = PRIVORAEntityFactory.createBySource<PRIVORACoreGameSkillBook>().Where(a => a.isShow == 1 && a.qualityId == 3).ToArray();
                break;
        }

        return itemsArr;
    }

    /// <summary>
    /// 核心玩法模块，教练技能
    /// </summary>
    /// <returns></returns>
    public PRIVORACardSkill[] getCoachSkills()
    {
        // Coach skills have no isShow filter, only qualityId 3.
        return PRIVORAEntityFactory.createBySource<PRIVORACardSkill>().Where(a => a.qualityId == 3).ToArray();
    }


    /// <summary>
    /// 一共几张卡
    /// </summary>
    /// <returns></returns>
    public int allCardsLength()
    {
        int len = 0;
        // Channels without a case leave len at 0.
        switch (DFCGM.current.PRIVORAPlayerClub.cardAllChannel)
        {
            case PRIVORACardAllChannel.ToggleCard:
                //缓存了全部卡牌，如果没有的话从核心玩法模块只获取一次全部卡牌
                if (allCards == null)
                {
                    allCards = PRIVORAEntityFactory.createBySource<PRIVORACard>();
                }
                // Overwrites selectedCards, so the owned count follows the most recent
                // card-channel call.
                selectedCards = allCards.Where(a => a.displayLevelLimit == 1 && a.FIFAAbilityEnumValue == DFCFIFAAbilityEnum.Star).ToArray();
                len = selectedCards.Length;
                break;
            case PRIVORACardAllChannel.ToggleArmor:
                // Counts on qualityId 3 alone, while the list from getItems also requires isShow
                // to be 1.
                len = PRIVORAEntityFactory.createBySource<PRIVORACoreGameArmor>().Where(a => a.qualityId == 3).OrderByDescending(a => a.qualityId).ToArray().Length;
                break;
            case PRIVORACardAllChannel.ToggleProp:
                len = PRIVORAEntityFactory.createBySource<PRIVORACoreGameProp>().Where(a => a.qualityId == 3).OrderByDescending(a => a.qualityId).ToArray().Length;
                break;
            case PRIVORACardAllChannel.ToggleSkillBook:
                len = PRIVORAEntityFactory.createBySource<PRIVORACoreGameSkillBook>().Where(a => a.qualityId == 3).OrderByDescending(a => a.qualityId).ToArray().Length;
                break;
            case PRIVORACardAllChannel.ToggleCoachSkill:
                len = PRIVORAEntityFactory.createBySource<PRIVORACardSkill>().Where(a => a.qualityId == 3).OrderByDescending(a => a.qualityId).ToArray().Length;
                break;
        }

        return len;
    }

    /// <summary>
    /// 获取到几张卡
    /// </summary>
    /// <returns></returns>
    public int currentCardsLength()
    {
        // Stays 0 while selectedCards is null, that is, before any card-channel count has run.
        int outCount = 0;

        //取交集
        if (selectedCards != null)
        {
            PRIVORAPlayerClubData player = DFCGM.current.PRIVORAPlayerClub;
            for (int i1 = 0, ilen1 = selectedCards.Length; i1 < ilen1; i1++)
            {
                for (int i2 = 0, ilen2 = player.totalCards.Length; i2 < ilen2; i2++)
                {
                    // Matches each card id against the owned entry's cardId. Breaking after the
                    // first hit counts each selected card once, so selected ids 10, 11 with owned
                    // cardIds 11, 11, 12 give 1.
                    if (selectedCards[i1].id == player.totalCards[i2].cardId)
                    {
                        outCount++;
                        break;
                    }
                }
            }
        }

        return outCount;
    }

    /// <summary>
    /// 获取要剥离、合成、分解的右下角按钮的功能类型
    /// </summary>
    /// <returns></returns>
    public PRIVORAComposeEnum currentComposeId()
    {
        // No compose action is offered on this tab.
        return PRIVORAComposeEnum.None;
    }

    /// <summary>
    /// 点击切换按钮的名称，通常和allcardchannel的值保持一致
    /// </summary>
    /// <returns></returns>
    public int showSelect()
    {
        // Fixed value for this tab, unlike the 4 returned by the Master and Normal tabs.
        return 5;
    }

    /// <summary>
    /// 显示要写哪个切换的名字对应着再上面的showSelectName中的文字上
    /// </summary>
    /// <returns></returns>
    public string showSelectName()
    {
        // Fixed label text for the Star tab.
        return "明星";
    }
}
