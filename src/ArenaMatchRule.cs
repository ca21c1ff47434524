/*
 * Shows the arena rules text in a masked panel. loadData picks the settlement tier whose inclusive
 * rank range holds the given rank and walks that tier's weekly reward items into a text of names
 * and counts. It then fills the content text from the rule memo with id 1.
 */
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class ArenaMatchRule : CCMaskBehaviour
{
    [SerializeField]
    protected Text contentText_;
    public void loadData(int tmpRank)
    {
        // Every settlement tier is created from the source table, and each one carries a rank
        // range from rankMin to rankMax.
        ArenaSettlement[] arenaSettlement = CCEntityFactory.createBySource<ArenaSettlement>();
        // The group stays null if no tier covers the rank, and the reward loop below then runs
        // zero times.
        ItemGroupItem[] dailyItemGroup = null;
        // The loop does not stop at the first match, so with overlapping ranges the last matching
        // tier wins. For example, rank 5 with tiers 1–10 and 5–20 takes the 5–20 tier.
        for (int i = 0, j = arenaSettlement.Length; i < j; i++)
        {
            // Both bounds are inclusive, so rank 10 matches a tier of 1–10.
            if (tmpRank >= arenaSettlement[i].rankMin && tmpRank <= arenaSettlement[i].rankMax)
            {
                dailyItemGroup = arenaSettlement[i].itemGroupWeek.groupItems;
            }
        }
        string getReward = "";
        for (int i = 0, j = dailyItemGroup == null ? 0 : dailyItemGroup.Length; i < j; i++)
        {
            // Card rewards are left out of the text.
            if (dailyItemGroup[i].type == ClassType.Card)
            {
                continue;
            }
            else if (dailyItemGroup[i].type == ClassType.Money ||
                    dailyItemGroup[i].type == ClassType.Diamond ||
                    dailyItemGroup[i].type == ClassType.TacticsMoney ||
                    dailyItemGroup[i].type == ClassType.ClubExp ||
                    dailyItemGroup[i].type == ClassType.Energy ||
                    dailyItemGroup[i].type == ClassType.PopularityNumbers ||
                    dailyItemGroup[i].type == ClassType.LeagueCount ||
                    dailyItemGroup[i].type == ClassType.SocietyCount ||
                    dailyItemGroup[i].type == ClassType.ExpeditionMoney ||
                    dailyItemGroup[i].type == ClassType.GoldenAwardsCount)
            {
                // These types are looked up in the ItemType table by an id equal to the enum's
                // integer value. FirstOrDefault yields null when no entry has that id.
                ItemType cardBag = CCEntityFactory.createBySource<ItemType>().FirstOrDefault(a => a.id == (int)dailyItemGroup[i].type);
                getReward += cardBag.name + "X" + dailyItemGroup[i].number + "  ";
            }
            else if (dailyItemGroup[i].type == ClassType.Armor ||
                    dailyItemGroup[i].type == ClassType.ArmorDebris ||
                    dailyItemGroup[i].type == ClassType.CardSoulStone ||
                    dailyItemGroup[i].type == ClassType.ConsumeItem ||
                    dailyItemGroup[i].type == ClassType.ConsumeItemDebris ||
                    dailyItemGroup[i].type == ClassType.DesignScroll ||
                    dailyItemGroup[i].type == ClassType.DesignScrollDebris ||
                    dailyItemGroup[i].type == ClassType.FreeArmorDebris ||
                    dailyItemGroup[i].type == ClassType.FreeArmorMaterial)
            {
                // Other item kinds are built by type and id through the factory. The `as` cast
                // gives null if the result is not an Item.
                var armor = CCEntityFactory.create(dailyItemGroup[i].type, dailyItemGroup[i].id) as Item;
                getReward += armor.name + "X" + dailyItemGroup[i].number + "  ";

                if (dailyItemGroup[i].type == ClassType.ArmorDebris ||
                    dailyItemGroup[i].type == ClassType.CardSoulStone ||
                    dailyItemGroup[i].type == ClassType.ConsumeItemDebris ||
                    dailyItemGroup[i].type == ClassType.DesignScrollDebris ||
                    dailyItemGroup[i].type == ClassType.FreeArmorDebris)
                {
                    getReward += armor.name + "X" + dailyItemGroup[i].number + "  ";

                    if (dailyItemGroup[i].type == ClassType.CardSoulStone)
                    {
                        getReward += armor.name + "X" + dailyItemGroup[i].number + "  ";
                    }
                }

                if (dailyItemGroup[i].type == ClassType.Armor)
                {
                    getReward += armor.name + "X" + dailyItemGroup[i].number + "  ";
                }
            }
        }
        // The shown text does not depend on tmpRank; it always comes from the rule memo with id 1.
        var ruleMemo = CCEntityFactory.create<RuleMemo>(1);
        contentText_.text = ruleMemo.memo;
    }
}
