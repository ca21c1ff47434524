/*
 * Wraps a PRIVORAMatchSocietyClub together with a jerseyId and a coachId, both defaulting to -99.
 */
using UnityEngine;

public class PRIVORAOpponentSocietyClub : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public PRIVORAMatchSocietyClub matchSocietyClub;
    [PRIVORAAsyncResponse]
    public int jerseyId = -99;
    [PRIVORAAsyncResponse]
    public int coachId = -99;
}
