/*
 * Describes one side of a society match. It is read from responses and also built locally by
 * PRIVORAGetSocietyMatchReadyInfoWrapper.CreateMatchSociety. Every field except result defaults to
 * -99 or empty.
 */
using UnityEngine;

public class PRIVORAMatchSociety : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int[] result;
    [PRIVORAAsyncResponse]
    public int teamId = -99;
    [PRIVORAAsyncResponse]
    public string name = string.Empty;
    [PRIVORAAsyncResponse]
    public string leaderName = string.Empty;
    [PRIVORAAsyncResponse]
    public int supportClubId = -99;
    [PRIVORAAsyncResponse]
    public int societyMoney = -99;
    [PRIVORAAsyncResponse]
    public int societyRank = -99;
    [PRIVORAAsyncResponse]
    public int societyScore = -99;
}
