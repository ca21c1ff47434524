/*
 * Holds one one-on-one pairing from a response: both sides' player info plus state, winning club
 * id and both scores, each int starting at -99.
 */
using IFix;

public class PRIVORAOneOnOnePKInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public PRIVORAOneOnOnePlayerInfo playerInfoA;
    [PRIVORAAsyncResponse]
    public PRIVORAOneOnOnePlayerInfo playerInfoB;

    [PRIVORAAsyncResponse]
    public int state = -99;
    [PRIVORAAsyncResponse]
    public int winClubId = -99;
    [PRIVORAAsyncResponse]
    public int scoreA = -99;
    [PRIVORAAsyncResponse]
    public int scoreB = -99;
}
