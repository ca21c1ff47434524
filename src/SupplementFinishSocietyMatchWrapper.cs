/*
 * Reuses FinishSocietyMatchWrapper's fields and sync under supplementFinishSocietyMatch, replacing
 * the our and their objects the base constructor made.
 */
using UnityEngine;

public class SupplementFinishSocietyMatchWrapper : FinishSocietyMatchWrapper
{
    public SupplementFinishSocietyMatchWrapper()
    {
        route = "game.societyHandler.supplementFinishSocietyMatch";
		our = new MatchData();
		their = new MatchData();
    }
}
