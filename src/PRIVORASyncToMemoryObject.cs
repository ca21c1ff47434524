/*
 * Response base that copies player-club state from a server reply into
 * DFCGM.current.PRIVORAPlayerClub. Fields start at unset markers: -99, an empty name or null.
 * syncToMemory copies only fields whose value differs from that marker, so a partial reply leaves
 * the rest of the club untouched. Integer fields are copied by name, arrays replace the club's
 * arrays, items and lineup items go through the club's own sync methods, and cards are merged by
 * id. Subclasses such as EntryGameWrapper set the route and can override syncToMemory.
 */
using LitJson;
using System.Linq;

public class PRIVORASyncToMemoryObject : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse] public int vipLevel = -99;
    [PRIVORAAsyncResponse] public int exp = -99;
    [PRIVORAAsyncResponse] public string name = "";
    [PRIVORAAsyncResponse] public int level = -99;
    [PRIVORAAsyncResponse] public int money = -99;
    [PRIVORAAsyncResponse] public int energy = -99;
    [PRIVORAAsyncResponse] public int curMaxEnergy = -99;
    [PRIVORAAsyncResponse] public int diamond = -99;
    [PRIVORAAsyncResponse] public int expedition = -99;
    [PRIVORAAsyncResponse] public int societyCount = -99;
    [PRIVORAAsyncResponse] public int societySum = -99;

    [PRIVORAAsyncResponse] public int secretaryClothId = -99;
    [PRIVORAAsyncResponse] public int secretaryFashionClothId = -99;
    [PRIVORAAsyncResponse] public int borderId = -99;

    [PRIVORAAsyncResponse] public GameQualifyInfo gameQualify;
    [PRIVORAAsyncResponse] public GameDoubleQualifyInfo gameDoubleRow;

    [PRIVORAAsyncResponse] public int[] cloths;
    [PRIVORAAsyncResponse] public int[] secretaryCloths;
    [PRIVORAAsyncResponse] public PRIVORASecretaryFashionCloth[] secretaryFashionCloths;
    [PRIVORAAsyncResponse] public PRIVORAItem[] items;
    [PRIVORAAsyncResponse] public PRIVORAFreeArmor[] freeArmors;

    [PRIVORAAsyncResponse] public int[] badges;
    [PRIVORAAsyncResponse] public PRIVORACard[] cards;
    [PRIVORAAsyncResponse] public PRIVORALineupItem[] lineupItems;

    /// <summary>
    /// Names of the int fields copied by name through getValue and setValue. The name field and the
    /// secretary cloth ids are not listed because they are handled below with their own checks.
    /// </summary>
    private static string[] props_ = new string[]
    {
        "vipLevel","exp","level","money","energy","curMaxEnergy","diamond","borderId",
        "expedition","societyCount","societySum"
    };

    public virtual void syncToMemory()
    {


        for (int i = 0; i < props_.Length; i++)
        {
            string kv = props_[i];

            int int_kv = getValue<int>(kv);
            // A value of -99 means the reply did not set the field. For example, money 500 is
            // copied, while money -99 is skipped.
            if (int_kv != -99)
            {
                DFCGM.current.PRIVORAPlayerClub.setValue(kv, int_kv);
            }
        }

        //队服
        if (cloths != null)
        {
            DFCGM.current.PRIVORAPlayerClub.cloths = cloths;
        }
        // Cloth ids also skip -1, so neither marker overwrites the club's current cloth.
        if (secretaryClothId != -99 && secretaryClothId != -1)
        {
            DFCGM.current.PRIVORAPlayerClub.secretaryClothId = secretaryClothId;
        }
        if (secretaryCloths != null)
        {
            DFCGM.current.PRIVORAPlayerClub.secretaryCloths = secretaryCloths;
        }
        if (secretaryFashionClothId != -99 && secretaryFashionClothId != -1)
        {
            DFCGM.current.PRIVORAPlayerClub.secretaryFashionClothId = secretaryFashionClothId;
        }
        if (secretaryFashionCloths != null)
        {
            DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths = secretaryFashionCloths;
        }
        if (badges != null)
        {
            DFCGM.current.PRIVORAPlayerClub.badges = badges;
        }
        // An empty string is the unset marker for name.
        if (name != "")
        {
            DFCGM.current.PRIVORAPlayerClub.name = name;
        }

        if (items != null)
        {
            DFCGM.current.PRIVORAPlayerClub.syncItems(items);

            // Scout tickets are re-read after syncItems so the count reflects the new items. A
            // count of 0 or less is stored as 0.
            DFCGM.current.PRIVORAPlayerClub.scoutTicket = DFCGM.current.PRIVORAPlayerClub.getScoutTicketItem().number > 0 ? DFCGM.current.PRIVORAPlayerClub.getScoutTicketItem().number : 0;
        }

        if (freeArmors != null)
        {    //免费强化
            DFCGM.current.PRIVORAPlayerClub.syncFreeArmor(freeArmors);
        }

        if (cards != null)
        {
            // Works on a list copy so new cards can be appended, then assigns the list back to the
            // club at the end.
            var playerClubCards = DFCGM.current.PRIVORAPlayerClub.cards.ToList();
            for (int i = 0; i < cards.Length; i++)
            {
                var newItem = cards[i];
                var oldItem = playerClubCards.FirstOrDefault(a => a.id == newItem.id);
                if (oldItem == null)
                {
                    // A card the club lacks takes newAbilityValue as its ability, is flagged as
                    // new with isNew = 1, and is appended.
                    newItem.abilityValue = newItem.newAbilityValue;
                    newItem.isNew = 1;
                    playerClubCards.Add(newItem);
                }
                else
                {
                    // A known card receives every listed int attribute except id, skipping -99
                    // values. An update that carries only level therefore keeps the card's other
                    // stats.
                    foreach (var prop in DFCGM.current.PRIVORAPlayerClub.privoraCardAtribute)
                    {
                        if (prop == "id") continue;

                        int int_kv = newItem.getValue<int>(prop);
                        if (int_kv != -99)
                        {
                            oldItem.setValue(prop, int_kv);
                        }
                    }
                    newItem.isNew = 0;
                    // The lineup items are replaced only when the reply supplies them.
                    if (newItem.coreGameItems != null)
                    {
                        oldItem.coreGameItems = newItem.coreGameItems;
                    }
                }

            }
            DFCGM.current.PRIVORAPlayerClub.cards = playerClubCards.ToArray();
        }

        if (lineupItems != null)
        {
            DFCGM.current.PRIVORAPlayerClub.syncCoreGameItems(lineupItems);
        }

        // Qualify info is taken only when its score is positive, so a zero-score entry does not
        // replace the club's existing data.
        if (gameQualify != null && gameQualify.qualifySocre > 0)
        {
            DFCGM.current.PRIVORAPlayerClub.gameQualify = gameQualify;
        }

        // Double-row info follows the same rule and needs a positive score before it is stored.
        if (gameDoubleRow != null && gameDoubleRow.doubleRowSocre > 0)
        {
            DFCGM.current.PRIVORAPlayerClub.gameDoubleRow = gameDoubleRow;
        }
    }
}
