/*
 * Supplies the Master tab's lists and counts for the all-cards view, choosing what to read by the
 * club's current cardAllChannel. Cards must have displayLevelLimit 1 and the Master ability enum,
 * while armor, props, skill books and coach skills must have qualityId 4. allCardsLength is the
 * only method that fills the allCards cache and selectedCards, and it does so only in the
 * ToggleCard channel. currentCardsLength therefore reports the owned count for the list last
 * computed there.
 */
using System.Linq;

public class PRIVORACardAllTabMaster : PRIVORATabButton ,DFCICardAllData
{
    //全部卡牌缓存
    private PRIVORACard[] allCards;
    //筛选出的卡牌
    private PRIVORACard[] selectedCards;


    public PRIVORACard[] getCards()
    {
        // Reads the factory on every call rather than the allCards cache, and sorts by
        // FIFAAbility, highest first.
        return PRIVORAEntityFactory.createBySource<PRIVORACard>().Where(
         a => a.displayLevelLimit == 1 && a.FIFAAbilityEnumValue == DFCFIFAAbilityEnum.Master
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

        // Only the three item channels have a case, so ToggleCard and ToggleCoachSkill get null
        // from this method.
        switch (daChannel)
        {
            case PRIVORACardAllChannel.ToggleArmor:
                // Lists only items whose isShow is 1 and whose qualityId is 4.
                itemsArr = PRIVORAEntityFactory.createBySource<PRIVORACoreGameArmor>().Where(a => a.isShow == 1 && a.qualityId == 4).ToArray();
                break;
            case PRIVORACardAllChannel.ToggleProp:
                itemsArr = PRIVORAEntityFactory.createBySource<PRIVORACoreGameProp>().Where(a => a.isShow == 1 && a.qualityId == 4).ToArray();
                break;
            case PRIVORACardAllChannel.ToggleSkillBook:
                itemsArr = PRIVORAEntityFactory.createBySource<PRIVORACoreGameSkillBook>().Where(a => a.isShow == 1 && a.qualityId == 4).ToArray();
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
        return PRIVORAEntityFactory.createBySource<PRIVORACardSkill>().Where(a => a.qualityId == 4).ToArray();
    }


    /// <summary>
    /// 一共几张卡
    /// </summary>
    /// <returns></returns>
    public int allCardsLength()
    {
        int len = 0;
        // Each channel counts its own source, and a channel without a case returns 0.
        switch (DFCGM.current.PRIVORAPlayerClub.cardAllChannel)
        {
            case PRIVORACardAllChannel.ToggleCard:
                //缓存了全部卡牌，如果没有的话从核心玩法模块只获取一次全部卡牌
                if (allCards == null)
                {
                    allCards = PRIVORAEntityFactory.createBySource<PRIVORACard>();
                }
                selectedCards = allCards.Where(a => a.displayLevelLimit == 1 && a.FIFAAbilityEnumValue == DFCFIFAAbilityEnum.Master).ToArray();
                len = selectedCards.Length;
                break;
            case PRIVORACardAllChannel.ToggleArmor:
                // Counts entries with qualityId 4 only, while getItems also requires isShow to be
                // 1.
                len = PRIVORAEntityFactory.createBySource<PRIVORACoreGameArmor>().Where(a => a.qualityId == 4).OrderByDescending(a => a.qualityId).ToArray().Length;
                break;
            case PRIVORACardAllChannel.ToggleProp:
                len = PRIVORAEntityFactory.createBySource<PRIVORACoreGameProp>().Where(a => a.qualityId == 4).OrderByDescending(a => a.qualityId).ToArray().Length;
                break;
            case PRIVORACardAllChannel.ToggleSkillBook:
                len = PRIVORAEntityFactory.createBySource<PRIVORACoreGameSkillBook>().Where(a => a.qualityId == 4).OrderByDescending(a => a.qualityId).ToArray().Length;
                break;
            case PRIVORACardAllChannel.ToggleCoachSkill:
                len = PRIVORAEntityFactory.createBySource<PRIVORACardSkill>().Where(a => a.qualityId == 4).OrderByDescending(a => a.qualityId).ToArray().Length;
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
        // Stays 0 until allCardsLength has filled selectedCards in the ToggleCard channel.
        int outCount = 0;

        //取交集
        if (selectedCards != null)
        {
            PRIVORAPlayerClubData player = DFCGM.current.PRIVORAPlayerClub;
            // Scans the owned cards for each selected card until it finds a match. The break
            // counts a card once even if the player owns several copies, so selected ids 1, 2, 3
            // with owned cardIds 2, 2, 5 give 1.
            for (int i1 = 0, ilen1 = selectedCards.Length; i1 < ilen1; i1++)
            {
                for (int i2 = 0, ilen2 = player.totalCards.Length; i2 < ilen2; i2++)
                {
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
        // This tab has no compose action.
        return PRIVORAComposeEnum.None;
    }

    /// <summary>
    /// 点击切换按钮的名称，通常和allcardchannel的值保持一致
    /// </summary>
    /// <returns></returns>
    public int showSelect()
    {
        // Fixed value; the Normal tab returns the same one.
        return 4;
    }

    /// <summary>
    /// 显示今天写哪个切换的名字对应着再上面的showSelectName中的文字上
    /// </summary>
    /// <returns></returns>
    public string showSelectName()
    {
        // Fixed label text for the Master tab.
        return "大师";
    }
}
