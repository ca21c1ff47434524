/*
 * Sends card ids and odds for either the home side (0) or the away side (1); syncToMemory only
 * calls the base.
 */
using UnityEngine;


public class SetCardSkillOddsWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int homeOrGuest;//0：主场 1：客场
    [CCAsyncRequest]
    public int[] cards;
    [CCAsyncRequest]
    public int[] odds;
    public SetCardSkillOddsWrapper()
    {
        route = "game.cardHandler.setCardSkillOdds";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }

} 
