/*
 * Supplies the Normal tab's lists and counts, choosing by the club's cardAllChannel. Cards must
 * have displayLevelLimit 1 and the Normal ability enum, and items and coach skills must have
 * qualityId 2. Unlike the other tabs, item lists here do not check isShow, and allCardsLength
 * counts by calling getItems and getCoachSkills directly. Any other channel falls through to the
 * card count, which fills the allCards cache once and refreshes selectedCards for
 * currentCardsLength.
 */
using System.Linq;

public class PRIVORACardAllTabNormal : PRIVORATabButton ,DFCICardAllData
{
    //全部卡牌缓存
    private PRIVORACard[] allCards;
    //筛选出的卡牌
    private PRIVORACard[] selectedCards;


    public PRIVORACard[] getCards()
    {
        // Reads the factory on each call instead of allCards, and sorts by FIFAAbility, highest
        // first.
        return PRIVORAEntityFactory.createBySource<PRIVORACard>().Where(
         a => a.displayLevelLimit == 1 && a.FIFAAbilityEnumValue == DFCFIFAAbilityEnum.Normal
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

        // Returns null for any channel other than armor, prop and skill book.
        switch (daChannel)
        {
            case PRIVORACardAllChannel.ToggleArmor:
                itemsArr = PRIVORAEntityFactory.createBySource<PRIVORACoreGameArmor>().Where(a => a.qualityId == 2).ToArray();
                break;
            case PRIVORACardAllChannel.ToggleProp:
                itemsArr = PRIVORAEntityFactory.createBySource<PRIVORACoreGameProp>().Where(a => a.qualityId == 2).ToArray();
                break;
            case PRIVORACardAllChannel.ToggleSkillBook:
                itemsArr = PRIVORAEntityFactory.createBySource<PRIVORACoreGameSkillBook>().Where(a => a.qualityId == 2).ToArray();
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
        return PRIVORAEntityFactory.createBySource<PRIVORACardSkill>().Where(a => a.qualityId == 2).ToArray();
    }


    /// <summary>
    /// 一共几张卡
    /// </summary>
    /// <returns></returns>
    public int allCardsLength()
    {
        switch (DFCGM.current.PRIVORAPlayerClub.cardAllChannel)
        {
            case PRIVORACardAllChannel.ToggleArmor:
            case PRIVORACardAllChannel.ToggleProp:
            case PRIVORACardAllChannel.ToggleSkillBook:
                // Only reached for the three item channels, where getItems never returns null.
                return getItems().Length;
            case PRIVORACardAllChannel.ToggleCoachSkill:
                return getCoachSkills().Length;
        }
        //缓存了全部卡牌，如果没有的话从核心玩法模块只获取一次全部卡牌
        if (allCards == null)
        {
            allCards = PRIVORAEntityFactory.createBySource<PRIVORACard>();
        }
        // In the card channel it refreshes selectedCards, which currentCardsLength depends on.
        selectedCards = allCards.Where(a => a.displayLevelLimit == 1 && a.FIFAAbilityEnumValue == DFCFIFAAbilityEnum.Normal).ToArray();

        return selectedCards.Length;
    }

    /// <summary>
    /// 获取到几张卡
    /// </summary>
    /// <returns></returns>
    public int currentCardsLength()
    {
        // Stays 0 until allCardsLength has run the card branch and filled selectedCards.
        int outCount = 0;

        //取交集
        if (selectedCards != null)
        {
            PRIVORAPlayerClubData player = DFCGM.current.PRIVORAPlayerClub;
            // Counts each selected card at most once, because the break stops at the first owned
            // copy. Selected ids 4, 7 with owned cardIds 7, 7, 9 give 1.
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
        // Fixed value, the same one the Master tab returns.
        return 4;
    }

    /// <summary>
    /// 显示今天写哪个切换的名字对应着再上面的showSelectName中的文字上
    /// </summary>
    /// <returns></returns>
    public string showSelectName()
    {
        // Fixed label text for the Normal tab.
        return "普通";
    }
}
