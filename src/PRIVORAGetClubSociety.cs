/*
 * Loads the player club's society data from getClubSociety and writes it into the shared player
 * club. The returned society replaces the stored one outright. Its items are merged into the
 * separate societyitems array: entries matched by id and type get their number updated, and
 * unmatched ones are built through PRIVORAEntityFactory and placed ahead of the old entries. The
 * other values are copied only when they differ from a sentinel, either -99 or
 * PRIVORAObj.default_time.
 */
using System;
using System.Collections.Generic;
using UniLinq;

public class PRIVORAGetClubSociety : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORASociety society;

    [PRIVORAAsyncResponse]
    public int minLeaguePoints;

    [PRIVORAAsyncResponse]
    public int societyId = -99;

    [PRIVORAAsyncResponse]
    public int societyPrivilegeId = -99;

    [PRIVORAAsyncResponse]
    public int freeExitLevel = -99;

    [PRIVORAAsyncResponse]
    public DateTime serverCurrentTime = PRIVORAObj.default_time;

    public PRIVORAGetClubSociety()
	{
		route = "game.societyHandler.getClubSociety";
	}

	public override void syncToMemory()
	{
        base.syncToMemory();
        if (societyId != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.societyId = societyId;
        }
        if (society != null)
        {
            // Whole-object replacement: society fields absent from the response are not carried
            // over from the previous object.
            DFCGM.current.PRIVORAPlayerClub.society = society;
            if(society.items!=null)
            {
                if(DFCGM.current.PRIVORAPlayerClub.societyitems!=null)
                {
                    var tempNewItems = new List<PRIVORAItem>();
                    // Copying the array to a list gives the lookups and the final AddRange a
                    // working snapshot of the stored items.
                    var oldItems = DFCGM.current.PRIVORAPlayerClub.societyitems.ToList();

                    for (int i = 0; i < society.items.Length; i++)
                    {
                        var newItem = society.items[i];
                        var typeStr = newItem.type.ToString();
                        // A match needs both id and type equal; for example, an item with id 5 but
                        // a different type counts as new.
                        var findItem = oldItems.FirstOrDefault(a => a.id == newItem.id && a.type == newItem.type);
                        // The stored entry must also have the runtime class that Type.GetType
                        // resolves from the type's name; otherwise a fresh item is created.
                        if (findItem!=null && Type.GetType(typeStr) == findItem.GetType())
                        {
                            // An incoming number of -99 keeps the stored count.
                            if(newItem.number != -99)
                            {
                                findItem.number = newItem.number;
                            }
                        }
                        else
                        {
                            var tempItem = PRIVORAEntityFactory.create(newItem.type, newItem.id) as PRIVORAItem;
                            tempItem.number = newItem.number;
                            tempNewItems.Add(tempItem);
                        }
                    }

                    // New items come first, then every old item, including those updated in place;
                    // for example, old [A,B] plus new C gives [C,A,B].
                    tempNewItems.AddRange(oldItems);
                    DFCGM.current.PRIVORAPlayerClub.societyitems = tempNewItems.ToArray();
                }
                else
                {
                    // With no stored array, every incoming item is built fresh from the factory.
                    var tempNewItems = new List<PRIVORAItem>();
                    for (int i = 0; i < society.items.Length; i++)
                    {
                        var newItem = society.items[i];
                        var tempItem = PRIVORAEntityFactory.create(newItem.type, newItem.id) as PRIVORAItem;
                        tempItem.number = newItem.number;
                        tempNewItems.Add(tempItem);
                    }
                    DFCGM.current.PRIVORAPlayerClub.societyitems = tempNewItems.ToArray();
                }
            }
            

        }
        if (societyPrivilegeId != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId = societyPrivilegeId;
        }
        if (freeExitLevel != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.freeExitLevel = freeExitLevel;
        }
        if (serverCurrentTime != PRIVORAObj.default_time)
        {
            DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = serverCurrentTime;
        }
        if (minLeaguePoints != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.minLeaguePoints = minLeaguePoints;
        }
    }
}
