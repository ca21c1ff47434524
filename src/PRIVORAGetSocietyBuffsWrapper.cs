/*
 * Fetches the society's buffs without touching the player club; GetSocietyBuffs filters the
 * returned buff array afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class PRIVORAGetSocietyBuffsWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORASociety society;

    public PRIVORAGetSocietyBuffsWrapper()
    {
        route = "game.societyHandler.getSocietyBuffs";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }

    /// <summary>
    /// Returns a new array holding only the buffs whose isBuyed is true, in their original order.
    /// For example, three buffs with only the second bought yield one element. A null society or a
    /// null buff array gives an empty array.
    /// </summary>
    public PRIVORASocietyBuff[] GetSocietyBuffs()
    {
        List<PRIVORASocietyBuff> list = new List<PRIVORASocietyBuff>();
        if (society != null && society.societyBuffs != null)
        {
            for (int i = 0, max = society.societyBuffs.Length; i < max; ++ i)
            {
                if (society.societyBuffs[i].isBuyed)
                {
                    list.Add(society.societyBuffs[i]);
                }
            }
        }
        return list.ToArray();
    }
}
