/*
 * Gives the card-collection screen the god tier: god-ability cards, and armor, props, skill books
 * and coach skills with qualityId 7. Which list is read depends on the player club's
 * cardAllChannel at call time. selectedCards is shared between the two count methods.
 * allCardsLength fills it in the ToggleCard channel, and currentCardsLength counts how many of
 * those cards the club owns, so it returns 0 until a card-channel count has run.
 */
using System.Linq;

using UnityEngine;
using UnityEngine.UI;


// 神卡ContentType
public class PRIVORACardAllTabGodCard : PRIVORATabButton,DFCICardAllData
{
    /// <summary>
    /// The whole card table, fetched on the first ToggleCard count and cached for the life of the
    /// object.
    /// </summary>
    PRIVORACard[] allCards;
    /// <summary>
    /// Filtered god cards, written by allCardsLength and read by currentCardsLength.
    /// </summary>
    PRIVORACard[] selectedCards;

    public PRIVORACard[] getCards()
    {
        // Cards shown at displayLevelLimit 1 with the god ability, sorted by FIFAAbility from high
        // to low.
        return PRIVORAEntityFactory.createBySource<PRIVORACard>()
                                .Where(a => a.displayLevelLimit==1 && a.FIFAAbilityEnumValue==DFCFIFAAbilityEnum.GodCard)
                                .OrderByDescending(a => a.FIFAAbility).ToArray();
    }

    public PRIVORAItem[] getItems()
    {
        // No case covers ToggleCard or ToggleCoachSkill, so those channels return null.
        PRIVORAItem[] selectedItems = null;
        switch(DFCGM.current.PRIVORAPlayerClub.cardAllChannel){
            case PRIVORACardAllChannel.ToggleArmor:
                // Both isShow 1 and quality 7 are required for an item to be listed.
                selectedItems =  PRIVORAEntityFactory.createBySource<PRIVORACoreGameArmor> ()
                    .Where(a => a.isShow ==1 && a.qualityId == 7 ).ToArray();
                break;
            case PRIVORACardAllChannel.ToggleProp:
                selectedItems =  PRIVORAEntityFactory.createBySource<PRIVORACoreGameProp> ()
                    .Where(a => a.isShow ==1 && a.qualityId == 7).ToArray();
                break;
            case PRIVORACardAllChannel.ToggleSkillBook:
                selectedItems =  PRIVORAEntityFactory.createBySource<PRIVORACoreGameSkillBook> ()
                    .Where(a => a.isShow ==1 && a.qualityId == 7).ToArray();
                break;
        }
        return selectedItems;
    }

    public PRIVORACardSkill[] getCoachSkills(){
		// Every quality-7 coach skill, unsorted; isShow is not checked here.
		return PRIVORAEntityFactory.createBySource<PRIVORACardSkill>()
			.Where(a=>a.qualityId==7).ToArray();
    }
    //所有的卡牌数量
    public int allCardsLength()
    {
        int allCardsLength = 0;

        switch (DFCGM.current.PRIVORAPlayerClub.cardAllChannel)
        {
            case PRIVORACardAllChannel.ToggleCard:

                // The null check makes the factory call happen once; later counts reuse the array.
                if (allCards == null) allCards = PRIVORAEntityFactory.createBySource<PRIVORACard>();

                // Refiltered on each call, so selectedCards always follows the cached table.
                selectedCards = allCards.Where(a => a.displayLevelLimit == 1 && a.FIFAAbilityEnumValue == DFCFIFAAbilityEnum.GodCard).ToArray();

                allCardsLength = selectedCards.Length;

                break;
            case PRIVORACardAllChannel.ToggleArmor:
                // Unlike getItems, the count ignores isShow, so hidden quality-7 entries are
                // included. The sort has no effect on Length.
                allCardsLength = PRIVORAEntityFactory.createBySource<PRIVORACoreGameArmor> ()
                    .Where(a => a.qualityId == 7).OrderByDescending(a => a.qualityId).ToArray().Length;
                break;
            case PRIVORACardAllChannel.ToggleProp:
                allCardsLength = PRIVORAEntityFactory.createBySource<PRIVORACoreGameProp> ()
                    .Where(a => a.qualityId == 7).OrderByDescending(a => a.qualityId).ToArray().Length;
                break;
            case PRIVORACardAllChannel.ToggleSkillBook:
                allCardsLength = PRIVORAEntityFactory.createBySource<PRIVORACoreGameSkillBook> ()
                    .Where(a => a.qualityId == 7).OrderByDescending(a => a.qualityId).ToArray().Length;
                break;
            case PRIVORACardAllChannel.ToggleCoachSkill:
                allCardsLength=PRIVORAEntityFactory.createBySource<PRIVORACardSkill>()
					.Where(a=>a.qualityId==7).OrderByDescending(a=>a.qualityId).ToArray().Length;
                break;
        }


        return allCardsLength;
    }
    //拥有的神卡数量
    public int currentCardsLength()
    {
        int currentCardsLength = 0;

        // If no card-channel count has run yet, selectedCards is null and the loop is skipped,
        // giving 0.
        if (selectedCards != null)       
            for (int i = 0, iLoopMax = selectedCards.Length; i < iLoopMax; i++)
            {
                // Checks every owned card for each selected card and stops at the first id match.
                // For example, selected ids 3 and 4 against owned cardIds 4, 4 and 9 give 1.
                for (int j = 0, jLoopMax = DFCGM.current.PRIVORAPlayerClub.totalCards.Length; j < jLoopMax; j++)
                {
                    if (selectedCards[i].id == DFCGM.current.PRIVORAPlayerClub.totalCards[j].cardId)
                    {
                        currentCardsLength = currentCardsLength + 1;
                        break;
                    }
                }
            }

        return currentCardsLength;
    }

    public PRIVORAComposeEnum currentComposeId()
    {
        // The god tier offers no compose choice.
        return PRIVORAComposeEnum.None;
    }

    public int showSelect(){
        // Selection number 1; the diamond tab uses 2 and the legend tab uses 3.
        return 1;
    }

    public string showSelectName(){
        return "神级";
    }
}
